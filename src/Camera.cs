using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;


namespace Simple2dscrolling
{
    /// <summary>
    /// Handles the camera and the screen in general (draw_pos)
    /// </summary>

    class Camera
    {
        public Vector2 pos; //position, centre of the screen
        public float zoom; //zoom buffer
        public Vector2 draw_pos; //the position to draw from
        Vector2 target_pos; //last update position
        float speed; //linar speed between positions
        GraphicsDevice device; //graphics device to get the viewport data from
        DrawableObject followedObject; //the object the camera follows around

        public Camera(GraphicsDevice g)
        {
            device = g;
            pos = new Vector2(0.0f);
            followedObject = null;
            speed = 0.05f;
            zoom = 1.0f;
        }

        public void start_follow(DrawableObject o)
        {
            followedObject = o;
        }

        public void stop_follow()
        {
            followedObject = null;
        }

        public void look_at(float x, float y)
        {
            target_pos.X = x;
            target_pos.Y = y;
        }

        public void update()
        {
            if (followedObject != null) {
                target_pos = followedObject.pos;
            }
            // Each update moves 5% of the remaining distance: 100 pixels away gives a 5-pixel
            // step, so the camera eases in and never quite arrives.
            Vector2 m = (target_pos - pos);
            float length = m.Length();
            // Guards Normalize against a zero-length vector, which would give NaN.
            if (length > 0)
            {
                m.Normalize();
                pos += m * (length * speed);
            }
            // The top-left to draw from is half the visible screen above and left of pos, divided
            // by zoom.
            draw_pos.Y = pos.Y - (device.Viewport.Height * 0.5f)/zoom;
            draw_pos.X = pos.X - (device.Viewport.Width * 0.5f)/zoom;
        }
    }
}

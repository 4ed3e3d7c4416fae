using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace Simple2dscrolling
{
    /// <summary>
    /// Keeps every area and updates and draws only those overlapping the visible screen.
    /// </summary>
    class SceneTree : DrawableGameComponent
    {
        List<GameArea> the_areas; //list of areas
        /// <summary>
        /// Keys are grid indices, not pixel positions.
        /// </summary>
        Dictionary<Point,GameArea> all_areas_lookup; //dictionary of the same list, so finding an area in a specific position is easy
        Camera camera; //the camera object, so it knows which one's on screen;
        Rectangle screen_rectangle; //set based on the camera's zoom and position
        /// <summary>
        /// Read once at construction, so a later viewport resize isn't seen.
        /// </summary>
        float screen_height, screen_width; //so it doenst' need to call the camera and use up time
        protected SpriteBatch sprite;
        public SceneTree(Game1 g, Camera c) : base(g)
        {
            the_areas = new List<GameArea>();
            all_areas_lookup = new Dictionary<Point, GameArea>();
            camera = c;
            screen_height = g.GraphicsDevice.Viewport.Height;
            screen_width = g.GraphicsDevice.Viewport.Width;
            sprite = new SpriteBatch(g.GraphicsDevice);
        }

        public void addArea(GameArea a, int X, int Y) //adds an area to a specific position in the tree
        {
            // Pixel position is grid index times the area's size, so all areas must share one size
            // to tile without gaps.
            a.setPos(X * a.boundingRectangle.Width, Y * a.boundingRectangle.Height);
            the_areas.Add(a);
            // Adding a second area at the same grid point throws, as Dictionary.Add rejects
            // duplicate keys.
            all_areas_lookup.Add(new Point(X, Y), a);
        }

        //retrieves an area at a certain pos, is the computer analog for what code that has number_of_areas * gamepos easier written.
        public GameArea findArea(Point p)
        {
            // A missing grid cell returns null; callers have to check for it.
            if (all_areas_lookup.ContainsKey(p)) return all_areas_lookup[p];
            return null;
        }

        private SceneNode findNodeAt(ref Vector2 v) //currently not used (see SceneNode).
        {
            return null;
        }

        public void addNodeAt(GameArea a, Vector2 v) //also not in use, see SceneNode
        {

        }

        public void addNodeAt(SceneNode n) { }
        
        public override void Draw(GameTime gameTime)
        {
            //only draws if an area's bounding box is on the screen (min/max height/width of screen)
            sprite.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            // The visible world rectangle shrinks as zoom grows: an 800-wide screen at zoom 2
            // shows 400 world pixels.
            screen_rectangle.Height = (int)(screen_height / camera.zoom);
            screen_rectangle.Width = (int)(screen_width / camera.zoom);
            // Centered on camera.pos, matching how Camera computes draw_pos.
            screen_rectangle.Y = (int)camera.pos.Y - (int)(screen_height / (2 * camera.zoom));
            screen_rectangle.X = (int)camera.pos.X - (int)(screen_width / (2 * camera.zoom));
            foreach (GameArea a in the_areas)
            {
                if (screen_rectangle.Intersects(a.boundingRectangle))
                {
                    // Areas draw into this one batch, so their own per-area Draw with sprite
                    // Begin/End isn't used here.
                    a.Draw(gameTime, sprite);
                }
            }
            sprite.End();
            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            //could be collapsed with the above (as well, see above).
            screen_rectangle.Height = (int)(screen_height / camera.zoom);
            screen_rectangle.Width = (int)(screen_width / camera.zoom);
            screen_rectangle.Y = (int)camera.pos.Y - (int)(screen_height / (2 * camera.zoom));
            screen_rectangle.X = (int)camera.pos.X - (int)(screen_width / (2 * camera.zoom));
            foreach (GameArea a in the_areas)
            {
                if (screen_rectangle.Intersects(a.boundingRectangle))
                {
                    // Areas off screen are not updated, so their objects freeze until they come
                    // back into view.
                    a.Update(gameTime);
                }
            }
            base.Update(gameTime);
        }
    }
}

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Linq;

namespace Simple2dscrolling
{
    class CollideableObject : DrawableObject
    {
        public Vector2 localpos;
        public Vector2 acceleration;
        public Vector2 velocity;
        public Vector2 gravity;
        public float friction;
        protected SceneTree the_tree;
        public Point current_area;
        public List<Point> new_areas;
        public List<Point> old_areas;
        protected Point new_area;
        public CollideableObject(Camera c, SceneTree tr, Game1 g, Texture2D t):base(c,g,t)
        {
            // Gravity is the default constant acceleration, in pixels per second squared.
            gravity = new Vector2(0.0f, 98.2f);
            acceleration = gravity;
            velocity = Vector2.Zero;
            friction = 0.999f;
            the_tree = tr;
            localpos = new Vector2();
            new_areas = new List<Point>(4);
            old_areas = new List<Point>(4);
            for (int i = 0; i < 4; i++)
            {
                new_areas.Add(Point.Zero);
                // old_areas starts different from new_areas so the first update never looks
                // unchanged.
                old_areas.Add(new Point(1, 1));
            }
            // An impossible area so the first updateArea always registers the object in a real
            // one.
            current_area = new Point(int.MaxValue,int.MaxValue);
            setPos(0.0f, 0.0f);
        }

        //property that changes color when state is changed
        public states state
        {
            get { return current_state; }
            set 
            {
                // Only single steps through the states enum change anything: one up turns the
                // color Tomato, one down back to White; bigger jumps are ignored.
                switch ((int)value - (int)current_state)
                {
                    case 0:
                        break;
                    case -1:
                        the_color = Color.White;
                        current_state = value;
                        break;
                    case 1:
                        the_color = Color.Tomato;
                        current_state = value;
                        break;
                    default:
                        break;
                }
            }
        }

        public override void setPos(float x, float y)
        {
            // Overrides the base version so position also re-registers the object with its areas.
            pos.X = x;
            pos.Y = y;
            updateArea();
        }

        public void updateArea() //updates the position and which area it's in
        {
            // The rectangle follows the position; only its size is used below.
            updateRectangle();
            // Subtracting current_area and adding it back below cancel out, leaving plain area
            // indices.
            int x1 = (int)System.Math.Floor(pos.X / game.background_width) - current_area.X;
            int y1 = (int)System.Math.Floor(pos.Y / game.background_height) - current_area.Y;
            int x2 = (int)System.Math.Floor((pos.X + boundingRectangle.Width) / game.background_width) - current_area.X;
            int y2 = (int)System.Math.Floor((pos.Y + boundingRectangle.Height) / game.background_height) - current_area.Y;
            x1 += current_area.X;
            x2 += current_area.X;
            y1 += current_area.Y;
            y2 += current_area.Y;
            // The four corners of the object give up to four areas it overlaps; duplicates repeat
            // when it sits inside one area.
            new_areas[0] = new Point(x1, y1);
            new_areas[1] = new Point(x2, y1);
            new_areas[2] = new Point(x1, y2);
            new_areas[3] = new Point(x2, y2);

            //again, the 'from' area bit is kind of pointless as position change is so stonkingly fast and is only going 
            //to be +- 1 x/y position away, but implementation was painfully slow to start with and so just updating
            //the four positions around kind of stopped being a priority
            GameArea a;
            for(int i = 0; i < 4; i++)
            {
                a = the_tree.findArea(new_areas[i]);
                // addObject is called on every move; the area's collection lists the object once.
                if (a!=null) {a.addObject(this);}
                old_areas[i] = new_areas[i];
            }

            // The top-left corner decides which area owns the object.
            if (current_area.X != x1 || current_area.Y != y1)
            {
                new_area.Y = y1;
                new_area.X = x1;
                a = the_tree.findArea(current_area);
                if (the_tree.findArea(new_area) != null)
                {
                    if (a!=null) a.removeObject((DrawableObject)this);
                    the_tree.findArea(new_area).addObject((DrawableObject)this);
                    current_area = new_area;
                }
                else if (a != null) //if position does not update, finds out where the borders are and then snaps cleanly to them
                {
                    pos.X = MathHelper.Clamp(pos.X, a.pos.X, a.pos.X + a.boundingRectangle.Width);
                    pos.Y = MathHelper.Clamp(pos.Y, a.pos.Y, a.pos.Y + a.boundingRectangle.Height);
                }
            }
        }

        public override void Update(GameTime g) //simple Euler semi-implicist method
        {
            float time_delta = (float)g.ElapsedGameTime.TotalSeconds;
            // Velocity updates first and the new velocity moves the position: semi-implicit Euler.
            // friction 0.999 damps a little per frame, so damping depends on frame rate.
            velocity = velocity * friction + acceleration * time_delta;
            setPos(pos.X + velocity.X * time_delta, pos.Y + velocity.Y * time_delta);
            base.Update(g);
        }

        public override void Draw(GameTime t)
        {

            // Color and state reset after drawing, so a collision state lasts only one frame
            // unless raised again.
            base.Draw(t);
            the_color = Color.White;
            current_state = states.NORMAL;
        }     

        public override void Draw(GameTime t, SpriteBatch spriteb)
        {
            // SceneTree draws through this one, so the same reset follows it
            base.Draw(t, spriteb);
            the_color = Color.White;
            current_state = states.NORMAL;
        }

        public virtual void collision(CollideableObject o) //when two objects collide, this is called
        {
            //sets state to colliding 
            state = states.COLLIDING;
        }
    }
}

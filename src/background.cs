using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Linq;

namespace Simple2dscrolling
{
    // Just backgrounds without all the physics driven magic, basically just suitable for the stationary background
    class background : DrawableObject
    {
        public bool[,] collisionlist; //collisionlist with the same size as the background; 1 is colliding, much faster than texture_data

        public background(Camera c, Game1 g, Texture2D text)
            : base(c, g, text) //base class, camera, game, background
        {
            // Depth 1 puts backgrounds furthest back when a batch sorts BackToFront.
            depth = 1.0f;
            collisionlist = new bool[texture[current_texture].Width, texture[current_texture].Height];
            Color[] mlist = new Color[texture[current_texture].Width * texture[current_texture].Height];
            texture[current_texture].GetData<Color>(mlist); //gets all the data in the texture
            // A pixel counts as solid whenever its alpha is above zero, so even faint edges
            // collide.
            for (int i = 0; i < texture[current_texture].Width; i++) //precalculates the collisionlists, the value of the alpha of the color
            {
                for (int j = 0; j < texture[current_texture].Height; j++)
                {
                    // The texture data is row-major, so pixel (i, j) sits at i + j * Width.
                    float k = mlist[i + j * texture[current_texture].Width].ToVector4().W; // the alpha value
                    if (k > 0) { collisionlist[i, j] = true; }
                    else { collisionlist[i, j] = false; }
                }
            }
        }

        //Intersction test, if one point w/ the bool array (well, byte actually)
        //fairly quick check, but doesn't quite get the full job done
        public bool intersctionTest(Vector2 v)
        {
            if (float.IsNaN(v.X) || float.IsNaN(v.Y)) return false;
            // below: clamping position values the the bounds of the background
            return collisionlist[(int)MathHelper.Clamp(v.X - pos.X,0,799), (int)MathHelper.Clamp(v.Y - pos.Y, 0, 599)];
        }

        //Same as above, but with the bounds of a rectangle/image 
        public bool intersctionTest(Vector2 v, Rectangle b)
        {
            // A NaN position reports no collision instead of reaching the cast to int.
            if (float.IsNaN(v.X) || float.IsNaN(v.Y)) return false;
            // returns true if any of the corners is colliding
            if ( !collisionlist[(int)MathHelper.Clamp(v.X - pos.X,0, 799), (int)MathHelper.Clamp(v.Y - pos.Y,0, 599)] &&
                 !collisionlist[(int)MathHelper.Clamp(v.X + b.Width - pos.X,0, 799), (int)MathHelper.Clamp(v.Y - pos.Y,0, 599)] &&
                 !collisionlist[(int)MathHelper.Clamp(v.X - pos.X,0, 799), (int)MathHelper.Clamp(v.Y +b.Height - pos.Y,0, 599)])
            { return (collisionlist[(int)MathHelper.Clamp(v.X + b.Width - pos.X,0, 799), (int)MathHelper.Clamp(v.Y + b.Height - pos.Y,0, 599)]); }
            else return true; 
        }

        /// <summary>
        /// outmask must already hold at least four entries; nothing here allocates or resizes it.
        /// </summary>
        public void getIntersectionMask(Vector2 v, Rectangle b, ref bool[] outmask)
        {
            //out mask ORDER: topleft, topright, bottomleft, bottomright
            outmask[0] = collisionlist[(int)MathHelper.Clamp(v.X - pos.X, 0, 799), (int)MathHelper.Clamp(v.Y - pos.Y, 0, 599)];
            outmask[1] = collisionlist[(int)MathHelper.Clamp(v.X + b.Width - pos.X, 0, 799), (int)MathHelper.Clamp(v.Y - pos.Y, 0, 599)];
            outmask[2] = collisionlist[(int)MathHelper.Clamp(v.X - pos.X, 0, 799), (int)MathHelper.Clamp(v.Y + b.Height - pos.Y, 0, 599)];
            outmask[3] = collisionlist[(int)MathHelper.Clamp(v.X + b.Width - pos.X, 0, 799), (int)MathHelper.Clamp(v.Y + b.Height - pos.Y, 0, 599)];
        }
    }

    /// <summary>
    /// One tile of the world: a background plus the objects registered in it.
    /// </summary>
    class GameArea: background
    {
        List<DrawableObject> all_objects;
        List<DrawableObject> all_objects_copy;
        CollidingComponentsCollection collideable_objects; //the collideable objects component, this handles everything that has anything to do with collions with that occure
                                                           // in this area

        public GameArea(Camera c, Texture2D text, Game1 g):base(c,g,text)
        {
            all_objects = new List<DrawableObject>();
            // Collisions of objects in this area are handled by this collection, which receives
            // the area itself.
            collideable_objects = new CollidingComponentsCollection(g, this);
        }

        public void addObject(DrawableObject o)
        {
            // Nothing stops the same object being added twice; it would then update and draw
            // twice.
            all_objects.Add(o);
        }
        public void removeObject(DrawableObject o)
        {
            all_objects.Remove(o);
        }
            public void removeObject(CollideableObject o)
        {
            collideable_objects.Remove(o);
        }
        public void addObject(CollideableObject o)
        {
            collideable_objects.Add(o);
        }

        public override void Update(GameTime gameTime)
        {
            //all_objects_copy is a necesary copy of the list since the collection is prone to changes from the
            //component below. same goes with all the above. However the collection objs are doing most of the work so
            //need for copying
            all_objects_copy = new List<DrawableObject>(all_objects);
            foreach (DrawableObject o in all_objects_copy)
            {
                o.Update(gameTime);
            }
            // Runs after the plain objects have moved, so collision sees their new positions.
            collideable_objects.Update(gameTime);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // The background is drawn first so objects appear over it.
            base.Draw(gameTime);
            foreach (DrawableObject o in all_objects)
            {
                o.Draw(gameTime);
            }
            collideable_objects.Draw(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteb)
        {
            base.Draw(gameTime, spriteb);
            foreach (DrawableObject o in all_objects)
            {
                o.Draw(gameTime, spriteb);
            }

        }
    }
}

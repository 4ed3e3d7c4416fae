using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Simple2dscrolling
{
    /// <summary>
    /// Handles the collisions in one area: objects against the area's ground and against each other.
    /// Objects register on every move, so the list is emptied after each update.
    /// </summary>
    class CollidingComponentsCollection : DrawableGameComponent
    {
        GameArea area; //the area whose ground the objects are tested against
        List<CollideableObject> collideable_objects; //objects that touched this area since its last update
        bool[] mask; //corners in ground: topleft, topright, bottomleft, bottomright

        public CollidingComponentsCollection(Game1 g, GameArea a) : base(g)
        {
            area = a;
            collideable_objects = new List<CollideableObject>();
            mask = new bool[4];
        }

        public void Add(CollideableObject o)
        {
            if (!collideable_objects.Contains(o)) collideable_objects.Add(o);
        }

        public void Remove(CollideableObject o)
        {
            collideable_objects.Remove(o);
        }

        public override void Update(GameTime gameTime)
        {
            // The same step as CollideableObject.Update
            float time_delta = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // setPos registers the objects again, so the live list isn't walked
            List<CollideableObject> objects = new List<CollideableObject>(collideable_objects);
            foreach (CollideableObject o in objects)
            {
                groundCollision(o, time_delta);
            }
            for (int i = 0; i < objects.Count; i++)
            {
                for (int j = i + 1; j < objects.Count; j++)
                {
                    if (pixelsOverlap(objects[i], objects[j]))
                    {
                        objects[i].collision(objects[j]);
                        objects[j].collision(objects[i]);
                    }
                }
            }
            // Objects register again on their next move
            collideable_objects.Clear();
            base.Update(gameTime);
        }

        void groundCollision(CollideableObject o, float time_delta)
        {
            // pos for the place, the rectangle only for its size
            if (!area.intersctionTest(o.pos, o.boundingRectangle)) return;
            area.getIntersectionMask(o.pos, o.boundingRectangle, ref mask);
            // pos less the step is where the object was
            if ((o.velocity.Y > 0 && (mask[2] || mask[3])) || (o.velocity.Y < 0 && (mask[0] || mask[1])))
            {
                o.setPos(o.pos.X, o.pos.Y - o.velocity.Y * time_delta);
                o.velocity.Y = 0;
                area.getIntersectionMask(o.pos, o.boundingRectangle, ref mask);
            }
            if ((o.velocity.X > 0 && (mask[1] || mask[3])) || (o.velocity.X < 0 && (mask[0] || mask[2])))
            {
                o.setPos(o.pos.X - o.velocity.X * time_delta, o.pos.Y);
                o.velocity.X = 0;
            }
        }

        // True when a pixel of the overlap is non-transparent in both objects' textures
        static bool pixelsOverlap(CollideableObject a, CollideableObject b)
        {
            Texture2D ta = a.texture[a.current_texture], tb = b.texture[b.current_texture];
            Color[] da = a.texture_data[a.current_texture], db = b.texture_data[b.current_texture];
            Rectangle ra = new Rectangle((int)a.pos.X, (int)a.pos.Y, ta.Width, ta.Height);
            Rectangle rb = new Rectangle((int)b.pos.X, (int)b.pos.Y, tb.Width, tb.Height);
            Rectangle overlap = Rectangle.Intersect(ra, rb);
            for (int y = overlap.Top; y < overlap.Bottom; y++)
            {
                for (int x = overlap.Left; x < overlap.Right; x++)
                {
                    if (da[(x - ra.X) + (y - ra.Y) * ra.Width].A > 0 && db[(x - rb.X) + (y - rb.Y) * rb.Width].A > 0) return true;
                }
            }
            return false;
        }
    }
}

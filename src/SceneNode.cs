using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Simple2dscrolling{
    //this class was supposed ot be prettier (that's what he things)
    class SceneNode{

        /// <summary>
        /// The area this node covers, whose texture gives the default bounds.
        /// </summary>
        public GameArea gamearea; //gamearea this node belongs to. Stupid name
        SceneNode left, right, up, down; //the ideal node positions

        //a intial bounding quad around the game area a node belongs to.
        //will also include information about the position the nodes are at in the level.
        //for now only checking if objects (drawn) are inside the bounding quad, instead of intercepting nodes
        //collision happens between collideable objects, so this is unnecessary.
        Rectangle boundingRectangle; 
        Vector2 position;

        //constructors, they are bounding quad values
        public SceneNode(GameArea g, Vector2 p)
        {
            gamearea = g;
            int height = g.texture[g.current_texture].Height;
            int width = g.texture[g.current_texture].Width;
            boundingRectangle = new Rectangle((int)p.X, (int)p.Y, width, height);
        }

        public SceneNode(GameArea g, Vector2 p, Vector2 v)
        {
            gamearea = g;
            boundingRectangle = new Rectangle((int)p.X,(int)p.Y,(int)v.X,(int)v.Y);
        }

        /// <summary>
        /// Steps at most one neighbour toward v; the node itself is returned when v lies inside or
        /// no neighbour exists that way.
        /// </summary>
        public SceneNode findNode(ref Vector2 v) //currently not used, supposed to be a more efficient way of finding areas
        {
            if (v.X < boundingRectangle.Left && left != null)
            {
                return left;
            }
            else if ( v.X > boundingRectangle.Right && right != null)
            {
                return right;
            } 
            else if ( v.Y < boundingRectangle.Top && up != null)
            {
                return up;
            }
            else if ( v.Y > boundingRectangle.Bottom && down != null)
            {
                return down;
            }
            else return this;
        }


        /// <summary>
        /// Returns 1 when the node is placed as a neighbour, 0 when its corner falls inside this
        /// node's bounds.
        /// </summary>
        public int addNodeAt(ref SceneNode n) //also supposed to efficienty add a node in, was also not used.
        {
            int x = n.boundingRectangle.X;
            int y = n.boundingRectangle.Y;
            if (x < boundingRectangle.Left)
            {
                if (left != null) return left.addNodeAt(ref n); 
                else{ 
                        left = n; 
                        return 1; 
                    }
            }
            else if (x > boundingRectangle.Right)
            {
                if (right != null) return right.addNodeAt(ref n);
                else { 
                        right = n; return 1; 
                    }
            }
            else if (y < boundingRectangle.Top)
            {
                if (up != null) return up.addNodeAt(ref n);
                else { 
                        up = n; 
                        return 1; 
                    }
            }
            else if (y > boundingRectangle.Bottom)
            {
                if (down != null) return down.addNodeAt(ref n);
                else { 
                        down = n; 
                        return 1; 
                    }
            }
            else return 0;
        }   
    }
}

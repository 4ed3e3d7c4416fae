/*
 * Declares an empty game component that only passes Game1 to its base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Simple2dscrolling{

    class groundFlock : DrawableGameComponent{
        public groundFlock(Game1 g):base (g) { }

    }

}

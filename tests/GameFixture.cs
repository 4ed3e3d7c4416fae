using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Xunit;

namespace Simple2dscrolling.Tests
{
    // The real game after one frame, shared by every test class, so GL work stays on one thread
    public class GameFixture : IDisposable
    {
        internal Game1 game;

        public GameFixture()
        {
            game = new Game1();
            game.RunOneFrame();
        }

        // A texture that is opaque where solid(x, y) holds and transparent elsewhere
        internal Texture2D texture(int w, int h, Func<int, int, bool> solid)
        {
            Color[] data = new Color[w * h];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    data[x + y * w] = solid(x, y) ? Color.SaddleBrown : Color.Transparent;
                }
            }
            Texture2D t = new Texture2D(game.GraphicsDevice, w, h);
            t.SetData(data);
            return t;
        }

        // A row of 800x600 areas with the given ground, joined as Game1 joins them
        internal SceneTree world(Camera c, int columns, Func<int, int, bool> ground)
        {
            SceneTree tree = new SceneTree(game, c);
            for (int x = 0; x < columns; x++)
            {
                tree.addArea(new GameArea(c, texture(800, 600, ground), game), x, 0);
            }
            return tree;
        }

        // A 16x16 object set down at (x, y)
        internal CollideableObject drop(Camera c, SceneTree tree, float x, float y, Func<int, int, bool> solid)
        {
            CollideableObject o = new CollideableObject(c, tree, game, texture(16, 16, solid));
            o.setPos(x, y);
            return o;
        }

        internal static GameTime frame(int milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        public void Dispose()
        {
            game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}

/*
 * Checks the started game's area grid and objects, then the terrain generator, camera easing with
 * updates limited to on-screen areas, and an object crossing between areas, stopping at the
 * world's edges and moving by fractional steps. Apart from the first test, each builds its own
 * camera and world through the fixture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;
using Xunit;

namespace Simple2dscrolling.Tests
{
    // Start, terrain, scene and camera, physics
    [Collection("game")]
    public class WorldTests
    {
        GameFixture f;

        public WorldTests(GameFixture f)
        {
            this.f = f;
        }

        [Fact]
        public void start_fills_the_grid_and_sets_objects_in_open_air()
        {
            Game1 g = f.game;
            for (int x = 0; x < g.areas_x; x++)
            {
                for (int y = 0; y < g.areas_y; y++)
                {
                    Assert.NotNull(g.tree.findArea(new Point(x, y)));
                }
            }
            // The grid is areas_x by areas_y, so one past it in either direction finds no area.
            Assert.Null(g.tree.findArea(new Point(g.areas_x, 0)));
            Assert.Null(g.tree.findArea(new Point(0, g.areas_y)));
            Assert.True(g.objects.Count >= 3);
            foreach (CollideableObject o in g.objects)
            {
                // Each object starts clear of the ground in its own area.
                Assert.False(g.tree.findArea(o.current_area).intersctionTest(o.pos, o.boundingRectangle));
            }
        }

        [Fact]
        public void terrain_is_seeded_and_ground_outline_or_air()
        {
            Texture2D tf = f.game.loadTexture("transferfunction.png");
            Color[] tf_data = new Color[tf.Width];
            tf.GetData(tf_data);
            Color[] first = new BackgroundGenerator(400, 300, 13, 0.5f, 4, tf, 6.0f).generateTexture(100, 200, 50, 100);
            Color[] again = new BackgroundGenerator(400, 300, 13, 0.5f, 4, tf, 6.0f).generateTexture(100, 200, 50, 100);
            Color[] other = new BackgroundGenerator(400, 300, 14, 0.5f, 4, tf, 6.0f).generateTexture(100, 200, 50, 100);
            // The same seed and settings give the same colors, and seed 14 gives different ones
            // for the same window.
            Assert.Equal(first, again);
            Assert.NotEqual(first, other);
            Color ground = tf_data[0];
            ground.A = 255;
            // Every pixel is the transfer function's first color made opaque, black, or fully
            // transparent air, and the window holds both ground and air.
            Assert.All(first, p => Assert.True(p == ground || p == Color.Black || p.A == 0, p.ToString()));
            Assert.Contains(ground, first);
            Assert.Contains(first, p => p.A == 0);
        }

        [Fact]
        public void camera_eases_and_only_areas_on_screen_update()
        {
            Camera c = new Camera(f.game.GraphicsDevice);
            SceneTree tree = f.world(c, 3, (x, y) => false);
            CollideableObject seen = f.drop(c, tree, 200, 100, (x, y) => true);
            CollideableObject unseen = f.drop(c, tree, 1800, 100, (x, y) => true);
            seen.velocity.Y = unseen.velocity.Y = 100;
            c.start_follow(seen);
            c.update();
            // 10 and 5 are 5% of the followed object's (200, 100), the first eased step.
            Assert.Equal(10.0f, c.pos.X, 3);
            Assert.Equal(5.0f, c.pos.Y, 3);
            tree.Update(GameFixture.frame(100));
            Assert.True(seen.pos.Y > 100);
            // unseen sits in the third area, x 1600 to 2399, off screen, so the tree leaves it
            // where it was.
            Assert.Equal(100, unseen.pos.Y);
        }

        [Fact]
        public void objects_change_area_and_stop_at_the_worlds_edge()
        {
            Camera c = new Camera(f.game.GraphicsDevice);
            c.pos = new Vector2(800, 300); //both areas on screen
            // Ground at each area's lower right: an area that still listed an object gone from it
            // would stop its fall there
            SceneTree tree = f.world(c, 2, (x, y) => x >= 700 && y >= 300);
            CollideableObject o = f.drop(c, tree, 770, 100, (x, y) => true);
            o.velocity.X = 100;
            for (int i = 0; i < 5; i++) tree.Update(GameFixture.frame(100));
            // At 100 px/s five 100 ms frames carry it up to 50 px, from 770 to about 820, into the
            // second area.
            Assert.InRange(o.pos.X, 800, 1599);
            Assert.Equal(new Point(1, 0), o.current_area);
            Assert.Equal(new Point((int)o.pos.X, (int)o.pos.Y), o.boundingRectangle.Location);
            // The old area no longer moves it, the new one does
            Vector2 before = o.pos;
            tree.findArea(new Point(0, 0)).Update(GameFixture.frame(100));
            Assert.Equal(before, o.pos);
            tree.findArea(new Point(1, 0)).Update(GameFixture.frame(100));
            Assert.NotEqual(before, o.pos);
            for (int i = 0; i < 20; i++) tree.Update(GameFixture.frame(100));
            Assert.True(o.pos.Y > 320);

            o.setPos(1400, 100);
            o.velocity = new Vector2(1000, 0);
            for (int i = 0; i < 5; i++) tree.Update(GameFixture.frame(100));
            // At 1000 px/s it would pass 1900; the position is held at 1600, two areas of 800, and
            // at 0 on the left.
            Assert.Equal(1600, o.pos.X);
            o.setPos(100, 100);
            o.velocity = new Vector2(-1000, 0);
            for (int i = 0; i < 5; i++) tree.Update(GameFixture.frame(100));
            Assert.Equal(0, o.pos.X);

            // Steps under a pixel add up: 30 px/s for ten 16 ms frames is 4.8 px, falling from
            // rest about 1.4 px
            o.setPos(100, 100);
            o.velocity = new Vector2(-30, 0);
            for (int i = 0; i < 10; i++) tree.Update(GameFixture.frame(16));
            // 4.8 px left of 100 is 95.2, so the range fails if fractional steps are lost.
            Assert.InRange(o.pos.X, 95, 96);
            Assert.InRange(o.pos.Y, 101, 102);
        }
    }
}

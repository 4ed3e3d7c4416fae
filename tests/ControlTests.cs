/*
 * Drives the shared game's camera through handleKeys and camera.update without a game loop,
 * checking that arrows scroll, PageUp zooms and F resumes following.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Simple2dscrolling.Tests
{
    [Collection("game")]
    public class ControlTests
    {
        GameFixture f;

        public ControlTests(GameFixture f)
        {
            this.f = f;
        }

        [Fact]
        public void keys_scroll_zoom_and_follow_again()
        {
            Game1 g = f.game;
            Vector2 followed = g.objects[0].pos;
            g.camera.pos = followed;
            for (int i = 0; i < 10; i++)
            {
                g.handleKeys(new KeyboardState(Keys.Right));
                g.camera.update();
            }
            // Each Right press aims 200 px ahead and the camera eases 5% there, about 10 px a
            // frame, so ten frames pass 50.
            Assert.True(g.camera.pos.X > followed.X + 50);
            float zoom = g.camera.zoom;
            g.handleKeys(new KeyboardState(Keys.PageUp));
            Assert.True(g.camera.zoom > zoom);
            g.handleKeys(new KeyboardState(Keys.F));
            float away = Vector2.Distance(g.camera.pos, followed);
            g.camera.update();
            Assert.True(Vector2.Distance(g.camera.pos, followed) < away);
        }
    }
}

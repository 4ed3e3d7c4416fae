/*
 * Builds small worlds through the fixture, drops 16x16 objects into them and steps the SceneTree
 * with fixed frames, then checks positions, velocities and colors. Ground is wherever an area's
 * texture is opaque, so each test draws its terrain with a predicate over area pixels.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Simple2dscrolling.Tests
{
    // Ground and object collisions, through GameArea and SceneTree
    [Collection("game")]
    public class CollisionTests
    {
        GameFixture f;
        Camera c;

        /// <summary>
        /// Each test gets a new instance and so its own Camera, leaving the game's camera alone. It
        /// is centered on the first area so that area is on screen and updates.
        /// </summary>
        public CollisionTests(GameFixture f)
        {
            this.f = f;
            c = new Camera(f.game.GraphicsDevice);
            c.pos = new Vector2(400, 300); //the first area fills the screen
        }

        [Fact]
        public void objects_land_on_ground_and_fall_through_air()
        {
            // Ground fills the lower half left of x = 400; right of it is open air
            SceneTree tree = f.world(c, 1, (x, y) => x < 400 && y >= 300);
            CollideableObject lands = f.drop(c, tree, 100, 250, (x, y) => true);
            CollideableObject falls = f.drop(c, tree, 600, 250, (x, y) => true);
            // With 200 ms frames each step is large, and the step that reaches ground is undone
            // whole, so the bottom rests a few pixels short of row 300.
            for (int i = 0; i < 10; i++) tree.Update(GameFixture.frame(200));
            Assert.Equal(0, lands.velocity.Y);
            Assert.InRange(lands.pos.Y + 16, 296, 299); //on the ground, within one step
            float rest = lands.pos.Y;
            tree.Update(GameFixture.frame(200));
            // Another frame steps into the ground again and the undo brings it back, so Y must
            // match exactly.
            Assert.Equal(rest, lands.pos.Y);
            Assert.True(falls.velocity.Y > 0);
            Assert.True(falls.pos.Y > 350);
        }

        [Fact]
        public void objects_stop_at_walls()
        {
            SceneTree tree = f.world(c, 1, (x, y) => x >= 400);
            CollideableObject o = f.drop(c, tree, 340, 100, (x, y) => true);
            o.velocity.X = 100;
            for (int i = 0; i < 5; i++) tree.Update(GameFixture.frame(200));
            Assert.Equal(0, o.velocity.X);
            // At 100 px/s a 200 ms step is 20 px: 340, 360, 380, then the step to 400 puts the
            // right corners in ground and is undone, leaving the right edge near 396.
            Assert.InRange(o.pos.X + 16, 380, 399);
        }

        [Fact]
        public void touching_objects_turn_tomato_until_drawn()
        {
            SceneTree tree = f.world(c, 1, (x, y) => false);
            CollideableObject a = f.drop(c, tree, 100, 100, (x, y) => true);
            CollideableObject b = f.drop(c, tree, 108, 104, (x, y) => true);
            CollideableObject apart = f.drop(c, tree, 300, 100, (x, y) => true);
            // Its right half is transparent, and only that half overlaps the next object
            CollideableObject half = f.drop(c, tree, 500, 100, (x, y) => x < 8);
            CollideableObject beside = f.drop(c, tree, 510, 100, (x, y) => true);
            tree.Draw(GameFixture.frame(16));
            tree.Update(GameFixture.frame(16));
            Assert.Equal(Color.Tomato, a.the_color);
            Assert.Equal(Color.Tomato, b.the_color);
            Assert.Equal(Color.White, apart.the_color);
            // beside spans x 510 to 525, which is half's columns 10 to 15, all transparent, so the
            // boxes meet but no pixel is opaque in both.
            Assert.Equal(Color.White, half.the_color);
            Assert.Equal(Color.White, beside.the_color);
            tree.Draw(GameFixture.frame(16));
            Assert.Equal(Color.White, a.the_color);
            Assert.Equal(Color.White, b.the_color);
        }
    }
}

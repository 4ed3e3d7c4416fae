using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.IO;

namespace Simple2dscrolling
{
    /// <summary>
    /// The start: generates the world, cuts it into areas on a grid and sets objects falling in it.
    /// </summary>
    class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        // One area; background's intersection tests index up to 799 and 599
        public int background_width = 800, background_height = 600;
        public int areas_x = 3, areas_y = 2; //the grid of areas
        public Camera camera;
        public SceneTree tree;
        public List<CollideableObject> objects;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = background_width;
            graphics.PreferredBackBufferHeight = background_height;
        }

        // The art sits in Content beside the program, so any working directory will do
        public Texture2D loadTexture(string name)
        {
            return Texture2D.FromFile(GraphicsDevice, Path.Combine(AppContext.BaseDirectory, "Content", name));
        }

        protected override void LoadContent()
        {
            camera = new Camera(GraphicsDevice);
            tree = new SceneTree(this, camera);
            // seed, persistance, octaves and zoom leave pockets of open air to fall in
            BackgroundGenerator generator = new BackgroundGenerator(areas_x * background_width, areas_y * background_height,
                                                                    13, 0.5f, 4, loadTexture("transferfunction.png"), 6.0f);
            for (int x = 0; x < areas_x; x++)
            {
                for (int y = 0; y < areas_y; y++)
                {
                    Texture2D t = new Texture2D(GraphicsDevice, background_width, background_height);
                    t.SetData(generator.generateTexture(x * background_width, background_width, y * background_height, background_height));
                    tree.addArea(new GameArea(camera, t, this), x, y);
                }
            }
            Components.Add(tree);

            // Objects register with their area on construction, so they come after the areas
            Texture2D object_texture = loadTexture("object.png");
            objects = new List<CollideableObject>();
            Vector2[] start = { new Vector2(700, 120), new Vector2(600, 140), new Vector2(600, 190) };
            foreach (Vector2 p in start)
            {
                CollideableObject o = new CollideableObject(camera, tree, this, object_texture);
                o.setPos(p.X, p.Y);
                objects.Add(o);
            }
            objects[0].velocity.X = 80.0f;
            camera.start_follow(objects[0]);
        }

        // Arrows scroll the view, F follows the first object again, PageUp and PageDown zoom, Escape exits
        public void handleKeys(KeyboardState keys)
        {
            Vector2 scroll = Vector2.Zero;
            if (keys.IsKeyDown(Keys.Left)) scroll.X -= 1;
            if (keys.IsKeyDown(Keys.Right)) scroll.X += 1;
            if (keys.IsKeyDown(Keys.Up)) scroll.Y -= 1;
            if (keys.IsKeyDown(Keys.Down)) scroll.Y += 1;
            if (scroll != Vector2.Zero)
            {
                // The camera eases 5% of the way, so a point 200 pixels ahead scrolls 10 pixels a frame
                camera.stop_follow();
                camera.look_at(camera.pos.X + scroll.X * 200, camera.pos.Y + scroll.Y * 200);
            }
            if (keys.IsKeyDown(Keys.F)) camera.start_follow(objects[0]);
            if (keys.IsKeyDown(Keys.PageUp)) camera.zoom += 0.01f;
            // Camera and SceneTree divide by zoom, so it stays above zero
            if (keys.IsKeyDown(Keys.PageDown)) camera.zoom = Math.Max(camera.zoom - 0.01f, 0.1f);
            if (keys.IsKeyDown(Keys.Escape)) Exit();
        }

        protected override void Update(GameTime gameTime)
        {
            handleKeys(Keyboard.GetState());
            camera.update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            base.Draw(gameTime);
        }
    }
}

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Simple2dscrolling
{
    /// <summary>
    /// This is a base type for anything that is drawable in the game
    /// It provides all the base mechanics, moving, drawing, animating, storing state
    /// </summary>
    class DrawableObject : DrawableGameComponent
    {
        protected Camera camera;
        protected GraphicsDevice graphics_device;
        protected SpriteBatch sprite;
        public Color the_color;

        public List<Texture2D> texture; //Textures the object currently has. Item 0 is default, if there are more they are animations
        public List<Color[]> texture_data; //needed for texture to texture transparency checking; is precalculated at instantiation
        public int current_texture; //currently drawn texture

        public Vector2 pos;
        public Rectangle boundingRectangle;
        public states current_state;
        protected Game1 game;
        protected float depth;

        public DrawableObject(Camera c, Game1 g, Texture2D t) : base(g)
        {
            the_color = Color.White;
            current_texture = 0;
            camera = c;
            graphics_device = g.GraphicsDevice;
            texture = new List<Texture2D>();
            texture_data = new List<Color[]>();
            // Must run before the bounding rectangle is built below, which reads
            // texture[current_texture].
            addTexture(t);
            sprite = new SpriteBatch(g.GraphicsDevice);
            pos = new Vector2();
            current_state = states.IN_AIR;
            depth = 0.0f;
            game = g;
            // Built from pos while pos is still zero, so the rectangle starts at the origin with
            // the default texture's size.
            boundingRectangle = new Rectangle((int)pos.X, (int)pos.Y, texture[current_texture].Width, texture[current_texture].Height);
        }

        public void addTexture(Texture2D t)
        {
            texture.Add(t);
            Color[] data = new Color[t.Width*t.Height];
            t.GetData<Color>(data);
            texture_data.Add(data);
        }

        public virtual void changeTexture(int i)
        {
            // An out-of-range index falls back to the default texture 0 rather than throwing.
            if (i < texture.Count) { current_texture = i;}
            else { current_texture = 0;}
            boundingRectangle.Height = texture[current_texture].Height;
            boundingRectangle.Width = texture[current_texture].Width;
        }

        public virtual void setPos(float x, float y)
        {
            // pos is truncated to whole pixels, and the rectangle is placed there.
            pos.X = (int)x;
            pos.Y = (int)y;
            updateRectangle();
        }

        public void updateRectangle()
        {
            boundingRectangle.Location = new Point((int)pos.X, (int)pos.Y);
        }

        public override void Update(GameTime g)
        {
            base.Update(g);
        }

        public override void Draw(GameTime t)
        {
            // Each object opens its own batch here; the overload below instead draws into a batch
            // the caller has already begun.
            sprite.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
            // Screen position is the world offset from the camera's top-left, scaled by zoom: pos
            // (500,300), draw_pos (100,100), zoom 2 gives (800,400).
            sprite.Draw(texture[current_texture], (pos - camera.draw_pos)*camera.zoom, null, the_color, 0.0f, Vector2.Zero, camera.zoom, SpriteEffects.None,depth);
            sprite.End();
        }

        public virtual void Draw(GameTime t, SpriteBatch spriteb)
        {
            spriteb.Draw(texture[current_texture], (pos - camera.draw_pos) * camera.zoom, null, the_color, 0.0f, Vector2.Zero, camera.zoom, SpriteEffects.None, depth);
        }
    }


}

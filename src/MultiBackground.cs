using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// The scrolling menu background: layers of tiled pictures, each moving at its own rate.
    /// Draw uses its own SpriteBatch, so it is called outside the screens' Begin/End, after the
    /// screen has set the sampler to Wrap so the pictures tile.
    /// </summary>
    class MultiBackground
    {
        class Layer
        {
            public Texture2D picture;
            public float depth;
            public float moveRate;
            public Vector2 offset;
        }

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        List<Layer> layers = new List<Layer>();
        // direction of scrolling, set by SetMoveLeftRight
        Vector2 direction = Vector2.Zero;
        bool moving = false;

        public MultiBackground(GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;
        }

        /// <summary>
        /// Adds a layer drawn at the given sprite depth, moving moveRate pixels every 1/60 s.
        /// </summary>
        public void AddLayer(Texture2D picture, float depth, float moveRate)
        {
            Layer layer = new Layer();
            layer.picture = picture;
            layer.depth = depth;
            layer.moveRate = moveRate;
            layer.offset = Vector2.Zero;
            layers.Add(layer);
        }

        public void SetMoveLeftRight()
        {
            direction = new Vector2(1, 0);
        }

        public void StartMoving()
        {
            moving = true;
        }

        public void Update(GameTime gameTime)
        {
            if (!moving)
            {
                return;
            }

            // moveRate is in pixels per frame of 1/60 s
            float frames = (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;
            foreach (Layer layer in layers)
            {
                layer.offset += direction * (layer.moveRate * frames);
                // the picture tiles, so the offset is kept within one picture
                layer.offset.X %= layer.picture.Width;
                layer.offset.Y %= layer.picture.Height;
            }
        }

        /// <summary>
        /// Draws every layer over the whole viewport, one sprite each.
        /// </summary>
        public void Draw()
        {
            if (spriteBatch == null)
            {
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            }

            Viewport viewport = graphics.GraphicsDevice.Viewport;

            spriteBatch.Begin();
            foreach (Layer layer in layers)
            {
                // a source rectangle the size of the viewport, moved by the layer's offset
                Rectangle source = new Rectangle((int)layer.offset.X, (int)layer.offset.Y, viewport.Width, viewport.Height);
                spriteBatch.Draw(layer.picture, Vector2.Zero, source, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, layer.depth);
            }
            spriteBatch.End();
        }
    }
}

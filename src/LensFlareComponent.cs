using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// Draws a glow on the sun and flares along the line from the sun through the screen
    /// centre, when the sun is on screen. The game sets View and Projection every frame and turns
    /// Enabled off on the menus and on in play.
    /// </summary>
    class LensFlareComponent : DrawableGameComponent
    {
        public Matrix View;
        public Matrix Projection;
        // set by the screen fade-in; the flare fades in once it is on
        public bool fadeInEnabled;

        // direction the sunlight travels; the sun lies along its negative
        static readonly Vector3 LightDirection = Vector3.Normalize(new Vector3(0, -0.18f, -1));
        // how far away the sun is placed, inside the projection's far plane
        const float SunDistance = 5000f;

        // where each flare sits on the line from the sun (0) through the screen centre (1)
        static readonly float[] flarePositions = { -0.5f, 0.3f, 1.2f };
        static readonly float[] flareScales = { 0.7f, 0.4f, 1.0f };

        // alpha rises by this much each frame while fading in
        const int FadeStep = 5;
        int alpha = 0;

        SpriteBatch spriteBatch;
        Texture2D glowSprite;
        Texture2D[] flareSprites;

        public LensFlareComponent(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            glowSprite = Game.Content.Load<Texture2D>("glow");
            flareSprites = new Texture2D[3];
            flareSprites[0] = Game.Content.Load<Texture2D>("flare1");
            flareSprites[1] = Game.Content.Load<Texture2D>("flare2");
            flareSprites[2] = Game.Content.Load<Texture2D>("flare3");
        }

        public override void Draw(GameTime gameTime)
        {
            // off on the menus; fade in again when play starts
            if (!Enabled)
            {
                alpha = 0;
                return;
            }

            // fade in
            if (!fadeInEnabled)
            {
                alpha = 0;
            }
            else if (alpha < 255)
            {
                alpha = Math.Min(255, alpha + FadeStep);
            }
            if (alpha == 0)
            {
                return;
            }

            // the sun is infinitely far away, so the camera's translation is removed
            Matrix viewWithoutTranslation = View;
            viewWithoutTranslation.M41 = 0;
            viewWithoutTranslation.M42 = 0;
            viewWithoutTranslation.M43 = 0;

            Viewport viewport = GraphicsDevice.Viewport;
            Vector3 projected = viewport.Project(-LightDirection * SunDistance, Projection, viewWithoutTranslation, Matrix.Identity);

            // behind the camera or off screen: nothing to draw (written so that a NaN from an
            // unset matrix also draws nothing)
            if (!(projected.Z >= 0 && projected.Z <= 1))
            {
                return;
            }
            Vector2 lightPosition = new Vector2(projected.X, projected.Y);
            if (!(lightPosition.X >= 0 && lightPosition.X <= viewport.Width && lightPosition.Y >= 0 && lightPosition.Y <= viewport.Height))
            {
                return;
            }

            Color color = new Color(255, 255, 255, (byte)alpha);
            Vector2 screenCenter = new Vector2(viewport.Width / 2, viewport.Height / 2);
            Vector2 flareVector = screenCenter - lightPosition;

            spriteBatch.Begin(SpriteBlendMode.Additive);

            // glow on the sun
            Vector2 glowOrigin = new Vector2(glowSprite.Width / 2, glowSprite.Height / 2);
            spriteBatch.Draw(glowSprite, lightPosition, null, color, 0.0f, glowOrigin, 1.0f, SpriteEffects.None, 0.0f);

            // flares along the line through the screen centre
            for (int i = 0; i < flareSprites.Length; i++)
            {
                Vector2 flarePosition = lightPosition + flareVector * flarePositions[i];
                Vector2 flareOrigin = new Vector2(flareSprites[i].Width / 2, flareSprites[i].Height / 2);
                spriteBatch.Draw(flareSprites[i], flarePosition, null, color, 0.0f, flareOrigin, flareScales[i], SpriteEffects.None, 0.0f);
            }

            spriteBatch.End();
        }
    }
}

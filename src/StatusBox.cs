using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// The player boxes in the corners of the players screen and of the game. Each box is drawn
    /// from its top left point; the gamer picture sits at the left, the texts to its right.
    /// Drawn inside the caller's spriteBatch.Begin/End.
    /// </summary>
    class StatusBox
    {
        public Texture2D box;
        public Texture2D padInUse;
        public Texture2D noPad;
        public Texture2D heart;
        public Texture2D buttonX;
        public Texture2D buttonShadow;

        // space between the box edge and its contents
        const float Margin = 8f;
        // gamer pictures are 64 by 64
        const float PictureSize = 64f;

        /// <summary>
        /// Players screen, local game: name and the pad with its number, lit when the pad plays.
        /// </summary>
        public void DrawLobbyBoxLocal(GraphicsDeviceManager graphics, SpriteBatch spriteBatch, Vector2 topLeft, SpriteFont fontRegular, SpriteFont fontSmall, string name, Texture2D picture, int padNo, bool playing)
        {
            DrawBoxAndName(spriteBatch, topLeft, fontRegular, name, picture);

            if (playing)
            {
                DrawPad(spriteBatch, topLeft, fontSmall, padInUse, padNo);
            }
            else
            {
                DrawPad(spriteBatch, topLeft, fontSmall, noPad, padNo);
            }
        }

        /// <summary>
        /// Players screen, network game: name and region.
        /// </summary>
        public void DrawLobbyBoxOnline(GraphicsDeviceManager graphics, SpriteBatch spriteBatch, Vector2 topLeft, SpriteFont fontRegular, SpriteFont fontSmall, string name, Texture2D picture, string region)
        {
            Vector2 textPosition = DrawBoxAndName(spriteBatch, topLeft, fontRegular, name, picture);

            DrawShadowText(spriteBatch, fontSmall, region, textPosition);
        }

        /// <summary>
        /// In play, local game: name, score (or "Practice"), lives, pad and, in the trial, the
        /// X button hint to unlock the full game.
        /// </summary>
        public void DrawGameBoxLocal(GraphicsDeviceManager graphics, SpriteBatch spriteBatch, Vector2 topLeft, SpriteFont fontRegular, SpriteFont fontSmall, string name, Texture2D picture, int score, int lives, int padNo, float totalTime, bool trialMode, bool practiceMode)
        {
            Vector2 textPosition = DrawBoxAndName(spriteBatch, topLeft, fontRegular, name, picture);

            // practice scores go in no table, so none is shown
            if (practiceMode)
            {
                DrawShadowText(spriteBatch, fontSmall, "Practice", textPosition);
            }
            else
            {
                DrawShadowText(spriteBatch, fontSmall, "Score: " + score, textPosition);
            }
            textPosition.Y += fontSmall.LineSpacing;

            DrawHearts(spriteBatch, textPosition, lives);

            DrawPad(spriteBatch, topLeft, fontSmall, padInUse, padNo);

            // X unlocks the full game; the hint sits under the box and bobs gently
            if (trialMode)
            {
                Vector2 hintPosition = new Vector2(topLeft.X + Margin, topLeft.Y + box.Height + 4 + (float)Math.Sin(totalTime * 3f) * 3f);
                spriteBatch.Draw(buttonShadow, hintPosition, null, Color.White);
                spriteBatch.Draw(buttonX, hintPosition, null, Color.White);
                Vector2 hintTextPosition = new Vector2(hintPosition.X + buttonX.Width + Margin, hintPosition.Y + (buttonX.Height - fontSmall.LineSpacing) / 2);
                DrawShadowText(spriteBatch, fontSmall, "Unlock Full Game", hintTextPosition);
            }
        }

        /// <summary>
        /// In play, network game: name, score, lives, region and whether the gamer is talking.
        /// </summary>
        public void DrawGameBoxOnline(GraphicsDeviceManager graphics, SpriteBatch spriteBatch, Vector2 topLeft, SpriteFont fontRegular, SpriteFont fontSmall, string name, Texture2D picture, int score, int lives, float totalTime, bool talking, string region)
        {
            Vector2 textPosition = DrawBoxAndName(spriteBatch, topLeft, fontRegular, name, picture);

            DrawShadowText(spriteBatch, fontSmall, "Score: " + score, textPosition);
            textPosition.Y += fontSmall.LineSpacing;

            DrawHearts(spriteBatch, textPosition, lives);
            textPosition.Y += heart.Height + 2;

            DrawShadowText(spriteBatch, fontSmall, region, textPosition);

            if (talking)
            {
                Vector2 talkingPosition = new Vector2(topLeft.X + Margin, topLeft.Y + Margin + PictureSize + 2);
                DrawShadowText(spriteBatch, fontSmall, "Talking", talkingPosition);
            }
        }

        // Draws the box, the gamer picture and the name; returns where the next line of text goes.
        Vector2 DrawBoxAndName(SpriteBatch spriteBatch, Vector2 topLeft, SpriteFont fontRegular, string name, Texture2D picture)
        {
            spriteBatch.Draw(box, topLeft, null, Color.White);

            if (picture != null)
            {
                Rectangle pictureRectangle = new Rectangle((int)(topLeft.X + Margin), (int)(topLeft.Y + Margin), (int)PictureSize, (int)PictureSize);
                spriteBatch.Draw(picture, pictureRectangle, null, Color.White);
            }

            Vector2 textPosition = new Vector2(topLeft.X + Margin + PictureSize + Margin, topLeft.Y + Margin);
            DrawShadowText(spriteBatch, fontRegular, name, textPosition);
            textPosition.Y += fontRegular.LineSpacing;
            return textPosition;
        }

        // One heart per life in a row.
        void DrawHearts(SpriteBatch spriteBatch, Vector2 position, int lives)
        {
            for (int i = 0; i < lives; i++)
            {
                spriteBatch.Draw(heart, position + new Vector2(i * (heart.Width + 2), 0), null, Color.White);
            }
        }

        // The pad icon at the top right of the box with its number under it.
        void DrawPad(SpriteBatch spriteBatch, Vector2 topLeft, SpriteFont fontSmall, Texture2D pad, int padNo)
        {
            Vector2 padPosition = new Vector2(topLeft.X + box.Width - Margin - pad.Width, topLeft.Y + Margin);
            spriteBatch.Draw(pad, padPosition, null, Color.White);

            string number = padNo.ToString();
            Vector2 numberPosition = padPosition + new Vector2((pad.Width - fontSmall.MeasureString(number).X) / 2, pad.Height);
            DrawShadowText(spriteBatch, fontSmall, number, numberPosition);
        }

        // Dark red text with orange one pixel down and right on top; nothing for a missing text.
        void DrawShadowText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            spriteBatch.DrawString(font, text, position, Color.DarkRed);
            position = new Vector2(position.X + 1, position.Y + 1);
            spriteBatch.DrawString(font, text, position, Color.Orange);
        }
    }
}

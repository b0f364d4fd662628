using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// A menu box with two lines of text and an optional button icon at its left side. Drawn
    /// inside the caller's spriteBatch.Begin/End.
    /// </summary>
    class MsgBox
    {
        public Texture2D box;
        public Texture2D buttonA;
        public Texture2D buttonB;
        public Texture2D buttonX;
        public Texture2D buttonY;
        public Texture2D buttonStart;
        public Texture2D buttonShadow;

        /// <summary>
        /// Draws the box centred on center, then line1 above line2 inside it, then the button
        /// icon for "A", "B", "X", "Y" or "S" (Start). Any other button (" ") draws no icon.
        /// </summary>
        public void DrawBox(GraphicsDeviceManager graphics, SpriteBatch spriteBatch, Vector2 center, SpriteFont font, string line1, string line2, string button)
        {
            // box centred on the point
            Vector2 boxPosition = center - new Vector2(box.Width / 2, box.Height / 2);
            spriteBatch.Draw(box, boxPosition, null, Color.White);

            // pick the button icon
            Texture2D icon = null;
            if (button == "A") { icon = buttonA; }
            if (button == "B") { icon = buttonB; }
            if (button == "X") { icon = buttonX; }
            if (button == "Y") { icon = buttonY; }
            if (button == "S") { icon = buttonStart; }

            // the icon sits at the left side of the box, so the text is centred in the space
            // to its right
            Vector2 iconCenter = new Vector2(boxPosition.X + box.Width * 0.12f, center.Y);
            Vector2 textCenter = center;
            if (icon != null)
            {
                textCenter.X += box.Width * 0.08f;
            }

            // two lines, one above and one below the middle of the box
            DrawShadowText(spriteBatch, font, line1, textCenter - new Vector2(0, font.LineSpacing * 0.5f));
            DrawShadowText(spriteBatch, font, line2, textCenter + new Vector2(0, font.LineSpacing * 0.5f));

            // button shadow first, then the button over it
            if (icon != null)
            {
                spriteBatch.Draw(buttonShadow, iconCenter - new Vector2(buttonShadow.Width / 2, buttonShadow.Height / 2), null, Color.White);
                spriteBatch.Draw(icon, iconCenter - new Vector2(icon.Width / 2, icon.Height / 2), null, Color.White);
            }
        }

        // Text centred on a point: dark red, then orange one pixel down and right on top.
        void DrawShadowText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 center)
        {
            if (text == null)
            {
                return;
            }
            Vector2 position = center - font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, position, Color.DarkRed);
            position = new Vector2(position.X + 1, position.Y + 1);
            spriteBatch.DrawString(font, text, position, Color.Orange);
        }
    }
}

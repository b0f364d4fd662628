/*
 * Draws five menu screens: the main menu, game mode select, solo mode select, level select and the
 * network lobby. Each method clears the screen, resets render state and draws the 3D menu
 * background. It then opens one SpriteBatch pass to draw a shadowed title, a column of boxes
 * spaced 92 pixels apart and a pair of bobbing cursor sprites placed from menuSelection, then the
 * fade-in overlay, and ends the batch. menuSelection is a 1-based float that these methods only
 * read, while totalTime drives the cursor bob. trialMode adds or locks rows, and the lobby reads
 * its session lists from the networking object.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

#endregion


namespace Dodge {
    public partial class Game1 : Microsoft.Xna.Framework.Game {

        /// <summary>
        /// Draws the main menu
        /// </summary>
        public void DrawMainMenu(GameTime gameTime) {
            // Clears to black first so nothing from the previous screen shows around the
            // background.
            GraphicsDevice.Clear(Color.Black);

            // SpriteBatch.Begin in this XNA version switches on alpha blending and switches off
            // depth testing without restoring them, so depth, opaque drawing and wrapping texture
            // addressing are set back here before the 3D background is drawn.
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            // The background is drawn before spriteBatch.Begin, so every sprite and string below
            // lands on top of it.
            menuBackgroundCtrl.Draw();
            // Keeps the lens flare switched off while this menu is displayed.
            lensFlare.Enabled = false;
            spriteBatch.Begin();

            string title = "Main Menu";
            // The title is centred on a point at half the viewport width and 18% of its height by
            // subtracting half the measured text size; on a 1280x720 viewport with text measuring
            // 300x60 the anchor is (640, 129.6) and the text starts at (490, 99.6).
            Vector2 textSize = fontVeryLarge.MeasureString(title);
            Vector2 postitle = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - textSize / 2f;
            // Dark red is drawn first and orange 2 pixels down and right over it, so the dark red
            // shows as a thin shadow along the top-left edges.
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.DarkRed);
            postitle = new Vector2(postitle.X + 2, postitle.Y + 2);
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.Orange);

            // The first box is centred at 35% of viewport height, and each following box is moved
            // 92 pixels lower.
            Vector2 menu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.35f);

            messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Start", "Game", " ");
            menu += new Vector2(0.0f, 92.0f);
            messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "High", "Scores", " ");
            // In trial mode an extra unlock row is inserted as the third box, which pushes Quit
            // down to the fourth slot.
            if (trialMode) {
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontSmall, "Unlock  Full  Game", " (Multiplayer / XBox Live)", " ");
            }
            menu += new Vector2(0.0f, 92.0f);
            messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Quit", "Game", " ");

            // The cursor rests at 34.5% of the height plus 92 pixels per step of menuSelection,
            // and sin(totalTime)*5 bobs it up to 5 pixels either way; on a 720-pixel viewport
            // selection 3 gives 248.4 + 184 = 432.4 before the bob.
            Vector2 cursor = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.345f) + new Vector2(0.0f, ((menuSelection - 1.0f) * 92.0f + (float)Math.Sin(totalTime) * 5.0f));
            // Outside trial mode Quit keeps selection number 4 but sits in the third row, so the
            // cursor is lifted one row; 3*92 - 92 = 184 puts it on the same height as row 3.
            if (menuSelection == 4f && trialMode == false) {
                cursor -= new Vector2(0.0f, 92.0f);
            }

            Vector2 cursorposition;
            // The cursor textures are drawn at half scale, so subtracting a quarter of the texture
            // size centres the sprite on the point; the two sprites sit 195 pixels to the left and
            // right of the centre line, bracketing the box.
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195.0f, 0.0f);
            spriteBatch.Draw(cursorLeft, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195.0f, 0.0f);
            spriteBatch.Draw(cursorRight, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

            // The fade-in is drawn last inside the batch so it lies over the title, boxes and
            // cursors.
            DrawScreenFadeIn(gameTime);

            // Ending the batch submits every queued sprite and string for this frame.
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the main menu that selects your game mode
        /// </summary>
        public void DrawModeSelect(GameTime gameTime) {
            GraphicsDevice.Clear(Color.Black);

            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            menuBackgroundCtrl.Draw();
            lensFlare.Enabled = false;
            spriteBatch.Begin();

            string title = "Game Mode";
            Vector2 textSize = fontVeryLarge.MeasureString(title);
            Vector2 postitle = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - textSize / 2f;
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.DarkRed);
            postitle = new Vector2(postitle.X + 2, postitle.Y + 2);
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.Orange);

            Vector2 menu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.35f);

			// The four rows are fixed, and the cursor below has no trial adjustment, so
			// menuSelection 1 to 4 maps straight onto rows 1 to 4.
			messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Solo", " Play", " ");
            menu += new Vector2(0.0f, 92.0f);
			messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Local", " Multiplayer", " ");
            menu += new Vector2(0.0f, 92.0f);
			messageBox.DrawBox(graphics, spriteBatch, menu, fontSmall, "XBox Live", " Online Game", " ");
            menu += new Vector2(0.0f, 92.0f);
			messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "System", " Link", " ");

            Vector2 cursor = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.345f) + new Vector2(0.0f, ((menuSelection - 1.0f) * 92.0f + (float)Math.Sin(totalTime) * 5.0f));
            Vector2 cursorposition;
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195.0f, 0.0f);
            spriteBatch.Draw(cursorLeft, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195.0f, 0.0f);
            spriteBatch.Draw(cursorRight, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

            // In trial mode three pairs of padlocks are drawn, starting at 50.5% of viewport
            // height and stepping down 92 pixels for each pair.
            if (trialMode) {
                Vector2 xboxMenu;
                xboxMenu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.505f);

                Vector2 padlockPosition;
                Vector2 padlockPositionLeft;
                // Subtracting (-80, 0) moves the right padlock 80 pixels right of centre, and the
                // left one is placed 80 pixels left; subtracting half the texture size centres
                // each image on its point.
                padlockPosition = xboxMenu - new Vector2(-80f, 0.0f) - new Vector2(padlockPicture.Width / 2, padlockPicture.Height / 2);
                spriteBatch.Draw(padlockPicture, padlockPosition, null, Color.White);
                padlockPositionLeft = xboxMenu - new Vector2(80f, 0.0f) - new Vector2(padlockPicture.Width / 2, padlockPicture.Height / 2);
                spriteBatch.Draw(padlockPicture, padlockPositionLeft, null, Color.White);
                // Both positions move down together so each pair stays level on the next step.
                padlockPosition += new Vector2(0.0f, 92.0f);
                spriteBatch.Draw(padlockPicture, padlockPosition, null, Color.White);
                padlockPositionLeft += new Vector2(0.0f, 92.0f);
                spriteBatch.Draw(padlockPicture, padlockPositionLeft, null, Color.White);
                padlockPosition += new Vector2(0.0f, 92.0f);
                spriteBatch.Draw(padlockPicture, padlockPosition, null, Color.White);
                padlockPositionLeft += new Vector2(0.0f, 92.0f);
                spriteBatch.Draw(padlockPicture, padlockPositionLeft, null, Color.White);
            }

            DrawScreenFadeIn(gameTime);

            spriteBatch.End();
        }


        /// <summary>
        /// Draws the practice menu (single player chosen)
        /// </summary>
        public void DrawPracticeSelect(GameTime gameTime) {

            GraphicsDevice.Clear(Color.Black);

            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            menuBackgroundCtrl.Draw();
            lensFlare.Enabled = false;
            spriteBatch.Begin();

            string title = "Solo Game Mode";
            Vector2 textSize = fontVeryLarge.MeasureString(title);
            Vector2 postitle = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - textSize / 2f;
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.DarkRed);
            postitle = new Vector2(postitle.X + 2, postitle.Y + 2);
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.Orange);

            Vector2 menu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.35f);

            // Only two rows are drawn here, so the cursor formula below is expected to see
            // menuSelection 1 or 2.
            messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Challenge", " Mode", " ");
            menu += new Vector2(0.0f, 92.0f);
            messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Practice Mode", " (Level Select)", " ");

            Vector2 cursor = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.345f) + new Vector2(0.0f, ((menuSelection - 1.0f) * 92.0f + (float)Math.Sin(totalTime) * 5.0f));
            Vector2 cursorposition;
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195.0f, 0.0f);
            spriteBatch.Draw(cursorLeft, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195.0f, 0.0f);
            spriteBatch.Draw(cursorRight, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

            // In trial mode a single pair of padlocks is drawn at 50.5% of viewport height, 80
            // pixels either side of centre.
            if (trialMode) {
                Vector2 xboxMenu;
                xboxMenu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.505f);

                Vector2 padlockPosition;
                padlockPosition = xboxMenu - new Vector2(-80f, 0.0f) - new Vector2(padlockPicture.Width / 2, padlockPicture.Height / 2);
                spriteBatch.Draw(padlockPicture, padlockPosition, null, Color.White);
                padlockPosition = xboxMenu - new Vector2(80f, 0.0f) - new Vector2(padlockPicture.Width / 2, padlockPicture.Height / 2);
                spriteBatch.Draw(padlockPicture, padlockPosition, null, Color.White);
            }

            DrawScreenFadeIn(gameTime);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws the solo level select menu
        /// </summary>
        public void DrawLevelSelect(GameTime gameTime) {
            GraphicsDevice.Clear(Color.Black);

            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            menuBackgroundCtrl.Draw();
            lensFlare.Enabled = false;
            spriteBatch.Begin();

            string title = "Level Select";
            Vector2 textSize = fontVeryLarge.MeasureString(title);
            Vector2 postitle = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - textSize / 2f;
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.DarkRed);
            postitle = new Vector2(postitle.X + 2, postitle.Y + 2);
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.Orange);

            // The eight levels are shown four at a time. Selections 1 to 4 show the first page,
            // and above 4 the second page is shown and offset removes four rows from the cursor
            // height; selection 6 gives (6 - 1 - 4) * 92 = 92, the second row, "Six".
            int offset = 0;
            if (menuSelection > 4f) {
                offset = 4;
            }

            Vector2 menu;
            // The page is chosen from the same test as offset, so the rows drawn and the cursor
            // shift always agree.
            if (menuSelection <= 4f) {
                menu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.35f);

                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "One", " ");
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "Two", " ");
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "Three", " ");
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "Four", " ");
            }
            else {
                menu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.35f);

                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "Five", " ");
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "Six", " ");
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "Seven", " ");
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Level", "Eight", " ");
            }

            Vector2 cursor = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.345f) + new Vector2(0.0f, ((menuSelection - 1.0f) * 92.0f - offset * 92 + (float)Math.Sin(totalTime) * 5.0f));
            Vector2 cursorposition;
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195.0f, 0.0f);
            spriteBatch.Draw(cursorLeft, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
            cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195.0f, 0.0f);
            spriteBatch.Draw(cursorRight, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

            // Two arrow hints are drawn on both pages, using the sideButtonLeft texture at 0.2
            // scale with alpha 200, rotated 90 degrees above the list and 270 degrees near the
            // bottom. With a zero origin each sprite turns about its top-left corner at the given
            // position.
            Vector2 arrowPos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.515f, graphics.GraphicsDevice.Viewport.Height * 0.285f);
            spriteBatch.Draw(sideButtonLeft, arrowPos, null, new Color(255, 255, 255, 200), MathHelper.ToRadians(90.0f), Vector2.Zero, 0.2f, SpriteEffects.None, 0);
            arrowPos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.495f, graphics.GraphicsDevice.Viewport.Height * 0.872f);
            spriteBatch.Draw(sideButtonLeft, arrowPos, null, new Color(255, 255, 255, 200), MathHelper.ToRadians(270.0f), Vector2.Zero, 0.2f, SpriteEffects.None, 0);

            DrawScreenFadeIn(gameTime);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws the game lobby for multiplayer modes
        /// </summary>
        public void DrawLobby(GameTime gameTime) {
            GraphicsDevice.Clear(Color.Black);

            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            menuBackgroundCtrl.Draw();
            lensFlare.Enabled = false;
            spriteBatch.Begin();

            // If gameMode is neither SystemLink nor Live, the title stays a single space and the
            // shadowed title draws as blank.
            string title = " ";
            if (gameMode == GameMode.SystemLink) {
                title = "System Link Lobby";
            }
            if (gameMode == GameMode.Live) {
                title = "XBox Live Lobby";
            }

            Vector2 textSize = fontVeryLarge.MeasureString(title);
            Vector2 postitle = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - textSize / 2f;
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.DarkRed);
            postitle = new Vector2(postitle.X + 2, postitle.Y + 2);
            spriteBatch.DrawString(fontVeryLarge, title, postitle, Color.Orange);

            Vector2 menu;
            // The lobby has two views, chosen by showAvailableSessions: the search and create
            // options when it is false, and the found session list when it is true. Only one of
            // the two blocks runs per frame.
            if (networking.showAvailableSessions == false) {
                menu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.35f);

                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Search  For", " Game  Sessions", " ");
                menu += new Vector2(0.0f, 92.0f);
                messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, "Create  New", " Game  Session", " ");

                // The cursor here uses no offset because the two option rows never page.
                Vector2 cursor = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.345f) + new Vector2(0.0f, ((menuSelection - 1.0f) * 92.0f + (float)Math.Sin(totalTime) * 5.0f));
                Vector2 cursorposition;
                cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195.0f, 0.0f);
                spriteBatch.Draw(cursorLeft, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
                cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195.0f, 0.0f);
                spriteBatch.Draw(cursorRight, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
            }
            if (networking.showAvailableSessions == true) {
                // Sessions are listed three per page, and offset becomes the largest multiple of 3
                // below menuSelection; selection 7 gives offset 6, so slots 7 to 9 are shown and
                // the cursor sits at (7 - 1 - 6) * 92 = 0, the first row. The cascade stops at 24,
                // covering selections up to 27.
                int offset = 0;
                if (menuSelection > 3f) {
                    offset = 3;
                }
                if (menuSelection > 6f) {
                    offset = 6;
                }
                if (menuSelection > 9f) {
                    offset = 9;
                }
                if (menuSelection > 12f) {
                    offset = 12;
                }
                if (menuSelection > 15f) {
                    offset = 15;
                }
                if (menuSelection > 18f) {
                    offset = 18;
                }
                if (menuSelection > 21f) {
                    offset = 21;
                }
                if (menuSelection > 24f) {
                    offset = 24;
                }

                menu = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.35f);
                string name;
                // i is a 1-based slot number. A row is drawn only when i falls within all three
                // parallel lists, but menu still moves down 92 pixels for a skipped slot, so rows
                // keep fixed positions on the page.
                for (int i = 1 + offset; i < 4 + offset; i++) {
                    if (i <= networking.availableSessions.Count && i <= networking.availableSessionsName.Count && i <= networking.availableSessionsNoPlayers.Count) {
                        name = networking.availableSessionsName[i - 1];
                        // Names shorter than 14 characters get a "Host: " prefix, and longer names
                        // are shown as they are.
                        if (networking.availableSessionsName[i - 1].Length < 14) {
                            name = "Host: " + name;
                        }
                        // The second line shows the session's player count against
                        // networking.maxGamers, for example "Players: 2/8".
                        messageBox.DrawBox(graphics, spriteBatch, menu, fontRegular, name, "Players: " + networking.availableSessionsNoPlayers[i - 1] + "/" + networking.maxGamers.ToString(), " ");
                    }
                    menu += new Vector2(0.0f, 92.0f);
                }
                // The scroll arrows appear only when there are more than three sessions. The lower
                // arrow sits at 72.5% of the height, just under the three listed rows.
                if (networking.availableSessions.Count > 3) {
                    Vector2 arrowPos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.515f, graphics.GraphicsDevice.Viewport.Height * 0.285f);
                    spriteBatch.Draw(sideButtonLeft, arrowPos, null, new Color(255, 255, 255, 200), MathHelper.ToRadians(90.0f), Vector2.Zero, 0.2f, SpriteEffects.None, 0);
                    arrowPos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.495f, graphics.GraphicsDevice.Viewport.Height * 0.725f);
                    spriteBatch.Draw(sideButtonLeft, arrowPos, null, new Color(255, 255, 255, 200), MathHelper.ToRadians(270.0f), Vector2.Zero, 0.2f, SpriteEffects.None, 0);
                }

                // The offset is subtracted so the cursor stays within the three visible rows of
                // the current page.
                Vector2 cursor = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.345f) + new Vector2(0.0f, ((menuSelection - 1.0f) * 92.0f - offset * 92 + (float)Math.Sin(totalTime) * 5.0f));
                Vector2 cursorposition;
                cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195.0f, 0.0f);
                spriteBatch.Draw(cursorLeft, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
                cursorposition = cursor - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195.0f, 0.0f);
                spriteBatch.Draw(cursorRight, cursorposition, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

            }

            // Lobby messages are drawn centred at 80% of viewport height in both views, after the
            // menu and before the fade-in.
            networking.DrawLobbyMessages(graphics, spriteBatch, new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.8f), fontRegular);

            DrawScreenFadeIn(gameTime);

            spriteBatch.End();
        }


    }
}

/*
 * Renders several screens of Game1, each as one draw call per frame: the player lobby, active
 * gameplay, the cancel-level prompt, the leave-network-game prompt and the high-score table. The
 * full screens follow one order: clear, restore 3D render and sampler state, draw the 3D scene or
 * menu background, then open one sprite batch for all 2D boxes and text, call DrawScreenFadeIn,
 * and close the batch. Solo and LocalMulti read the four numbered slots on player, while
 * SystemLink and Live read the local player plus the networkPlayer2–4 fields, gated by their
 * Assigned flags. The shared menuSelection field sets both the cursor row on the prompts and which
 * table the high-score screen shows. DrawLeaveNetworkGame neither clears nor resets state, so it
 * has to be called after the screen it dims has been drawn.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;


#endregion

namespace Dodge
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        #region Draw Methods Players Screen

        /// <summary>
        /// Lobby screen shown before a match: four corner status boxes plus prompts that depend on
        /// whether play is local or networked.
        /// </summary>
        public void DrawPlayersScreen(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // SpriteBatch in this XNA version changes render states when it runs (alpha blending
            // on, depth off) and does not restore them, so each screen puts back depth testing and
            // opaque drawing before any 3D content is drawn.
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;


            // Clamp addressing on sampler 0 keeps edge texels from sampling the opposite side of a
            // texture.
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Clamp;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Clamp;

            menuBackgroundCtrl.Draw();
            // Lens flare is switched off on the menu-style screens here and switched back on in
            // DrawGameActive.
            lensFlare.Enabled = false;

            // Draw the sprites
            spriteBatch.Begin();

            //plus the local coop version
            if (gameMode == GameMode.Solo || gameMode == GameMode.LocalMulti)
            {

                // Corner layout used by every screen here: left boxes anchor at 10% of the width
                // and top boxes at 10% of the height, while right and bottom boxes subtract the
                // box size so their far edge lands at 90%. For a 1280x720 viewport and a 300x150
                // box, slot 4 sits at (1152-300, 648-150) = (852, 498).
                Vector2 statusBoxPos1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.1f);
                // All four local slots are drawn whether or not anyone has joined; the slot number
                // and its playing flag are passed so each box can show that slot's state.
                statusBox.DrawLobbyBoxLocal(graphics, spriteBatch, statusBoxPos1, fontRegular, fontSmall, player.name1, player.gamerPicture1, 1, player.playing1);

                Vector2 statusBoxPos2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.1f) - new Vector2(statusBox.box.Width, 0);
                statusBox.DrawLobbyBoxLocal(graphics, spriteBatch, statusBoxPos2, fontRegular, fontSmall, player.name2, player.gamerPicture2, 2, player.playing2);

                Vector2 statusBoxPos3 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(0, statusBox.box.Height);
                statusBox.DrawLobbyBoxLocal(graphics, spriteBatch, statusBoxPos3, fontRegular, fontSmall, player.name3, player.gamerPicture3, 3, player.playing3);

                Vector2 statusBoxPos4 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(statusBox.box.Width, statusBox.box.Height);
                statusBox.DrawLobbyBoxLocal(graphics, spriteBatch, statusBoxPos4, fontRegular, fontSmall, player.name4, player.gamerPicture4, 4, player.playing4);

                Vector2 messageBoxPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.4f);
                messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontSmall, " Press  A  To", "Join / Leave Game", "A");

                Vector2 messageBoxPosition2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.6f);
                // The prompt names player.controllerNo as the player to press Start.
                messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition2, fontSmall, " Player " + player.controllerNo + " Press", "Start To Begin", "S");

            }



            if (gameMode == GameMode.SystemLink || gameMode == GameMode.Live)
            {

                // Online, slot 1 is the local player and uses the unnumbered fields on player; the
                // other corners appear only once their network slot is assigned.
                Vector2 statusBoxPos1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.1f);
                statusBox.DrawLobbyBoxOnline(graphics, spriteBatch, statusBoxPos1, fontRegular, fontSmall, player.name, player.gamerPicture, player.gamerRegion);

                if (networkPlayer2Assigned)
                {
                    Vector2 statusBoxPos2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.1f) - new Vector2(statusBox.box.Width, 0);
                    statusBox.DrawLobbyBoxOnline(graphics, spriteBatch, statusBoxPos2, fontRegular, fontSmall, networkPlayer2Name, networkPlayer2Picture, networkPlayer2Region);
                }

                if (networkPlayer3Assigned)
                {
                    Vector2 statusBoxPos3 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(0, statusBox.box.Height);
                    statusBox.DrawLobbyBoxOnline(graphics, spriteBatch, statusBoxPos3, fontRegular, fontSmall, networkPlayer3Name, networkPlayer3Picture, networkPlayer3Region);
                }

                if (networkPlayer4Assigned)
                {
                    Vector2 statusBoxPos4 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(statusBox.box.Width, statusBox.box.Height);
                    statusBox.DrawLobbyBoxOnline(graphics, spriteBatch, statusBoxPos4, fontRegular, fontSmall, networkPlayer4Name, networkPlayer4Picture, networkPlayer4Region);
                }

                Vector2 messageBoxPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.5f);
                // Only the local host sees a Start prompt; every other machine shows a waiting
                // message.
                if (networking.networkHostLocal)
                {
                    // The Start prompt waits until totalTime is more than 10 past
                    // level.finishTime. For example, with finishTime 100 it appears once totalTime
                    // passes 110, and "Loading" shows before that.
                    if (totalTime > level.finishTime + 10f)
                    {
                        messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontSmall, " Press  Start  ", "When  Ready", "S");
                    }
                    else
                    {
                        messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontSmall, " Loading", "Please Wait", " ");
                    }
                }
                else
                {
                    messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontSmall, " Waiting  For  Host", "To  Start  Game", " ");
                }


                // Network messages are drawn inside the same sprite batch, just under the top-left
                // box at 27% of the height.
                networking.DrawInGameMessages(graphics, spriteBatch, new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.27f), fontRegular, fontSmall);

            }

            // DrawScreenFadeIn is called before End, so whatever it draws through spriteBatch is
            // queued after, and over, the lobby boxes.
            DrawScreenFadeIn(gameTime);

            spriteBatch.End();


        }

        #endregion








        #region Draw Methods Game Active


        /// <summary>
        /// Main gameplay frame: all 3D geometry is drawn first, then the 2D HUD in one sprite batch
        /// over the finished scene.
        /// </summary>
        public void DrawGameActive(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Pink);
            // The menus turn the lens flare off; play turns it back on.
            lensFlare.Enabled = true;
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;

            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Clamp;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Clamp;


            // Water exists only on levels numbered below 5 and rises with elapsed time, so
            // totalTime 1000 gives a height of 0.5. Once a level is completed without failing, the
            // height drops back to 0.
            float waterHeight;
            if (level.levelNumber < 5)
            {
                waterHeight = totalTime / 2000f;
                if (level.completed && !level.failed)
                {
                    waterHeight = 0f;
                }
                water.Draw(GraphicsDevice, viewMatrix, projectionMatrix, camera.Position, camera.Target, sky, waterHeight);
            }

            // Terrain is drawn with the identity world matrix, so its vertices are used as already
            // placed in world space.
            DrawTerrain(terrain, Matrix.Identity);
            sky.Draw(viewMatrix, projectionMatrix);

            fence.Draw(viewMatrix, projectionMatrix, heightMapInfo);

            // In local modes an avatar is drawn only while its slot is playing and has lives left.
            // An eliminated player vanishes from the scene while their HUD box stays.
            if (gameMode == GameMode.Solo || gameMode == GameMode.LocalMulti)
            {
                if (player.playing1 && player.lives1 > 0)
                {
                    avatar1.Draw(viewMatrix, projectionMatrix);
                }
                if (player.playing2 && player.lives2 > 0)
                {
                    avatar2.Draw(viewMatrix, projectionMatrix);
                }
                if (player.playing3 && player.lives3 > 0)
                {
                    avatar3.Draw(viewMatrix, projectionMatrix);
                }
                if (player.playing4 && player.lives4 > 0)
                {
                    avatar4.Draw(viewMatrix, projectionMatrix);
                }
            }

            if (gameMode == GameMode.SystemLink || gameMode == GameMode.Live)
            {
                // Online, avatar1 stands for the local player and avatars 2–4 for network slots
                // 2–4; a slot that is unassigned or at zero lives is not drawn.
                if (player.lives > 0)
                {
                    avatar1.Draw(viewMatrix, projectionMatrix);
                }
                if (networkPlayer2Assigned && networkPlayer2Lives > 0)
                {
                    avatar2.Draw(viewMatrix, projectionMatrix);
                }
                if (networkPlayer3Assigned && networkPlayer3Lives > 0)
                {
                    avatar3.Draw(viewMatrix, projectionMatrix);
                }
                if (networkPlayer4Assigned && networkPlayer4Lives > 0)
                {
                    avatar4.Draw(viewMatrix, projectionMatrix);
                }
            }


            // Each enemy set is skipped when it holds no positions.
            if (enemyStatic.Positions.Count >= 1)
            {
                enemyStatic.Draw(viewMatrix, projectionMatrix);
            }
            if (enemyMoving.Positions.Count >= 1)
            {
                enemyMoving.Draw(viewMatrix, projectionMatrix);
            }

            // The level draws its own 3D content last, after players and enemies.
            level.Draw(viewMatrix, projectionMatrix);

            // The 2D pass starts only after all 3D drawing, so the HUD lies over the finished
            // scene.
            spriteBatch.Begin();

            if (gameMode == GameMode.Solo || gameMode == GameMode.LocalMulti)
            {
                // HUD boxes check only the playing flag, not lives, so a player who is out of
                // lives still shows their score.
                if (player.playing1)
                {
                    Vector2 statusBoxPos1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.1f);
                    // Local scores pass through an int cast, so any fractional part is dropped
                    // rather than rounded. totalTime, trialMode and practiceMode are forwarded for
                    // the box to use.
                    statusBox.DrawGameBoxLocal(graphics, spriteBatch, statusBoxPos1, fontRegular, fontSmall, player.name1, player.gamerPicture1, (int)player.score1, player.lives1, 1, totalTime, trialMode, practiceMode);
                }
                if (player.playing2)
                {
                    Vector2 statusBoxPos2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.1f) - new Vector2(statusBox.box.Width, 0);
                    statusBox.DrawGameBoxLocal(graphics, spriteBatch, statusBoxPos2, fontRegular, fontSmall, player.name2, player.gamerPicture2, (int)player.score2, player.lives2, 2, totalTime, trialMode, practiceMode);
                }
                if (player.playing3)
                {
                    Vector2 statusBoxPos3 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(0, statusBox.box.Height);
                    statusBox.DrawGameBoxLocal(graphics, spriteBatch, statusBoxPos3, fontRegular, fontSmall, player.name3, player.gamerPicture3, (int)player.score3, player.lives3, 3, totalTime, trialMode, practiceMode);
                }
                if (player.playing4)
                {
                    Vector2 statusBoxPos4 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(statusBox.box.Width, statusBox.box.Height);
                    statusBox.DrawGameBoxLocal(graphics, spriteBatch, statusBoxPos4, fontRegular, fontSmall, player.name4, player.gamerPicture4, (int)player.score4, player.lives4, 4, totalTime, trialMode, practiceMode);
                }
            }



            if (gameMode == GameMode.SystemLink || gameMode == GameMode.Live)
            {

                Vector2 statusBoxPos1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.1f);
                // The online box also gets the talking flag and gamer region, and network scores
                // are passed without a cast.
                statusBox.DrawGameBoxOnline(graphics, spriteBatch, statusBoxPos1, fontRegular, fontSmall, player.name, player.gamerPicture, (int)player.score, player.lives, totalTime, networkPlayer1Talking, player.gamerRegion);

                if (networkPlayer2Assigned)
                {
                    Vector2 statusBoxPos2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.1f) - new Vector2(statusBox.box.Width, 0);
                    statusBox.DrawGameBoxOnline(graphics, spriteBatch, statusBoxPos2, fontRegular, fontSmall, networkPlayer2Name, networkPlayer2Picture, networkPlayer2Score, networkPlayer2Lives, totalTime, networkPlayer2Talking, networkPlayer2Region);
                }


                if (networkPlayer3Assigned)
                {
                    Vector2 statusBoxPos3 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(0, statusBox.box.Height);
                    statusBox.DrawGameBoxOnline(graphics, spriteBatch, statusBoxPos3, fontRegular, fontSmall, networkPlayer3Name, networkPlayer3Picture, networkPlayer3Score, networkPlayer3Lives, totalTime, networkPlayer3Talking, networkPlayer3Region);
                }

                if (networkPlayer4Assigned)
                {
                    Vector2 statusBoxPos4 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f, graphics.GraphicsDevice.Viewport.Height * 0.9f) - new Vector2(statusBox.box.Width, statusBox.box.Height);
                    statusBox.DrawGameBoxOnline(graphics, spriteBatch, statusBoxPos4, fontRegular, fontSmall, networkPlayer4Name, networkPlayer4Picture, networkPlayer4Score, networkPlayer4Lives, totalTime, networkPlayer4Talking, networkPlayer4Region);
                }


                networking.DrawInGameMessages(graphics, spriteBatch, new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.27f), fontRegular, fontSmall);
            }


            // Level overlays are queued after every status box and network message, so in call
            // order they draw over the HUD.
            level.DrawOverlays(graphics, spriteBatch, totalTime, fontVeryLarge, fontRegular, fontSmall);



            // The fade is queued last, so it covers both the HUD and the level overlays.
            DrawScreenFadeIn(gameTime);



            spriteBatch.End();




        }


        #endregion

















        #region Overlay Draw Methods



        /// <summary>
        /// Cancel-level prompt, drawn as a full screen over the menu background. It has Yes and No
        /// rows, plus a third row in trial mode.
        /// </summary>
        public void DrawLevelCancel(GameTime gameTime)/////////////////////////cancel/exit level
        {
            GraphicsDevice.Clear(Color.Black);
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Clamp;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Clamp;

            menuBackgroundCtrl.Draw();
            lensFlare.Enabled = false;

            spriteBatch.Begin();

            string title = "Cancel Level?";
            // The title is centred by subtracting half its measured size from the point at 50%
            // width and 28% height. It is drawn in dark red, then again 2 pixels down and right in
            // orange, which leaves a dark red shadow edge.
            Vector2 titleSize = fontVeryLarge.MeasureString(title);
            Vector2 titlePos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.28f) - titleSize / 2;
            spriteBatch.DrawString(fontVeryLarge, title, titlePos, Color.DarkRed);
            titlePos.X += 2;
            titlePos.Y += 2;
            spriteBatch.DrawString(fontVeryLarge, title, titlePos, Color.Orange);

            Vector2 messageBoxPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.45f);

            messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontRegular, "Yes", "Return To Menu", " ");

            // Rows are 92 pixels apart, and the cursor math below uses the same spacing, so
            // changing one means changing the other.
            messageBoxPosition += new Vector2(0, 92);

            messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontRegular, "No", "Keep On Playing", " ");

            // The third row exists only in trial mode, so menuSelection 3 has a row to point at
            // only then.
            if (trialMode)
            {
                messageBoxPosition += new Vector2(0, 92);
                messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontSmall, "Unlock Full Game", " (Multiplayer / XBox Live)", " ");

            }

            // The cursor row is (menuSelection - 1) * 92 pixels below 44.5% of the height.
            // Selection 1 sits on Yes and selection 2 sits 92 pixels lower on No, while
            // Math.Sin(totalTime) * 5 bobs the cursor by up to 5 pixels.
            Vector2 choicePos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.445f) + new Vector2(0, (menuSelection - 1) * 92 + (float)Math.Sin(totalTime) * 5);
            // Cursors are drawn at scale 0.5, so subtracting a quarter of the texture size centres
            // the half-size sprite on the point. Each sprite is then pushed 195 pixels to the left
            // or right of the rows.
            Vector2 offL = choicePos - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195, 0);
            spriteBatch.Draw(cursorLeft, offL, null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

            Vector2 offR = choicePos - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195, 0);
            spriteBatch.Draw(cursorRight, offR, null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);


            DrawScreenFadeIn(gameTime);
            spriteBatch.End();
        }


        /// <summary>
        /// Overlay for leaving a networked game. It does not clear or reset render state and has no
        /// fade-in, so it draws over whatever screen was already rendered this frame.
        /// </summary>
        public void DrawLeaveNetworkGame(GameTime gameTime)//////////////////////////quit while network game // this is drawn over quit menu                                                
        {
            spriteBatch.Begin();

            //black overlay to dim the menu background
            spriteBatch.Draw(black, new Vector2(0, 0), null, new Color(255, 255, 255, 220), 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            string title = "End Game?";
            Vector2 titleSize = fontVeryLarge.MeasureString(title);
            Vector2 titlePos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.28f) - titleSize / 2;
            spriteBatch.DrawString(fontVeryLarge, title, titlePos, Color.DarkRed);
            titlePos.X += 2;
            titlePos.Y += 2;
            spriteBatch.DrawString(fontVeryLarge, title, titlePos, Color.Orange);

            Vector2 messageBoxPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.45f);

            // The rows and cursor reuse the 92-pixel spacing and the 44.5% cursor anchor from
            // DrawLevelCancel, with only two rows here.
            messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontRegular, "Yes", "Disconnect From Game", " ");

            messageBoxPosition += new Vector2(0, 92);

            messageBox.DrawBox(graphics, spriteBatch, messageBoxPosition, fontRegular, "No", "Keep On Playing", " ");



            Vector2 choicePos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.445f) + new Vector2(0, (menuSelection - 1) * 92 + (float)Math.Sin(totalTime) * 5);
            Vector2 offL = choicePos - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195, 0);
            spriteBatch.Draw(cursorLeft, offL, null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

            Vector2 offR = choicePos - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195, 0);
            spriteBatch.Draw(cursorRight, offR, null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);


            spriteBatch.End();
        }


        #endregion












        #region Other Draw Methods


        /// <summary>
        /// High-score screen: menuSelection 1–4 chooses the Solo, Multiplayer, XBox Live or System
        /// Link table, and the same value sets the heading.
        /// </summary>
        public void DrawHighScores(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Clamp;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Clamp;

            menuBackgroundCtrl.Draw();
            lensFlare.Enabled = false;


            spriteBatch.Begin();

            string scoreTitle = " ";


            // Any other menuSelection leaves the heading as a single space and fills no row from
            // any table, so the rows show only their rank labels.
            if (menuSelection == 1)
            {
                scoreTitle = "Solo";
            }
            if (menuSelection == 2)
            {
                scoreTitle = "Multiplayer";
            }
            if (menuSelection == 3)
            {
                scoreTitle = "XBox Live";
            }
            if (menuSelection == 4)
            {
                scoreTitle = "System Link";
            }

            Vector2 scoreTitleSize = fontVeryLarge.MeasureString(scoreTitle);
            Vector2 scoreTitlePos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - scoreTitleSize / 2;
            spriteBatch.DrawString(fontVeryLarge, scoreTitle, scoreTitlePos, Color.DarkRed);
            scoreTitlePos.X += 2;
            scoreTitlePos.Y += 2;
            spriteBatch.DrawString(fontVeryLarge, scoreTitle, scoreTitlePos, Color.Orange);


            Vector2 highscorePosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.1f, graphics.GraphicsDevice.Viewport.Height * 0.31f);

            // An alpha of 200 out of 255 draws the panel about 78% opaque over the menu
            // background.
            spriteBatch.Draw(highScoreBox, highscorePosition, null, new Color(255, 255, 255, 200), 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            // Side buttons flank the heading at 15% and 85% of the width. They are centred
            // horizontally on those points and raised by 40% of their height so they line up with
            // the title row.
            Vector2 leftScorePosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.15f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - new Vector2(sideButtonLeft.Width / 2, sideButtonLeft.Height * 0.4f);
            spriteBatch.Draw(sideButtonLeft, leftScorePosition, null, new Color(255, 255, 255, 200), 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            Vector2 rightScorePosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.85f, graphics.GraphicsDevice.Viewport.Height * 0.18f) - new Vector2(sideButtonRight.Width / 2, sideButtonRight.Height * 0.4f);
            spriteBatch.Draw(sideButtonRight, rightScorePosition, null, new Color(255, 255, 255, 200), 0, Vector2.Zero, 1, SpriteEffects.None, 0);




            string stuff = " ";
            string names = " ";
            string scores = " ";

            // Each entry has three columns: the rank at 13% of the width, the name 50 pixels to
            // its right, and the score 165 pixels further on.
            Vector2 tempPos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.13f, graphics.GraphicsDevice.Viewport.Height * 0.33f);
            Vector2 tempPos2 = new Vector2(tempPos.X + 50, tempPos.Y);
            Vector2 tempPos3 = new Vector2(tempPos2.X + 165, tempPos2.Y);

            // The row count comes from soloHighScores.highScoreSize for all four tables, so each
            // table's name and score arrays must hold at least that many entries or the indexing
            // throws.
            for (int i = 0; i < soloHighScores.highScoreSize; i++)
            {
                // Ranks are 1-based with an ordinal suffix: index 0 gives "1st", index 2 gives
                // "3rd" and index 9 gives "10th".
                stuff = (i + 1).ToString();

                if (i == 0)
                {
                    stuff += "st";
                }
                if (i == 1)
                {
                    stuff += "nd";
                }
                if (i == 2)
                {
                    stuff += "rd";
                }
                if (i > 2)
                {
                    stuff += "th";
                }

                // names is reset every row so that an empty slot does not repeat the previous
                // name, and a null name stays blank.
                names = " ";

                if (menuSelection == 1)
                {
                    if (soloHighScores.playersNames[i] != null)
                    {
                        names = soloHighScores.playersNames[i].ToString();
                    }

                    int tempScore = soloHighScores.playersScores[i];
                    scores = tempScore.ToString();

                }
                if (menuSelection == 2)
                {
                    if (multiHighScores.playersNames[i] != null)
                    {
                        names = multiHighScores.playersNames[i].ToString();
                    }


                    int tempScore = multiHighScores.playersScores[i];
                    scores = tempScore.ToString();
                }
                if (menuSelection == 3)
                {


                    if (liveHighScores.playersNames[i] != null)
                    {
                        names = liveHighScores.playersNames[i].ToString();
                    }


                    int tempScore = liveHighScores.playersScores[i];
                    scores = tempScore.ToString();

                }
                if (menuSelection == 4)
                {

                    if (linkHighScores.playersNames[i] != null)
                    {
                        names = linkHighScores.playersNames[i].ToString();
                    }

                    scores = linkHighScores.playersScores[i].ToString();

                }
                spriteBatch.DrawString(fontSmall, stuff, tempPos, Color.DarkRed);
                tempPos.X += 1;
                tempPos.Y += 1;
                spriteBatch.DrawString(fontSmall, stuff, tempPos, Color.Orange);
                if (names != null)
                {
                    spriteBatch.DrawString(fontSmall, names, tempPos2, Color.DarkRed);
                    tempPos2.X += 1;
                    tempPos2.Y += 1;
                    spriteBatch.DrawString(fontSmall, names, tempPos2, Color.Orange);
                }
                // A score of zero marks an unused slot, so its score text is left out while the
                // rank still shows.
                if (scores != "0")
                {
                    spriteBatch.DrawString(fontSmall, scores, tempPos3, Color.DarkRed);
                    tempPos3.X += 1;
                    tempPos3.Y += 1;
                    spriteBatch.DrawString(fontSmall, scores, tempPos3, Color.Orange);
                }

                // Each row moves 35 pixels down. After the tenth entry (index 9), the columns
                // restart at 55% of the width and 33% of the height, so entries 11 onward fill a
                // second column.
                tempPos.Y += 35;
                tempPos2.Y += 35;
                tempPos3.Y += 35;
                if (i == 9)
                {
                    tempPos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.55f, graphics.GraphicsDevice.Viewport.Height * 0.33f);
                    tempPos2 = new Vector2(tempPos.X + 50, tempPos.Y);
                    tempPos3 = new Vector2(tempPos2.X + 165, tempPos2.Y);
                }

            }



            // The fade is queued after the table, so it draws over it.
            DrawScreenFadeIn(gameTime);



            spriteBatch.End();
        }

        #endregion
    }
}

/*
 * Runs the input handling for several menu screens (level cancel, the leave-network-game overlay,
 * high scores, purchase and quit) and draws whichever screen the shared gameState names. Each
 * update method reads presses from the player's gamepad and the keyboard, moves the shared
 * menuSelection value with wraparound, and on a confirm press plays a cue, sets gameState and
 * restarts the fade through fadeIn and fadeInDelay. Draw then picks the screen from gameState, so
 * the state an update sets is the one the following Draw uses. Network session teardown,
 * message-box notices and per-object resets are grouped here too and work on the same shared
 * fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using EasyStorage;

namespace Dodge
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// After a level is cancelled, offers the main menu (1), resuming play (2) and, in trial
        /// mode only, the buy-game option (3). The menu background animates on every call, but
        /// input is read only while fadeIn is below 150.
        /// </summary>
        protected void UpdateLevelCancel(GameTime gameTime)
        {
            menuBackgroundCtrl.SetMoveLeftRight();
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving();

            if (fadeIn < 150)
            {
                // A press counts only on the frame it starts. The D-pad or Down key must be down
                // now and up last frame, and the stick must cross from above -0.5 to below it, so
                // holding a direction moves the cursor once.
                if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||

                    keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    soundBank.PlayCue("move");
                    menuSelection += 1.0f;
                    // Option 3 is hidden outside trial mode, so landing on it moves one further.
                    // Going down from 2 this gives 4, which the wrap below turns into 1.
                    if (menuSelection == 3 && trialMode == false) { menuSelection += 1.0f; }
                }
                if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||

                     keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    soundBank.PlayCue("move");
                    menuSelection -= 1.0f;
                    // Moving up onto the hidden option 3 steps past it to 2.
                    if (menuSelection == 3 && trialMode == false) { menuSelection -= 1.0f; }
                }
                // Wrap the cursor within 1 to 3. menuSelection is a float, but it only ever
                // changes by whole steps or whole assignments, so the exact comparisons hold.
                if (menuSelection <= 0) { menuSelection = 3.0f; }
                if (menuSelection >= 4) { menuSelection = 1.0f; }
                // Covers the wrap from 0 to 3. Outside trial mode, pressing up on 1 gives 0, then
                // 3, then 2 here.
                if (menuSelection == 3 && trialMode == false) { menuSelection -= 1.0f; }


                // Each option has its own check on menuSelection. Within one call, a confirm
                // either resets menuSelection to 1 or leaves it unchanged, so no later option
                // block fires as well.
                if (menuSelection == 1)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        soundBank.PlayCue("select");
                        menuSelection = 1;
                        gameState = GameState.MainMenu;
                        networkGameLeaveScreen = false;
                        // Leaving for the main menu ends any network game. The session is
                        // disposed, cleared so later null checks skip it, and totalTime is stored
                        // in endTime.
                        if (networking.networkSession != null)
                        {
                            networking.networkSession.Dispose();
                            networking.networkSession = null;
                            networking.endTime = this.totalTime;
                        }

                        // Every transition sets fadeIn to 250 with a fadeInDelay of 0.5. The
                        // screens here gate input on fadeIn < 150, so a screen entered this way
                        // ignores input while fadeIn stays at or above that.
                        fadeIn = 250;
                        fadeInDelay = 0.50f;
                    }
                }
                if (menuSelection == 2)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        soundBank.PlayCue("select");
                        // Resume only switches gameState back to GameActive and closes the overlay
                        // flag. menuSelection stays at 2 and the session is untouched.
                        gameState = GameState.GameActive;
                        networkGameLeaveScreen = false;
                        fadeIn = 250;
                        fadeInDelay = 0.50f;
                    }
                }

                if (menuSelection == 3)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        soundBank.PlayCue("select");
                        // Sets showBuyGame and resumes play with the cursor reset to 1.
                        showBuyGame = true;
                        menuSelection = 1;
                        gameState = GameState.GameActive;
                        fadeIn = 250;
                        fadeInDelay = 0.50f;
                    }
                }
            }
        }


        /// <summary>
        /// Handles the two-option overlay shown while networkGameLeaveScreen is true. Unlike the
        /// other screens here, it has no fadeIn gate and does not animate the menu background.
        /// </summary>
        protected void UpdateLeaveNetworkGame(GameTime gameTime)
        {
            if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||

                keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
            {
                soundBank.PlayCue("move");
                menuSelection += 1.0f;
            }
            if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||

                 keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
            {
                soundBank.PlayCue("move");
                menuSelection -= 1.0f;
            }
            // Wrap within 1 and 2. Up from 1 gives 0, which becomes 2; down from 2 gives 3, which
            // becomes 1.
            if (menuSelection <= 0) { menuSelection = 2.0f; }
            if (menuSelection >= 3) { menuSelection = 1.0f; }


            if (menuSelection == 1)
            {
                if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                    keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                {
                    soundBank.PlayCue("select");
                    menuSelection = 1;
                    // Option 1 leaves for the main menu and ends the session, with the same
                    // teardown as option 1 of the level-cancel menu.
                    gameState = GameState.MainMenu;
                    networkGameLeaveScreen = false;
                    if (networking.networkSession != null)
                    {
                        networking.networkSession.Dispose();
                        networking.networkSession = null;
                        networking.endTime = this.totalTime;
                    }

                    fadeIn = 250;
                    fadeInDelay = 0.50f;
                }
            }
            if (menuSelection == 2)
            {
                if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                    keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                {
                    soundBank.PlayCue("select");
                    // Option 2 only clears the flag, which closes the overlay. gameState and
                    // menuSelection are left as they were.
                    networkGameLeaveScreen = false;
                }
            }
        }


        /// <summary>
        /// Lets the player step left and right through a cursor value of 1 to 4, then leave for the
        /// main menu. The confirm inputs (A, Start, Enter) and the back inputs (B, Back, Escape) do
        /// exactly the same thing.
        /// </summary>
        protected void UpdateHighScores(GameTime gameTime)
        {
            menuBackgroundCtrl.SetMoveLeftRight();
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving();

            if (fadeIn < 150)
            {
                // Right, or the stick crossing above 0.5 on X, moves forward. Left, or a crossing
                // below -0.5, moves back. Each counts once per press.
                if (player.gamePadState.DPad.Right == ButtonState.Pressed && player.lastGamePadState.DPad.Right == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.X > 0.5f && player.lastGamePadState.ThumbSticks.Left.X < 0.5f ||

                    keyboardState.IsKeyDown(Keys.Right) && lastKeyboardState.IsKeyUp(Keys.Right))
                {
                    soundBank.PlayCue("move");
                    menuSelection += 1.0f;
                }
                if (player.gamePadState.DPad.Left == ButtonState.Pressed && player.lastGamePadState.DPad.Left == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.X < -0.5f && player.lastGamePadState.ThumbSticks.Left.X > -0.5f ||

                     keyboardState.IsKeyDown(Keys.Left) && lastKeyboardState.IsKeyUp(Keys.Left))
                {
                    soundBank.PlayCue("move");
                    menuSelection -= 1.0f;
                }
                // Wrap within 1 to 4, so left from 1 shows 4 and right from 4 shows 1.
                if (menuSelection <= 0) { menuSelection = 4.0f; }
                if (menuSelection >= 5) { menuSelection = 1.0f; }


                // This check does not depend on menuSelection, so the screen can be left from any
                // value. menuSelection is reset to 1 for the main menu.
                if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                         player.gamePadState.Buttons.Start == ButtonState.Pressed && player.lastGamePadState.Buttons.Start == ButtonState.Released ||
                     keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                {
                    soundBank.PlayCue("select");
                    menuSelection = 1;
                    gameState = GameState.MainMenu;
                    fadeIn = 250;
                    fadeInDelay = 0.50f;
                }
                if (player.gamePadState.Buttons.B == ButtonState.Pressed && player.lastGamePadState.Buttons.B == ButtonState.Released ||
                         player.gamePadState.Buttons.Back == ButtonState.Pressed && player.lastGamePadState.Buttons.Back == ButtonState.Released ||
                     keyboardState.IsKeyDown(Keys.Escape) && lastKeyboardState.IsKeyUp(Keys.Escape))
                {
                    soundBank.PlayCue("select");
                    menuSelection = 1;
                    gameState = GameState.MainMenu;
                    fadeIn = 250;
                    fadeInDelay = 0.50f;
                }
            }
        }


        /// <summary>
        /// Two-option menu where both choices advance to the next level and load it. Option 1 also
        /// sets showBuyGame and is offered only in trial mode.
        /// </summary>
        protected void UpdatePurchase(GameTime gameTime)
        {
            menuBackgroundCtrl.SetMoveLeftRight();
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving();


            if (fadeIn < 150)
            {
                if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||

                    keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    soundBank.PlayCue("move");
                    menuSelection += 1.0f;
                    // Outside trial mode option 1 is skipped. Going down can reach 1 only by
                    // wrapping, which is handled below.
                    if (menuSelection == 1 && trialMode == false) { menuSelection += 1.0f; }
                }
                if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||

                     keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    soundBank.PlayCue("move");
                    menuSelection -= 1.0f;
                    if (menuSelection == 1 && trialMode == false) { menuSelection -= 1.0f; }
                }
                // Wrap within 1 and 2. Outside trial mode, down from 2 gives 3, wraps to 1, and
                // the check below moves it to 2. Up from 2 gives 1, skips to 0 and wraps to 2.
                // Either way the cursor stays on 2.
                if (menuSelection <= 0) { menuSelection = 2.0f; }
                if (menuSelection >= 3) { menuSelection = 1.0f; }
                if (menuSelection == 1 && trialMode == false) { menuSelection += 1.0f; }


                if (menuSelection == 1)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        soundBank.PlayCue("select");
                        showBuyGame = true;
                        menuSelection = 1;
                        #region Select Level
                        // Advance the level number, wrapping past lastLevelNumber back to 1. With
                        // lastLevelNumber 5, level 5 becomes 6 and then 1.
                        level.levelNumber += 1;
                        if (level.levelNumber > level.lastLevelNumber)
                        {
                            level.levelNumber = 1;
                        }
                        #endregion
                        // Both options end in LoadLevel; they differ only in setting showBuyGame.
                        gameState = GameState.LoadLevel;
                        fadeIn = 250;
                        fadeInDelay = 0.50f;
                    }
                }
                if (menuSelection == 2)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        soundBank.PlayCue("select");
                        menuSelection = 1;
                        #region Select Level
                        level.levelNumber += 1;
                        if (level.levelNumber > level.lastLevelNumber)
                        {
                            level.levelNumber = 1;
                        }
                        #endregion
                        gameState = GameState.LoadLevel;
                        fadeIn = 250;
                        fadeInDelay = 0.50f;
                    }
                }
            }
        }


        /// <summary>
        /// Quit confirmation. Option 1 exits, option 2 returns to the main menu, and option 3
        /// (trial mode only) sets showBuyGame and also returns to the main menu. Cursor movement
        /// and the skipping of option 3 work as in the level-cancel menu.
        /// </summary>
        protected void UpdateQuitGame(GameTime gameTime)
        {
            menuBackgroundCtrl.SetMoveLeftRight();
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving();

            if (fadeIn < 150)
            {
                if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||

                    keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    soundBank.PlayCue("move");
                    menuSelection += 1.0f;
                    if (menuSelection == 3 && trialMode == false) { menuSelection += 1.0f; }
                }
                if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||

                     keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    soundBank.PlayCue("move");
                    menuSelection -= 1.0f;
                    if (menuSelection == 3 && trialMode == false) { menuSelection -= 1.0f; }
                }
                if (menuSelection <= 0) { menuSelection = 3.0f; }
                if (menuSelection >= 4) { menuSelection = 1.0f; }
                if (menuSelection == 3 && trialMode == false) { menuSelection -= 1.0f; }


                if (menuSelection == 1)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Exit is called straight away, without the select cue or any state
                        // change.
                        this.Exit();
                    }
                }
                if (menuSelection == 2)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        soundBank.PlayCue("select");
                        menuSelection = 1;
                        gameState = GameState.MainMenu;
                        fadeIn = 250;
                        fadeInDelay = 0.50f;
                    }
                }

                if (menuSelection == 3)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||

                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        soundBank.PlayCue("select");
                        showBuyGame = true;
                        menuSelection = 1;
                        gameState = GameState.MainMenu;
                        fadeIn = 250;
                        fadeInDelay = 0.50f;
                    }
                }
            }
        }


        /// <summary>
        /// Passes the reset call on to the player, then the four avatars, then the four input
        /// objects.
        /// </summary>
        protected void UpdateReset()
        {
            player.UpdateReset();

            avatar1.UpdateReset();
            avatar2.UpdateReset();
            avatar3.UpdateReset();
            avatar4.UpdateReset();

            input1.UpdateReset();
            input2.UpdateReset();
            input3.UpdateReset();
            input4.UpdateReset();
        }


        /// <summary>
        /// Queues a notice through MessageBoxLib and sets showBuyGame. gameState and menuSelection
        /// are not changed.
        /// </summary>
        protected void UpdateFullGameOnly()
        {
            MessageBoxLib.MessageBox.AddMessage("Full Game Required",
                "This feature is only available in the full game. " +
                "An invitation to unlock the full game will be shown on the next screen.", MessageBoxIcon.None);
            showBuyGame = true;
        }

        /// <summary>
        /// Runs when the account cannot play online. It ends any session, queues a notice and
        /// returns to the main menu with the usual fade.
        /// </summary>
        protected void UpdateNoOnlinePlay()
        {
            // The null check lets this run whether or not a session exists.
            if (networking.networkSession != null)
            {
                networking.networkSession.Dispose();
                networking.networkSession = null;
            }

            MessageBoxLib.MessageBox.AddMessage("Unable To Play Online",
                "The current account cannot be used to play online games. " +
                "Please try signing in with another profile.", MessageBoxIcon.None);

            menuSelection = 1;
            gameState = GameState.MainMenu;
            fadeIn = 250;
            fadeInDelay = 0.50f;
        }


        /// <summary>
        /// Same steps as the online case, with a system-link message instead.
        /// </summary>
        protected void UpdateNoSystemLinkPlay()
        {
            if (networking.networkSession != null)
            {
                networking.networkSession.Dispose();
                networking.networkSession = null;
            }

            MessageBoxLib.MessageBox.AddMessage("Unable To Use System Link",
                "The current account cannot be used for a system link game. " +
                "Please try signing in with another profile.", MessageBoxIcon.None);

            menuSelection = 1;
            gameState = GameState.MainMenu;
            fadeIn = 250;
            fadeInDelay = 0.50f;
        }

        /// <summary>
        /// While not paused, each gameState has its own check and matches at most one screen. The
        /// leave-network overlay depends on its own flag rather than gameState and is tested last,
        /// so it is drawn on top of the current screen. While paused, only the pause screen is
        /// drawn. base.Draw runs in both cases.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            if (!gamePaused)
            {
                if (gameState == GameState.Quit)
                {
                    DrawQuitGame(gameTime);
                }
                if (gameState == GameState.Purchase)
                {
                    DrawPurchase(gameTime);
                }
                if (gameState == GameState.Highscores)
                {
                    DrawHighScores(gameTime);
                }
                if (gameState == GameState.LevelCancel)
                {
                    DrawLevelCancel(gameTime);
                }
                if (gameState == GameState.GameActive)
                {
                    DrawGameActive(gameTime);
                }
                if (gameState == GameState.PlayersScreen)
                {
                    DrawPlayersScreen(gameTime);
                }
                if (gameState == GameState.Lobby)
                {
                    DrawLobby(gameTime);
                }
                if (gameState == GameState.LevelSelect)
                {
                    DrawLevelSelect(gameTime);
                }
                if (gameState == GameState.PracticeSelect)
                {
                    DrawPracticeSelect(gameTime);
                }
                if (gameState == GameState.ModeSelect)
                {
                    DrawModeSelect(gameTime);
                }
                if (gameState == GameState.MainMenu)
                {
                    DrawMainMenu(gameTime);
                }
                if (gameState == GameState.StartScreen)
                {
                    DrawStartScreen(gameTime);
                }
                if (networkGameLeaveScreen == true)
                {
                    DrawLeaveNetworkGame(gameTime);
                }
            }
            else
            {
                DrawGamePaused(gameTime);
            }

            base.Draw(gameTime);
        }


        /// <summary>
        /// Draws the title screen. For the first two seconds of totalTime it shows only a black
        /// clear; after that it draws the background, title picture, credit line and start prompt.
        /// </summary>
        public void DrawStartScreen(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);
            // Depth testing is on, blending is off and texture addressing wraps, set for
            // menuBackgroundCtrl to draw with. SpriteBatch.Begin then applies its own states for
            // the 2D part.
            graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            graphics.GraphicsDevice.RenderState.AlphaTestEnable = false;
            graphics.GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            graphics.GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            if (totalTime > 2.0f)
            {
                menuBackgroundCtrl.Draw();
                // Lens flare is switched off while the title screen is shown.
                lensFlare.Enabled = false;

                spriteBatch.Begin();

                // Centres the picture horizontally at 23% of the height. On a 1280x720 viewport, a
                // picture 400 pixels wide starts at (440, 165.6).
                Vector2 titlePosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.50f, graphics.GraphicsDevice.Viewport.Height * 0.23f) - new Vector2((titlePicture.Width / 2), 0);
                Color titleColor = new Color(255, 255, 255, 255);
                // When titleFlash is set, alpha drops from 255 to 180, so the title dims.
                if (titleFlash == true) { titleColor = new Color(255, 255, 255, 180); }
                spriteBatch.Draw(titlePicture, titlePosition, null, titleColor, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0);

                string title3 = "Lorderel  2010";
                Vector2 titleSize2 = fontRegular.MeasureString(title3);
                // Centres the text on the point at 50% width and 65% height by subtracting half
                // its measured size.
                Vector2 titlePosition3 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.50f, graphics.GraphicsDevice.Viewport.Height * 0.65f) - titleSize2 / 2;
                spriteBatch.DrawString(fontRegular, title3, titlePosition3, Color.DarkRed);
                // The second copy is offset one pixel right and down, so the dark red copy beneath
                // shows as an edge. Its colour switches between orange and red with titleFlash.
                titlePosition3 = new Vector2(titlePosition3.X + 1, titlePosition3.Y + 1);
                if (titleFlash == true)
                {
                    spriteBatch.DrawString(fontRegular, title3, titlePosition3, Color.Orange);
                }
                else
                {
                    spriteBatch.DrawString(fontRegular, title3, titlePosition3, Color.Red);
                }

                // The start prompt box is anchored at 50% width and 80% height.
                Vector2 msgBoxPos = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.8f);
                messageBox.DrawBox(graphics, spriteBatch, msgBoxPos, fontSmall, " Press  Start  To", "Begin The Game", "S");

                // Drawn last inside the batch, so the fade covers everything drawn before it.
                DrawScreenFadeIn(gameTime);
                spriteBatch.End();
            }
        }


    }
}

/*
 * Part of the game class that keeps high scores in EasyStorage, draws the purchase, quit and
 * paused screens, renders terrain and models with BasicEffect, and joins a network session when a
 * game invite is accepted. Saving copies the four high-score tables into savedData, which
 * SaveOptions serializes to XML. Loading goes the other way, through LoadOptions and loadedData.
 * The purchase and quit screens call DrawScreenFadeIn last inside their sprite batch, so its black
 * overlay covers everything they drew. The GameMode and GameState enums hold the values stored in
 * gameMode and gameState.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using EasyStorage;


namespace Dodge
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //***EasyStorage setup for saving game***
        public void SaveTest()
        {
            // Any exception from the storage calls is swallowed, so a failed write only leaves
            // saveDeviceInitialize unchanged.
            try
            {
              // Save runs SaveOptions against a fresh test.xml and writes savedData as it
              // currently stands. Only a true result marks the device as initialized.
              if (saveDevice != null)
              {
                 // This name must match the one in SaveGame and LoadGame, so that every file lands
                 // in one container.
                 string containerName = "Impossibly Dodgeable - Save Data";

                 // The name of the file to save data to.
                 string fileName = "test.xml";

                 // Check to see whether the save exists.
                 if (saveDevice.FileExists(containerName, fileName))
                         // Delete it so that we can create one fresh.
                         saveDevice.Delete(containerName, fileName);

                 // Save the file.
                 if(saveDevice.Save(containerName, fileName, SaveOptions))
                    saveDeviceInitialize = true;                
              }
            }
             catch { }
           
        }

        /// <summary>
        /// Writes all four high-score tables to highScores.xml as one serialized SaveData object.
        /// Unlike SaveTest, it does not delete an existing file first and ignores the result of
        /// Save. Exceptions are swallowed, so a failed save is silent.
        /// </summary>
        public void SaveGame()
        {

            try
            {
            if (saveDevice != null)
            {
                string containerName = "Impossibly Dodgeable - Save Data";

                // The name of the file to save data to.
                string fileName = "highScores.xml";

                // The tables are assigned into savedData just before Save, so SaveOptions
                // serializes the current scores rather than whatever savedData held earlier.
                savedData.soloPlayersNames = soloHighScores.playersNames;
                savedData.soloPlayersScores = soloHighScores.playersScores;

                savedData.multiPlayersNames = multiHighScores.playersNames;
                savedData.multiPlayersScores = multiHighScores.playersScores;

                savedData.livePlayersNames = liveHighScores.playersNames;
                savedData.livePlayersScores = liveHighScores.playersScores;

                savedData.linkPlayersNames = linkHighScores.playersNames;
                savedData.linkPlayersScores = linkHighScores.playersScores;
             
                 
                // Save the file.
                saveDevice.Save(containerName, fileName, SaveOptions);
                    
            }
            }
            catch { }
        }

        /// <summary>
        /// Resets level progress, then restores the four high-score tables from highScores.xml if
        /// it exists. If saveDevice is null or the file is missing, the tables keep their current
        /// values, but levelCompleted is still cleared.
        /// </summary>
        public void LoadGame()
        {

            try
            {

                // Indices 0 through 11 inclusive, so levelCompleted needs at least 12 entries.
                // This runs before the save-device check, so progress is cleared on every call.
                for (int i = 0; i <= 11; i++)
                {
                    level.levelCompleted[i] = false;
                }

                if (saveDevice != null)
                {
                    string containerName = "Impossibly Dodgeable - Save Data";


                    // The name of the file to load data from.
                    string fileName = "highScores.xml";

                    // Check to see whether the save exists.
                    if (saveDevice.FileExists(containerName, fileName))
                    {

                        //Deserialize and load save data
                        if (saveDevice.Load(containerName, fileName, LoadOptions))
                        {
                            // loadedData is set by LoadOptions during Load. The `as` cast there
                            // yields null when the deserialized object is not a SaveData.
                            if (loadedData != null)
                            {
                                // The bound is inclusive: with highScoreSize 9 the loop copies
                                // indices 0 to 9, ten entries per table, so every array needs
                                // highScoreSize + 1 slots. A shorter loaded array throws, the
                                // catch swallows it, and the tables are left partly overwritten.
                                for (int i = 0; i <= soloHighScores.highScoreSize; i++)
                                {
                                    soloHighScores.playersNames[i] = loadedData.soloPlayersNames[i];
                                    soloHighScores.playersScores[i] = loadedData.soloPlayersScores[i];

                                    multiHighScores.playersNames[i] = loadedData.multiPlayersNames[i];
                                    multiHighScores.playersScores[i] = loadedData.multiPlayersScores[i];

                                    liveHighScores.playersNames[i] = loadedData.livePlayersNames[i];
                                    liveHighScores.playersScores[i] = loadedData.livePlayersScores[i];

                                    linkHighScores.playersNames[i] = loadedData.linkPlayersNames[i];
                                    linkHighScores.playersScores[i] = loadedData.linkPlayersScores[i];
                                }
                            }
                            }
           
                }
            }

            }
            catch { }
        
        }

        /// <summary>
        /// Callback passed to saveDevice.Load. It receives the open file stream and stores the
        /// deserialized object in loadedData for LoadGame to copy out.
        /// </summary>
        public void LoadOptions(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
            loadedData = serializer.Deserialize(stream) as SaveData;
        }

        /// <summary>
        /// Callback passed to saveDevice.Save by SaveTest and SaveGame. It writes savedData as XML,
        /// so savedData must be filled before Save is called.
        /// </summary>
        public void SaveOptions(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
            serializer.Serialize(stream, savedData);
        }

        //******************************************

        public enum GameMode
        {
            /// <summary>
            /// Values are explicit, so casting to or from int gives these numbers.
            /// </summary>
            Solo = 0,
            LocalMulti = 1,
            Live = 2,
            SystemLink = 3,
            None = 4

        }

        public enum GameState
        {
            StartScreen = 0,
            MainMenu = 1,
            ModeSelect = 2,
            PracticeSelect = 3,
            LevelSelect = 4,
            Lobby = 5,
            PlayersScreen = 6,
            LoadLevel = 7,
            GameActive = 8,
            LevelCancel = 9,
            Highscores = 10,
            Purchase = 11,
            Quit = 12
        }


        /// <summary>
        /// Draws the unlock screen: a title and feature lines, two demo pictures at one fifth
        /// scale, the Yes/No boxes, a bobbing cursor pair, and finally the fade-in overlay. The Yes
        /// box appears only in trial mode, which shifts where No and the cursor sit.
        /// </summary>
        public void DrawPurchase(GameTime gameTime)
        {
            //clear first!
            GraphicsDevice.Clear(Color.Black);

            //set states
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            // These states are set for the menu background draw. SpriteBatch.Begin later applies
            // its own states for the text and sprites.
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            menuBackgroundCtrl.Draw();

            lensFlare.Enabled = false;

            //begin spritebatch drawing to screen
            spriteBatch.Begin();

            //draw text
            const string message1 = "Unlock Full Game?";
            // MeasureString gives the text size, and subtracting half of it centres the text on
            // the anchor. On a 1280x720 viewport, a 400x60 title lands at (640 - 200, 144 - 30) =
            // (440, 114).
            Vector2 origin1 = fontVeryLarge.MeasureString(message1);
            Vector2 position1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.20f) - origin1 / 2;
            this.spriteBatch.DrawString(fontVeryLarge, message1, position1, Color.DarkRed);
            // The orange copy is drawn 2 pixels right and down over the dark red one, so dark red
            // shows along the upper-left edges as a shadow.
            position1 = new Vector2(position1.X + 2, position1.Y + 2);
            this.spriteBatch.DrawString(fontVeryLarge, message1, position1, Color.Orange);

            const string message2 = "Multiplayer,  XBox  Live  &  System  Link";
            Vector2 origin2 = fontRegular.MeasureString(message2);
            Vector2 position2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.33f) - origin2 / 2;
            this.spriteBatch.DrawString(fontRegular, message2, position2, Color.DarkRed);
            // The smaller lines use a 1-pixel offset for the same two-tone effect.
            position2 = new Vector2(position2.X + 1, position2.Y + 1);
            this.spriteBatch.DrawString(fontRegular, message2, position2, Color.Orange);

            const string message3 = "Co-Op  Action";
            Vector2 origin3 = fontRegular.MeasureString(message3);
            Vector2 position3 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.36f) - origin3 / 2;
            this.spriteBatch.DrawString(fontRegular, message3, position3, Color.DarkRed);
            position3 = new Vector2(position3.X + 1, position3.Y + 1);
            this.spriteBatch.DrawString(fontRegular, message3, position3, Color.Orange);

            const string message4 = "Can  You  Dodge";
            Vector2 origin4 = fontRegular.MeasureString(message4);
            Vector2 position4 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.445f) - origin4 / 2;
            this.spriteBatch.DrawString(fontRegular, message4, position4, Color.DarkRed);
            position4 = new Vector2(position4.X + 1, position4.Y + 1);
            this.spriteBatch.DrawString(fontRegular, message4, position4, Color.Orange);

            const string message5 = "The  Impossible?";
            Vector2 origin5 = fontRegular.MeasureString(message5);
            Vector2 position5 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.475f) - origin5 / 2;
            this.spriteBatch.DrawString(fontRegular, message5, position5, Color.DarkRed);
            position5 = new Vector2(position5.X + 1, position5.Y + 1);
            this.spriteBatch.DrawString(fontRegular, message5, position5, Color.Orange);

          
            //Dodge Demo Pictures
            Vector2 picture1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.22f, graphics.GraphicsDevice.Viewport.Height * 0.46f) - new Vector2(demoPicture1.Width / 2 * 0.2f, demoPicture1.Height / 2 * 0.2f);
            // The picture is drawn at scale 0.2, so subtracting half its scaled size centres it at
            // 22% of the width and 46% of the height. Width / 2 is integer division, done before
            // the scale is applied.
            this.spriteBatch.Draw(demoPicture1, picture1, null, Color.White, 0, Vector2.Zero, 0.2f, SpriteEffects.None, 0);
            Vector2 picture2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.80f, graphics.GraphicsDevice.Viewport.Height * 0.46f) - new Vector2(demoPicture2.Width / 2 * 0.2f, demoPicture2.Height / 2 * 0.2f);
            this.spriteBatch.Draw(demoPicture2, picture2, null, Color.White, 0, Vector2.Zero, 0.2f, SpriteEffects.None, 0);

           
            // Menu boxes stack downward from 65% of the height, 92 pixels apart.
            Vector2 menuPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.65f);

            //draw "yes" option
            if (trialMode)
            {
                // In trial mode, Yes takes the first slot and pushes No down one row; otherwise No
                // is the only box and sits in the first slot.
                messageBox.DrawBox(graphics, spriteBatch, menuPosition, fontRegular, "Yes", "Unlock Full Game", " ");
                menuPosition += new Vector2(0, 92);
            }

            //draw "no" option
            messageBox.DrawBox(graphics, spriteBatch, menuPosition, fontRegular, "No", "Ask Me Later", " ");

    
            //draw cursor
            Vector2 cursorPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.645f)
                + new Vector2(0, ((menuSelection - 1) * 92) + (float)(Math.Sin(totalTime) * 5));
            // The cursor row is (menuSelection - 1) * 92 below 64.5% of the height, plus a sine
            // bob of up to 5 pixels. In trial mode, selection 2 lands on No at +92. Without the
            // Yes box, selection 2 would point one row below No, so the cursor is moved up 92 to
            // sit on it.
            if (menuSelection == 2f && !trialMode) { cursorPosition -= new Vector2(0, 92); }

            // The cursor sprites are drawn at half scale, so subtracting a quarter of the texture
            // size centres each one 195 pixels left or right of the cursor point. Both use
            // cursorLeft's dimensions.
            Vector2 cursorLeftPos = cursorPosition - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195, 0);
                spriteBatch.Draw(cursorLeft, cursorLeftPos, null, Color.White, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);
            Vector2 cursorRightPos = cursorPosition - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195, 0);
                spriteBatch.Draw(cursorRight, cursorRightPos, null, Color.White, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);



            //active screen fade-in at start of level
            DrawScreenFadeIn(gameTime);

            //end spriteBatch drawing
            spriteBatch.End();
        }

        /// <summary>
        /// Uses the same layout as the purchase screen. Yes and No are always shown, and trial mode
        /// adds an unlock box as a third row. The cursor needs no correction because the rows never
        /// shift.
        /// </summary>
        public void DrawQuitGame(GameTime gameTime)
        {
            //clear first!
            GraphicsDevice.Clear(Color.Black);

            //set states
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            GraphicsDevice.RenderState.AlphaBlendEnable = false;
            GraphicsDevice.RenderState.AlphaTestEnable = false;
            GraphicsDevice.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            GraphicsDevice.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            menuBackgroundCtrl.Draw();

            lensFlare.Enabled = false;

             //begin spritebatch drawing to screen
            spriteBatch.Begin();

            //draw text
            const string message1 = "Quit Game?";
            Vector2 origin1 = fontVeryLarge.MeasureString(message1);
            Vector2 position1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.28f) - origin1 / 2;
            this.spriteBatch.DrawString(fontVeryLarge, message1, position1, Color.DarkRed);
            position1 = new Vector2(position1.X + 2, position1.Y + 2);
            this.spriteBatch.DrawString(fontVeryLarge, message1, position1, Color.Orange);

            //message box
            Vector2 menuPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.45f);
            messageBox.DrawBox(graphics, spriteBatch, menuPosition, fontRegular, "Yes", "I Want To Quit", " ");
            menuPosition += new Vector2(0, 92);
            messageBox.DrawBox(graphics, spriteBatch, menuPosition, fontRegular, "No", "Keep On Playing", " ");
            // The third box uses fontSmall, and menuSelection 3 has a box to land on only in trial
            // mode.
            if (trialMode) { menuPosition += new Vector2(0, 92); messageBox.DrawBox(graphics, spriteBatch, menuPosition, fontSmall, "Unlock Full Game", " (Multiplayer / XBox Live)", " "); }

            // menuSelection 1, 2 or 3 maps to row 0, 1 or 2, anchored 0.5% of the height above the
            // boxes, with the same 5-pixel sine bob.
            Vector2 cursorPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.445f)
                + new Vector2(0, ((menuSelection - 1) * 92) + (float)(Math.Sin(totalTime) * 5));

             Vector2 cursorLeftPos = cursorPosition - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(-195, 0);
                spriteBatch.Draw(cursorLeft, cursorLeftPos, null, Color.White, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);
             Vector2 cursorRightPos = cursorPosition - new Vector2(cursorLeft.Width / 4, cursorLeft.Height / 4) + new Vector2(195, 0);
                spriteBatch.Draw(cursorRight, cursorRightPos, null, Color.White, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);


            //active screen fade-in at start of level
            DrawScreenFadeIn(gameTime);

            //end spriteBatch drawing
            spriteBatch.End();
        }

        /// <summary>
        /// Clears to black and turns the lens flare off. Text is drawn only when the player's pad
        /// reports disconnected; otherwise this method leaves just the black screen.
        /// </summary>
        public void DrawGamePaused(GameTime gameTime)
        {
            //clear first!
            GraphicsDevice.Clear(Color.Black);

            lensFlare.Enabled = false;

            if (!player.gamePadState.IsConnected)
            {
                //begin spritebatch drawing to screen
                spriteBatch.Begin();

                //draw text
                string message1 = "Game Paused";
                Vector2 origin1 = fontRegular.MeasureString(message1);
                Vector2 position1 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.47f) - origin1 / 2;
                this.spriteBatch.DrawString(fontRegular, message1, position1, Color.White);

                string message2 = "Please Reconnect Controller";
                Vector2 origin2 = fontRegular.MeasureString(message2);
                Vector2 position2 = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.53f) - origin2 / 2;
                this.spriteBatch.DrawString(fontRegular, message2, position2, Color.White);

                //end spriteBatch drawing
                spriteBatch.End();
            }
           

        }

        /// <summary>
        /// Advances the fade timers and draws the black overlay. It calls spriteBatch.Draw, so it
        /// must run between Begin and End; callers place it last so it covers the rest of the
        /// batch.
        /// </summary>
        public void DrawScreenFadeIn(GameTime gameTime)
        {
            lensFlare.fadeInEnabled = false;

            // fadeInDelay counts down in seconds of game time. Until it reaches zero, the overlay
            // keeps its current opacity and lensFlare.fadeInEnabled stays false.
            if (fadeInDelay > 0) { fadeInDelay -= (float)gameTime.ElapsedGameTime.TotalSeconds; }
           
            if (fadeInDelay <= 0)
            {
                // Clamping to exactly zero lets the equality test below start the fade; a small
                // negative overshoot would never equal 0.
                fadeInDelay = 0;
                lensFlare.fadeInEnabled = true;
            }
            
            if (fadeIn > 0 && fadeInDelay == 0)
            {
                // fadeIn is the overlay's alpha. It drops by 10 per call, that is per frame, with
                // no time scaling, so a value of 250 would clear in 25 frames.
                fadeIn-=10;
            }

            //draw black screen
            this.spriteBatch.Draw(black, Vector2.Zero, null, new Color(255, 255, 255, fadeIn), 0, Vector2.Zero, 1, SpriteEffects.None, 1);

        }

        /// <summary>
        /// Every effect is cast to BasicEffect, so a mesh with another effect type throws
        /// InvalidCastException. World is the bone's absolute transform followed by worldMatrix,
        /// and view and projection come from the viewMatrix and projectionMatrix fields.
        /// </summary>
        public void DrawTerrain(Model model, Matrix worldMatrix)
        {
            Matrix[] boneTransforms = new Matrix[model.Bones.Count];
            // Absolute transforms fold in each bone's parents, so nested meshes land in place
            // relative to the model root.
            model.CopyAbsoluteBoneTransformsTo(boneTransforms);

            foreach (ModelMesh mesh in model.Meshes)
            {

                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = boneTransforms[mesh.ParentBone.Index] * worldMatrix;
                    effect.View = viewMatrix;
                    effect.Projection = projectionMatrix;
                    effect.PreferPerPixelLighting = true;
                    effect.TextureEnabled = true;


                    // Black fog begins 3000 units from the camera and is complete at 10000, so
                    // distant terrain fades to black.
                    effect.FogEnabled = true;
                    effect.FogColor = Vector3.Zero;
                    effect.FogStart = 3000;
                    effect.FogEnd = 10000;
                }

                mesh.Draw();
            }
        }

        /// <summary>
        /// Applies the bone transform, then scale, then rotation, then translation, since XNA
        /// multiplies row vectors left to right. The view and projection parameters hide the fields
        /// of the same name, so the caller chooses the camera. Only the texture flag and matrices
        /// are set; lighting and fog keep whatever the effects already hold.
        /// </summary>
        public void DrawModel(Model model, Vector3 position, Matrix rotationMatrix, float scale,
            Matrix viewMatrix, Matrix projectionMatrix)
        {
            Matrix[] boneTransforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(boneTransforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.TextureEnabled = true;
                    effect.World = boneTransforms[mesh.ParentBone.Index] * 
                        Matrix.CreateScale(scale) * rotationMatrix * Matrix.CreateTranslation(position);
                    effect.Projection = projectionMatrix;
                    effect.View = viewMatrix;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Picks the controller whose name matches the invited gamer, leaves any current session,
        /// joins the invited one, and moves to the players screen in Live mode. If several names
        /// match, the last one wins; if none match, controllerNo keeps its old value.
        /// </summary>
        public void InviteAcceptedEventHandler(object sender, InviteAcceptedEventArgs e)
        {
            try
            {
                if (e.Gamer.Gamertag == player.name1)    { player.controllerNo = 1; }
                if (e.Gamer.Gamertag == player.name2)    { player.controllerNo = 2; }
                if (e.Gamer.Gamertag == player.name3)    { player.controllerNo = 3; }
                if (e.Gamer.Gamertag == player.name4)    { player.controllerNo = 4; }
               
                // Check if we're already in a session and should quit it.
                if (networking.networkSession != null)
                {
                    // Only one session is kept. Clearing the field after Dispose means a failed
                    // join below leaves networkSession null rather than pointing at a disposed
                    // session.
                    networking.networkSession.Dispose();
                    networking.networkSession = null;
                }

                networking.networkSession = NetworkSession.JoinInvited(networking.maxLocalGamers);
                networking.HookSessionEvents();

                // The mode and state change only after the join succeeds. If JoinInvited throws,
                // control goes to the catch and both keep their previous values.
                gameMode = GameMode.Live;
                gameState = GameState.PlayersScreen;
                level.levelNumber = 0;

                UpdateReset();

                networking.showAvailableSessions = false;


            }

            catch (Exception x)
            {
               // Show a message explaining what went wrong.
                networking.errorMessage = x.Message;
                // The exception text is kept in networking.errorMessage, while the player sees a
                // fixed message queued through MessageBoxLib.
                MessageBoxLib.MessageBox.AddMessage("Unable To Join Game Invite",
                   "Unable to join game invite. The game may be full or may have already ended. Please try searching in the XBox lobby for available games.", MessageBoxIcon.None);
            }
        }

    }
}

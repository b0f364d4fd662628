/*
 * Drives the per-frame updates for three screens: the network lobby, the players screen and level
 * loading. In the lobby the player chooses whether to search for a session or create one, and then
 * picks a found session to join. The players screen either lets local pads toggle who plays, or
 * gathers remote gamers' data into slots 2–4 so the host can start the match. Level loading picks
 * scenery by level number, resets positions and switches to active play. Menu input uses
 * current-versus-last input states to act once per press, and only while fadeIn is below 150;
 * screens hand over by setting gameState, fadeIn and fadeInDelay.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Dodge
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs each frame while the lobby is shown. The animated background and the avatar always
        /// update; menu input is read only once the fade drops below 150. networking.UpdateLobby
        /// then acts on any request flag set here.
        /// </summary>
        protected void UpdateLobby(GameTime gameTime)
        {
            //Update Menu Background
            menuBackgroundCtrl.SetMoveLeftRight();
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving();

            // Update Avatars
            avatar1.PreLoad(totalTime, player.gamer, player.name, false, blankAvatarDescription);

            // Update Camera
            camera.Position = new Vector3(0, 0, 0);
            // Orbits the camera target on a circle of radius 150 at height 75, with angle
            // totalTime / -5. At totalTime 0 the target is (0, 75, -150); a full turn takes 2π·5 ≈
            // 31.4 units of totalTime.
            camera.Target = new Vector3((float)Math.Sin((double)(totalTime / -5f)) * -150, 75, (float)Math.Cos((double)(totalTime / -5f)) * -150);            
            
            // While a fade is running (fadeIn at or above 150), menu presses are ignored, so a
            // press that opened this screen cannot also trigger an item on it.
            if (fadeIn < 150)
            {
                // Update Menu Selection
                if ((player.gamePadState.DPad.Down == ButtonState.Pressed &&
                    player.lastGamePadState.DPad.Down == ButtonState.Released)
                || (player.gamePadState.ThumbSticks.Left.Y < -0.5f &&
                    player.lastGamePadState.ThumbSticks.Left.Y > -0.5f)
                || keyboardState.IsKeyDown(Keys.Down) &&
                   lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    // Each clause fires only on the frame the input changes. For example, the
                    // stick must cross below -0.5 after being above it, so holding the stick down
                    // moves the selection one step, not one step per frame.
                    soundBank.PlayCue("move");
                    // The selection is only bounded below, after both up and down are handled, so
                    // it may briefly sit outside the valid range.
                    menuSelection++;
                }
                if ((player.gamePadState.DPad.Up == ButtonState.Pressed &&
                    player.lastGamePadState.DPad.Up == ButtonState.Released)
                || (player.gamePadState.ThumbSticks.Left.Y > 0.5f &&
                    player.lastGamePadState.ThumbSticks.Left.Y < 0.5f)
                || keyboardState.IsKeyDown(Keys.Up) &&
                   lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    soundBank.PlayCue("move");
                    menuSelection--;
                }

                // Create or Search a SystemLink Network Session 
                if (networking.showAvailableSessions == false)
                {
                    // With two items, the selection wraps: 0 becomes 2 and 3 becomes 1. Item 1 is
                    // search and item 2 is create.
                    if (menuSelection <= 0)
                        menuSelection = 2;
                    if (menuSelection >= 3)
                        menuSelection = 1;

                    if (menuSelection == 1)
                    {
                        if ((player.gamePadState.Buttons.A == ButtonState.Pressed &&
                            player.lastGamePadState.Buttons.A == ButtonState.Released) ||
                            keyboardState.IsKeyDown(Keys.Enter) &&
                            lastKeyboardState.IsKeyUp(Keys.Enter))
                        {
                            // Only a request flag is set here; networking.UpdateLobby, called
                            // later in this method, performs the search in the same frame.
                            networking.searchSessionRequest = true;
                        }
                    }
                    if (menuSelection == 2)
                    {
                        if ((player.gamePadState.Buttons.A == ButtonState.Pressed &&
                            player.lastGamePadState.Buttons.A == ButtonState.Released) ||
                            keyboardState.IsKeyDown(Keys.Enter) &&
                            lastKeyboardState.IsKeyUp(Keys.Enter))
                        {
                            // Like the search request, creation is carried out by
                            // networking.UpdateLobby rather than here.
                            networking.createSessionRequest = true;
                        }
                    }
                }

                // Join an available Local or Live Network Session 
                if (networking.showAvailableSessions == true)
                {
                    // Wraps the selection over 1..Count of the found sessions. With 3 sessions, 0
                    // becomes 3 and 4 becomes 1. With no sessions the selection ends at 0, and
                    // pressing A then sets the join request to -1.
                    if (menuSelection <= 0)
                        menuSelection = networking.availableSessions.Count;
                    if (menuSelection >= networking.availableSessions.Count + 1)
                        menuSelection = 1;

                    // The 1-based menu selection becomes a 0-based index into availableSessions,
                    // so selection 1 requests the first session.
                    if ((player.gamePadState.Buttons.A == ButtonState.Pressed &&
                            player.lastGamePadState.Buttons.A == ButtonState.Released) ||
                        keyboardState.IsKeyDown(Keys.Enter) &&
                            lastKeyboardState.IsKeyUp(Keys.Enter))
                        networking.joinSessionRequest = (int)menuSelection - 1;
                }

                // Return
                if ((player.gamePadState.Buttons.B == ButtonState.Pressed &&
                    player.lastGamePadState.Buttons.B == ButtonState.Released) ||
                    (player.gamePadState.Buttons.Back == ButtonState.Pressed &&
                    player.lastGamePadState.Buttons.Back == ButtonState.Released) ||
                    keyboardState.IsKeyDown(Keys.Escape) &&
                    lastKeyboardState.IsKeyUp(Keys.Escape))
                {
                    // Back first closes the session list and returns to the search/create choice;
                    // only a second press leaves the lobby for mode select.
                    if (networking.showAvailableSessions == true)
                    {
                        networking.showAvailableSessions = false;
                    }
                    else
                    {
                        soundBank.PlayCue("select");
                        gameState = GameState.ModeSelect;
                        // Setting fadeIn to 250 restarts the fade and also blocks menu input on
                        // the next screen until it falls below 150.
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }
            }
                       
            // Update Networking 
            networking.UpdateLobby(player.gamer, gameMode == GameMode.Live);
            
            // Session joined or created
            if (networking.networkSession != null)
            
                gameState = GameState.PlayersScreen;

            // No Online Play
            if (gameMode == GameMode.Live)
            {
                // This check runs every frame the flag is false, not just once, and sits outside
                // the fade gate.
                if (player.canPlayOnline == false)
                {
                    UpdateNoOnlinePlay();
                }
            }
            // No SystemLink 
            if (gameMode == GameMode.SystemLink)
            {
                // A missing signed-in gamer blocks System Link play; UpdateNoSystemLinkPlay is
                // called each frame that stays true.
                if (player.gamer == null)
                {
                    UpdateNoSystemLinkPlay();
                }
            }
        }

        /// <summary>
        /// Runs each frame on the players screen. Local multiplayer reads all four pads directly.
        /// Network modes rebuild slots 2–4 from the session's gamers every frame and let the host
        /// start the game, which clients then follow. Return and fallback handling sit behind the
        /// fade gate.
        /// </summary>
        protected void UpdatePlayersScreen(GameTime gameTime)
        {
            //Update Menu Background
            menuBackgroundCtrl.SetMoveLeftRight();
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving();

            // Update Avatars
            if (gameMode == GameMode.LocalMulti)
            {
                // Each local avatar is tied to its own pad's gamer and name, in slot order 1 to 4.
                avatar1.PreLoad(totalTime, player.gamer1, player.name1, false, blankAvatarDescription);
                avatar2.PreLoad(totalTime, player.gamer2, player.name2, false, blankAvatarDescription);
                avatar3.PreLoad(totalTime, player.gamer3, player.name3, false, blankAvatarDescription);
                avatar4.PreLoad(totalTime, player.gamer4, player.name4, false, blankAvatarDescription);

                // A toggles this pad in or out of the game, once per press.
                if ((player.gamePadState1.Buttons.A == ButtonState.Pressed) &&
                    (player.lastGamePadState1.Buttons.A == ButtonState.Released))
                    player.playing1 = !player.playing1;

                if ((player.gamePadState2.Buttons.A == ButtonState.Pressed) &&
                    (player.lastGamePadState2.Buttons.A == ButtonState.Released))
                    player.playing2 = !player.playing2;

                if ((player.gamePadState3.Buttons.A == ButtonState.Pressed) &&
                    (player.lastGamePadState3.Buttons.A == ButtonState.Released))
                    player.playing3 = !player.playing3;

                if ((player.gamePadState4.Buttons.A == ButtonState.Pressed) &&
                    (player.lastGamePadState4.Buttons.A == ButtonState.Released))
                    player.playing4 = !player.playing4;

                // Runs after the toggles, so a pad whose name reads as disconnected is forced out
                // even if A was pressed this frame.
                if (player.name1 == "Gamepad Disconnected") player.playing1 = false;
                if (player.name2 == "Gamepad Disconnected") player.playing2 = false;
                if (player.name3 == "Gamepad Disconnected") player.playing3 = false;
                if (player.name4 == "Gamepad Disconnected") player.playing4 = false;

                // Blanks the network messages so leftover status text from an earlier session is
                // not shown in local play.
                networking.statusMessage = " ";
                networking.errorMessage = " ";
            }

            // Update Networking 
            if (gameMode == GameMode.SystemLink || gameMode == GameMode.Live)
            {
                // Slots are cleared every frame and refilled from the session below. A gamer who
                // has left therefore drops out of the display on the next frame.
                networkPlayer2Assigned = false;
                networkPlayer3Assigned = false;
                networkPlayer4Assigned = false;

                networkPlayer2Name = " ";
                networkPlayer3Name = " ";
                networkPlayer4Name = " ";

                networkPlayer2Picture = null;
                networkPlayer3Picture = null;
                networkPlayer4Picture = null;

                networkPlayer2Region = " ";
                networkPlayer3Region = " ";
                networkPlayer4Region = " ";

                networkPlayer1Talking = false;
                networkPlayer2Talking = false;
                networkPlayer3Talking = false;
                networkPlayer4Talking = false;

                // Slot 1 is always the local player in network modes; slots 2–4 hold remote gamers
                // only.
                avatar1.PreLoad(totalTime, player.gamer, player.name, false, blankAvatarDescription);

                // Hands the local avatar, player and level state to networking.UpdateGame. This
                // happens before the session's gamers are read below in the same frame.
                networking.UpdateGame(totalTime, player.name, avatar1.Description, 
                avatar1.Position, input1.AvatarDirection, avatar1.jumping, // gamerData
                (short)player.lives, (int)player.score, (short)level.levelNumber, // playerData
                levelPosition, movementSpeed, 
                level.invicibleUpHit, level.lifeUpHit, level.scoreUpHit, level.speedUpHit); // levelData            

                // With no session yet, or after leaving, the slots stay cleared from above.
                if (networking.networkSession != null)
                {
                    // Reset data
                    foreach (NetworkGamer networkGamer in networking.networkSession.AllGamers)
                    {
                        // Every gamer's Tag must hold a NetworkData; otherwise the cast yields
                        // null and the next assignment throws.
                        NetworkData networkData = networkGamer.Tag as NetworkData;

                        // Clears the power-up hit data and sets levelPositionData to -350, the
                        // same start value UpdateLoadLevel gives levelPosition, so a new match
                        // does not start from stale values.
                        networkData.invicibleUpHitData = null;
                        networkData.lifeUpHitData = null;
                        networkData.scoreUpHitData = null;
                        networkData.speedUpHitData = null;
                        networkData.levelPositionData = -350;

                        // Get network player data
                        if (networkGamer.IsLocal == true) networkPlayer1Talking = networkGamer.IsTalking;                        

                        // Remote gamers fill slots 2, 3 and 4 in AllGamers order, each taking the
                        // first free slot. Local gamers are skipped, and any remote gamer after
                        // the third gets no slot.
                        if (networkPlayer2Assigned == false && networkGamer.IsLocal == false)
                        {                            
                            networkPlayer2Name = networkData.gamerName;
                            networkPlayer2Picture = networkData.gamerPicture;
                            networkPlayer2Region = networkData.gamerRegion;
                            networkPlayer2Talking = networkData.gamerTalking;
                            networkPlayer2Assigned = true;

                            // The true flag and the remote gamer's avatar description are passed
                            // here, while the local screens pass false and a blank description.
                            avatar2.PreLoad(totalTime, player.gamer, networkPlayer2Name, true, networkData.gamerAvatarDescription);
                        }
                        else if (networkPlayer3Assigned == false && networkGamer.IsLocal == false)
                        {                            
                            networkPlayer3Name = networkData.gamerName;
                            networkPlayer3Picture = networkData.gamerPicture;
                            networkPlayer3Region = networkData.gamerRegion;
                            networkPlayer3Talking = networkData.gamerTalking;
                            networkPlayer3Assigned = true;

                            avatar3.PreLoad(totalTime, player.gamer, networkPlayer3Name, true, networkData.gamerAvatarDescription);
                        }
                        else if (networkPlayer4Assigned == false && networkGamer.IsLocal == false)
                        {                            
                            networkPlayer4Name = networkData.gamerName;
                            networkPlayer4Picture = networkData.gamerPicture;
                            networkPlayer4Region = networkData.gamerRegion;
                            networkPlayer4Talking = networkData.gamerTalking;
                            networkPlayer4Assigned = true;

                            avatar4.PreLoad(totalTime, player.gamer, networkPlayer4Name, true, networkData.gamerAvatarDescription);
                        }

                        // Only the host's entry drives the start: the local host checks for Start,
                        // and clients watch the host's shared level number.
                        if (networkGamer.IsHost == true)
                        {
                            // Host will ask network players to hit the start button if they are ready
                            if (networkGamer.IsLocal == true && 
                                networkGameLeaveScreen == false &&
                                
                                (player.gamePadState.Buttons.Start == ButtonState.Pressed &&
                                player.lastGamePadState.Buttons.Start == ButtonState.Released ||
                                keyboardState.IsKeyDown(Keys.Enter) &&
                                lastKeyboardState.IsKeyUp(Keys.Enter)))
                            {
                                // Start is accepted only 10 time units after level.finishTime,
                                // giving clients, who wait 6, time to settle after a finished
                                // game.
                                if (totalTime > level.finishTime + 10.0f)
                                {
                                    soundBank.PlayCue("select");
                                    gameState = GameState.LoadLevel;
                                    level.levelNumber = 1;
                                    networking.statusMessage = "Game  Started";
                                    // The four update frame counters restart at 0 so the new
                                    // match's data exchange begins fresh.
                                    networking.GamerDataUpdateFrame = 0;
                                    networking.PlayerDataUpdateFrame = 0;
                                    networking.LevelDataUpdateFrame = 0;
                                    networking.HostDataUpdateFrame = 0;

                                    // UpdateReset runs after the level number is set to 1 and
                                    // before the fade starts.
                                    UpdateReset();

                                    fadeIn = 250;
                                    fadeInDelay = 1.0f;
                                }
                            }
                            // Clients follow host
                            if (networkGamer.IsLocal == false)
                            {
                                // A client starts once the host shares a level number above 0 and
                                // 6 time units have passed since finishTime. A number past
                                // lastLevelNumber wraps to 1; for example, with 8 levels, a shared
                                // 9 loads level 1.
                                if (networkData.hostLevelNoData > 0 && totalTime > level.finishTime + 6.0f)
                                {
                                    level.levelNumber = networkData.hostLevelNoData;
                                    if (level.levelNumber > level.lastLevelNumber)
                                    {
                                        level.levelNumber = 1;
                                    }
                                    gameState = GameState.LoadLevel;
                                    networking.statusMessage = "Host  Started  Game";
                                    networking.GamerDataUpdateFrame = 0;
                                    networking.PlayerDataUpdateFrame = 0;
                                    networking.LevelDataUpdateFrame = 0;
                                    networking.HostDataUpdateFrame = 0;

                                    // Unlike the host path, no fade is started here, so a client
                                    // goes to LoadLevel without the fade the host gets.
                                    UpdateReset();
                                }
                            }
                        }                        
                    }
                }
            }

            // Player management and leaving are gated by the fade, like the lobby menu.
            if (fadeIn < 150)
            {
                // Player Management 
                if (gameMode == GameMode.LocalMulti)
                {
                    // Start is ignored unless at least one pad has joined.
                    if ((player.gamePadState.Buttons.Start == ButtonState.Pressed &&
                        player.lastGamePadState.Buttons.Start == ButtonState.Released) ||
                        keyboardState.IsKeyDown(Keys.Enter) &&
                        lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        if (player.playing1 || player.playing2 ||
                            player.playing3 || player.playing4)
                        {
                            soundBank.PlayCue("select");
                            gameState = GameState.LoadLevel;
                            level.levelNumber = 1;
                            UpdateReset();
                            fadeIn = 250;
                            fadeInDelay = 1.0f;
                        }
                    }
                }

                // Return
                if ((player.gamePadState.Buttons.B == ButtonState.Pressed &&
                    player.lastGamePadState.Buttons.B == ButtonState.Released) ||
                (player.gamePadState.Buttons.Back == ButtonState.Pressed &&
                    player.lastGamePadState.Buttons.Back == ButtonState.Released) ||
                keyboardState.IsKeyDown(Keys.Escape) &&
                    lastKeyboardState.IsKeyUp(Keys.Escape))
                {
                    soundBank.PlayCue("select");
                    menuSelection = 1;

                    if (gameMode == GameMode.None || gameMode == GameMode.LocalMulti)
                    {
                        menuSelection = 1;
                        gameState = GameState.MainMenu;
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                    // Network modes do not leave directly. The flag stops the host start above,
                    // and the check below moves to the main menu once the session is gone.
                    if (gameMode == GameMode.SystemLink || gameMode == GameMode.Live)
                        networkGameLeaveScreen = true;
                }

                if (gameMode == GameMode.SystemLink || gameMode == GameMode.Live)
                {
                    // Goes back to the main menu once no session exists and 5 time units have
                    // passed since networking.endTime, then clears the leave flag.
                    if (networking.networkSession == null && totalTime > networking.endTime + 5.0f)
                    {
                        soundBank.PlayCue("select");
                        menuSelection = 1;
                        gameState = GameState.MainMenu;
                        networkGameLeaveScreen = false;
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }

                // No Online Play
                if (gameMode == GameMode.Live)
                {
                    // Unlike the lobby, this and the System Link check below run only while the
                    // fade is below 150.
                    if (player.canPlayOnline == false)
                    {
                        UpdateNoOnlinePlay();
                    }
                }
                // No SystemLink 
                if (gameMode == GameMode.SystemLink)
                {
                    if (player.gamer == null)
                    {
                        UpdateNoSystemLinkPlay();
                    }
                }
            }
        }

        /// <summary>
        /// This is called when the game should load a new level into memory
        /// </summary>
        protected void UpdateLoadLevel(GameTime gameTime)
        {
            // Level 1
            if (level.levelNumber == 1)
            {
                // Levels share scenery in pairs: 1–2 use set 1, 3–4 set 2, 5–6 set 3 and 7–8 set
                // 4. Any other level number keeps whatever sky, terrain and height map were last
                // assigned.
                sky = sky1;
                terrain = terrain1;
                heightMapInfo = heightMapInfo1;
            }
            // Level 2
            if (level.levelNumber == 2)
            {
                sky = sky1;
                terrain = terrain1;
                heightMapInfo = heightMapInfo1;
            }
            // Level 3
            if (level.levelNumber == 3)
            {
                sky = sky2;
                terrain = terrain2;
                heightMapInfo = heightMapInfo2;
            }
            // Level 4
            if (level.levelNumber == 4)
            {
                sky = sky2;
                terrain = terrain2;
                heightMapInfo = heightMapInfo2;
            }
            // Level 5
            if (level.levelNumber == 5)
            {
                sky = sky3;
                terrain = terrain3;
                heightMapInfo = heightMapInfo3;
            }
            // Level 6
            if (level.levelNumber == 6)
            {
                sky = sky3;
                terrain = terrain3;
                heightMapInfo = heightMapInfo3;
            }
            // Level 7
            if (level.levelNumber == 7)
            {
                sky = sky4;
                terrain = terrain4;
                heightMapInfo = heightMapInfo4;
            }
            // Level 8
            if (level.levelNumber == 8)
            {
                sky = sky4;
                terrain = terrain4;
                heightMapInfo = heightMapInfo4;
            }

            // Load Level Setup
            level.LoadLevel(heightMapInfo);
            // Clears the completed and finish flags left over from the previous level so the new
            // one starts unfinished.
            level.completed = false;
            level.finish = false;
            // -350 is the level's starting scroll position, and it matches the value the players
            // screen uses when resetting network data.
            levelPosition = -350;
            
            // Load Enemy Setup
            enemyStatic.LoadData(level.levelMap, heightMapInfo);
            // Both enemy sets read level.levelMap, so they must follow level.LoadLevel, which
            // fills it for the chosen height map.
            enemyMoving.LoadData(level.levelMap, heightMapInfo);
            
            // Load Avatar Setup
            avatar1.Position = level.avatarStartPosition;
            // Facing is rebuilt from the avatar's current Y rotation; only position is reset.
            avatar1.FacingMatrix = Matrix.CreateRotationY(avatar1.Rotation.Y);
            // Avatars 2–4 are staggered behind the start point in steps of 35 along Z, shifted ±30
            // on X. With a start of (0, 0, 0), avatar 2 is at (-30, 0, -35), avatar 3 at (30, 0,
            // -70) and avatar 4 at (0, 0, -105).
            avatar2.Position = level.avatarStartPosition + new Vector3(-30, 0, -35);
            avatar2.FacingMatrix = Matrix.CreateRotationY(avatar2.Rotation.Y);
            avatar3.Position = level.avatarStartPosition + new Vector3(30, 0, -70);
            avatar3.FacingMatrix = Matrix.CreateRotationY(avatar3.Rotation.Y);
            avatar4.Position = level.avatarStartPosition + new Vector3(-0, 0, -105);
            avatar4.FacingMatrix = Matrix.CreateRotationY(avatar4.Rotation.Y);

            // Load Camera Setup
            cameraAvatarPosition = new Vector3(0, 0, 0);
            // The camera-follow position and facing are reset so the new level does not inherit
            // the last camera offset.
            cameraAvatarFacingMatrix = Matrix.Identity;

            // Resets movementSpeed to 1.5 at the start of each level.
            movementSpeed = 1.5f;

            fadeIn = 250;
            fadeInDelay = 0.5f;
            // Hides the session list, so a later visit to the lobby starts at the search/create
            // choice.
            networking.showAvailableSessions = false;
            // Level loading finishes in one frame and moves straight to active play, with a short
            // 0.5 fade.
            gameState = GameState.GameActive;
        }
    }
}

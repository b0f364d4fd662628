/*
 * Per-frame input handlers for four menu screens: the main menu, the mode select, the practice
 * select and the level select. Each handler scrolls the menu background and then ignores input
 * until fadeIn is below 150. A press counts only on the frame where the current gamepad or
 * keyboard state is down and the previous one was up. Up and down move menuSelection, which wraps
 * within each screen's range. Confirming an item can set gameState, gameMode, practiceMode,
 * level.levelNumber and the player.playing1..4 flags, and it sets fadeIn to 250 so the next screen
 * waits out its own fade. menuSelection is shared by all four screens, so most transitions put it
 * back to 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Dodge
{
    public partial class Game1 : Game
    {
        #region Update
        /// <summary>
        /// Updates the main menu.
        /// </summary>
        protected void UpdateMainMenu(GameTime gameTime)
        {
            // Move menu background      
            menuBackgroundCtrl.SetMoveLeftRight();
            // The background is stepped on every frame, before the fade gate below, so it keeps
            // scrolling while input is blocked.
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving(); 
             
            // Wait till fadein is finished
            if (fadeIn < 150)
            {
                // Move cursor down
                if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||
                    keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    // Moving down past item 2 skips item 3 when trialMode is false, so that entry
                    // is only reachable in trial mode. For example, 2 goes to 3 and then to 4 in
                    // the full game.
                    menuSelection++;
                    // If trial 
                    if (menuSelection == 3 && !trialMode)
                    {
                        menuSelection++;
                    }
                }

                // Move cursor up
                if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||
                    keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    // Moving up mirrors the downward skip: with trialMode false, 4 goes to 3 and
                    // then to 2.
                    menuSelection--;
                    // If trial 
                    if (menuSelection == 3 && !trialMode)
                    {
                        menuSelection--;
                    }
                }

                // The cursor wraps from above the first item to the last, so 0 becomes 4.
                if (menuSelection <= 0)
                {
                    menuSelection = 4;
                }

                // Going past the last item wraps to the first, so 5 becomes 1. This check runs
                // after the down-skip, so with trialMode false, 4 becomes 5 and then 1.
                if (menuSelection >= 5)
                {
                    menuSelection = 1;
                }

                // If trial 
                if (menuSelection == 3 && !trialMode)
                {
                    // Catches any value of 3 that reaches this point without passing through the
                    // skips above, such as one left over from another screen. With trialMode false
                    // it is moved to 2, so the Buy entry is never selected in the full game.
                    menuSelection--;
                }

                // Menu - Play game
                if (menuSelection == 1)
                {
                    // Confirm is the A button or Enter, both edge-triggered. Holding the key does
                    // not repeat the action on later frames.
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // Resetting menuSelection to 1 before the next block is checked also stops
                        // a second item from firing on the same frame.
                        menuSelection = 1;
                        gameState = GameState.ModeSelect;
                        // UpdateReset runs before the mode select is shown, so any state it clears
                        // is fresh when the player picks a mode.
                        UpdateReset();

                        // Fade in
                        fadeIn = 250;
                        // fadeIn of 250 is above the 150 input gate, so the next screen ignores
                        // presses until fadeIn has dropped below 150. This keeps the confirming
                        // press from also acting on the new screen.
                        fadeInDelay = 0.5f;
                    }
                }

                // Menu - Highscores
                if (menuSelection == 2)
                {
                    // Highscores uses the same confirm test as every item, and it only changes
                    // gameState and the fade.
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        menuSelection = 1;
                        gameState = GameState.Highscores;

                        // Fade in
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }

                // Menu - Buy game
                if (menuSelection == 3)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // Unlike the other items, Buy leaves gameState, menuSelection and the fade
                        // alone. Only showBuyGame is raised, and this menu goes on running.
                        showBuyGame = true;
                    }
                }

                // Menu - Quit game
                if (menuSelection == 4)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        menuSelection = 1;
                        // Quit sets gameState like any other screen change, and it also starts a
                        // fade.
                        gameState = GameState.Quit;

                        // Fade in
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }

            }
        }    
        /// <summary>
        /// Updates the mode select.
        /// </summary>
        protected void UpdateModeSelect(GameTime gameTime)
        {
            // Move menu background      
            menuBackgroundCtrl.SetMoveLeftRight();
            // Same background step as the main menu, so the scroll carries on without a jump
            // between the two screens.
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving(); 
            
            // Wait till fadein is finished
            if (fadeIn < 150)
            {
                // Move cursor up
                if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||
                    keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    // Unlike the main menu, this screen has no trial skip. All four items, 1 to 4,
                    // are reachable in both trial and full modes, and the trial check happens on
                    // confirm instead.
                    menuSelection--;
                }

                // Move cursor down
                if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||
                    keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    menuSelection++;
                }

                // The range is 1 to 4, so 0 wraps to 4 and 5 wraps to 1 below.
                if (menuSelection <= 0)
                {
                    menuSelection = 4;
                }

                if (menuSelection >= 5)
                {
                    menuSelection = 1;
                }

                // Mode - Play Solo
                if (menuSelection == 1)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // Solo goes on to the practice select rather than straight to a level.
                        // menuSelection is already 1 here, so the next screen opens on its first
                        // item.
                        gameMode = GameMode.Solo;
                        gameState = GameState.PracticeSelect;
                        // Level 1 is set now, and the practice and level screens may overwrite it
                        // later.
                        level.levelNumber = 1;

                        // Fade in
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }

                // Mode - Local
                if (menuSelection == 2)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // If trial 
                        if (!trialMode)
                        {
                            // These four if/else pairs leave exactly one playing flag true, the
                            // one matching player.controllerNo. For example, controllerNo 3 gives
                            // playing3 true and 1, 2 and 4 false. A controllerNo outside 1 to 4
                            // would leave all four false.
                            if (player.controllerNo == 1)
                            {
                                player.playing1 = true;
                            }
                            else
                            {
                                player.playing1 = false;
                            }
                            if (player.controllerNo == 2)
                            {
                                player.playing2 = true;
                            }
                            else
                            {
                                player.playing2 = false;
                            }
                            if (player.controllerNo == 3)
                            {
                                player.playing3 = true;
                            }
                            else
                            {
                                player.playing3 = false;
                            }
                            if (player.controllerNo == 4)
                            {
                                player.playing4 = true;
                            }
                            else
                            {
                                player.playing4 = false;
                            }

                            // Local multiplayer goes to the players screen with practiceMode
                            // cleared, so a practice session chosen earlier does not carry over.
                            gameMode = GameMode.LocalMulti; 
                            practiceMode = false;
                            gameState = GameState.PlayersScreen;
                            // Local play starts from level 1, while the two networked modes below
                            // set levelNumber to 0.
                            level.levelNumber = 1;       

                            // Fade in
                            fadeIn = 250;
                            fadeInDelay = 0.5f;
                        }
                        else
                        {
                            // In trial mode the local item only calls UpdateFullGameOnly.
                            // gameState stays ModeSelect and no fade starts.
                            UpdateFullGameOnly();
                        }
                    }
                } 
 
                // Mode - Online
                if (menuSelection == 3)
                {
                    // The select cue for this item is played further in, only once the online
                    // check passes. A refused press makes no select sound here.
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // If trial 
                        if (!trialMode)
                        {
                            // Online play needs both the full game and player.canPlayOnline.
                            // Otherwise a different handler runs and the screen stays put.
                            if (player.canPlayOnline)
                            {
                                // Sound
                                soundBank.PlayCue("select");

                                menuSelection = 1;
                                gameMode = GameMode.Live;
                                practiceMode = false;
                                gameState = GameState.Lobby;
                                // Both networked modes enter the lobby with level 0 rather than 1.
                                level.levelNumber = 0;

                                // The session list is hidden and both networking messages are set
                                // to a single space, so the lobby opens without text left over
                                // from a previous visit.
                                networking.showAvailableSessions = false;
                                networking.statusMessage = " ";
                                networking.errorMessage = " ";

                                // Fade in
                                fadeIn = 250;
                                fadeInDelay = 0.5f;
                            }
                            else
                            {
                                // When online play is not allowed, UpdateNoOnlinePlay handles the
                                // press and the game stays on this screen.
                                UpdateNoOnlinePlay();
                            }
                        }
                        else
                        {
                            UpdateFullGameOnly();
                        }
                    }
                }

                // Mode - Networked
                if (menuSelection == 4)
                {
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // If trial 
                        if (!trialMode)
                        {
                            // System link needs player.gamer to be non-null. Without it the press
                            // goes to UpdateNoSystemLinkPlay instead of the lobby.
                            if (player.gamer != null)
                            {
                                // Same single-flag rule as the local item: only the flag matching
                                // controllerNo ends up true.
                                if (player.controllerNo == 1)
                                {
                                    player.playing1 = true;
                                }
                                else
                                {
                                    player.playing1 = false;
                                }
                                if (player.controllerNo == 2)
                                {
                                    player.playing2 = true;
                                }
                                else
                                {
                                    player.playing2 = false;
                                }
                                if (player.controllerNo == 3)
                                {
                                    player.playing3 = true;
                                }
                                else
                                {
                                    player.playing3 = false;
                                }
                                if (player.controllerNo == 4)
                                {
                                    player.playing4 = true;
                                }
                                else
                                {
                                    player.playing4 = false;
                                }

                                menuSelection = 1;
                                // System link shares the lobby state and reset steps with the
                                // online item and differs only in gameMode.
                                gameMode = GameMode.SystemLink;
                                practiceMode = false;
                                gameState = GameState.Lobby;
                                level.levelNumber = 0;

                                networking.showAvailableSessions = false;
                                networking.statusMessage = " ";
                                networking.errorMessage = " ";

                                // Fade in
                                fadeIn = 250;
                                fadeInDelay = 0.5f;
                            }
                            else
                            {
                                // Reached only in the full game when player.gamer is null.
                                UpdateNoSystemLinkPlay();
                            }
                        }
                        else
                        {
                            // The trial-mode branch for system link matches the local and online
                            // items.
                            UpdateFullGameOnly();
                        }
                    }
                }

                // Back 
                if (player.gamePadState.Buttons.B == ButtonState.Pressed && player.lastGamePadState.Buttons.B == ButtonState.Released ||
                    player.gamePadState.Buttons.Back == ButtonState.Pressed && player.lastGamePadState.Buttons.Back == ButtonState.Released ||
                    keyboardState.IsKeyDown(Keys.Escape) && lastKeyboardState.IsKeyUp(Keys.Escape))
                {
                    // Sound
                    soundBank.PlayCue("select");

                    // Back is B, the Back button or Escape. It is tested after all item handlers,
                    // so if confirm and back fire on the same frame, MainMenu overwrites the state
                    // the item set.
                    menuSelection = 1;
                    gameState = GameState.MainMenu;

                    // Fade in
                    fadeIn = 250;
                    fadeInDelay = 0.5f;
                }
            }
        }

        /// <summary>
        /// Updates the practice select.
        /// </summary>
        protected void UpdatePracticeSelect(GameTime gameTime)
        {
            // Move menu background      
            menuBackgroundCtrl.SetMoveLeftRight();
            // The background is stepped here too, so it scrolls the same way on every menu screen.
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving(); 
            
            // Wait till fadein is finished
            if (fadeIn < 150)
            {
                // Move cursor up
                if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||
                    keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    menuSelection--;
                }

                // Move cursor down
                if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||
                    keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    menuSelection++;
                }

                // This screen has two items, so 0 wraps to 2 and 3 wraps to 1.
                if (menuSelection <= 0)
                {
                    menuSelection = 2;
                }

                if (menuSelection >= 3)
                {
                    menuSelection = 1;
                }

                // Practice - Easy mode
                if (menuSelection == 1)
                {
                    // The first item starts a normal solo run at level 1 right away, and it is
                    // open in trial mode.
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // The same one-flag-per-controller assignment used in the mode select, so
                        // only the confirming controller is marked as playing.
                        if (player.controllerNo == 1)
                        {
                            player.playing1 = true;
                        }
                        else
                        {
                            player.playing1 = false;
                        }
                        if (player.controllerNo == 2)
                        {
                            player.playing2 = true;
                        }
                        else
                        {
                            player.playing2 = false;
                        }
                        if (player.controllerNo == 3)
                        {
                            player.playing3 = true;
                        }
                        else
                        {
                            player.playing3 = false;
                        }
                        if (player.controllerNo == 4)
                        {
                            player.playing4 = true;
                        }
                        else
                        {
                            player.playing4 = false;
                        }

                        gameMode = GameMode.Solo;
                        // practiceMode false marks this as a normal run. The level-select path
                        // sets it to true.
                        practiceMode = false;
                        // UpdateReset is called before gameState moves to LoadLevel and before
                        // levelNumber is set.
                        UpdateReset();
                        gameState = GameState.LoadLevel;
                        level.levelNumber = 1;

                        // menuSelection is reset so the next menu that reads it starts on its
                        // first item.
                        menuSelection = 1;

                        // Fade in
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }

                // Practice - Hard mode
                if (menuSelection == 2)
                {
                    // The second item leads to the level list with practiceMode on, and it is
                    // available only in the full game.
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // If trial 
                        if (!trialMode)
                        {
                            gameMode = GameMode.Solo;
                            // practiceMode is raised before UpdateReset and the move to
                            // LevelSelect. A Back from the level select clears it again.
                            practiceMode = true; 
                            UpdateReset();
                            gameState = GameState.LevelSelect;
                            // Only a placeholder until a level is chosen, which overwrites it with
                            // the cursor position.
                            level.levelNumber = 1;

                            menuSelection = 1;

                            // Fade in
                            fadeIn = 250;
                            fadeInDelay = 0.5f;
                        }
                        else
                        {
                            // Trial players get UpdateFullGameOnly, and the screen stays on the
                            // practice select.
                            UpdateFullGameOnly();
                        }
                    }
                }

                // Back
                if (player.gamePadState.Buttons.B == ButtonState.Pressed && player.lastGamePadState.Buttons.B == ButtonState.Released ||
                    player.gamePadState.Buttons.Back == ButtonState.Pressed && player.lastGamePadState.Buttons.Back == ButtonState.Released ||
                    keyboardState.IsKeyDown(Keys.Escape) && lastKeyboardState.IsKeyUp(Keys.Escape))
                {
                    // Sound
                    soundBank.PlayCue("select");

                    // Back returns one level up, to the mode select, rather than to the main menu.
                    menuSelection = 1;
                    gameState = GameState.ModeSelect;

                    // Fade in
                    fadeIn = 250;
                    fadeInDelay = 0.5f;
                }
            }
        }

        /// <summary>
        /// Updates the level select.
        /// </summary>
        protected void UpdateLevelSelect(GameTime gameTime)
        {
            // Move menu background      
            menuBackgroundCtrl.SetMoveLeftRight();
            // The background is stepped here before the fade gate, as on the other screens.
            menuBackgroundCtrl.Update(gameTime);
            menuBackgroundCtrl.StartMoving(); 
            
            // Wait till fadein is finished
            if (fadeIn < 150)
            {
                // Move cursor up
                if (player.gamePadState.DPad.Up == ButtonState.Pressed && player.lastGamePadState.DPad.Up == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y > 0.5f && player.lastGamePadState.ThumbSticks.Left.Y < 0.5f ||
                    keyboardState.IsKeyDown(Keys.Up) && lastKeyboardState.IsKeyUp(Keys.Up))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    // The cursor here picks a level number directly, with no per-item blocks
                    // below.
                    menuSelection--;
                }

                // Move cursor down
                if (player.gamePadState.DPad.Down == ButtonState.Pressed && player.lastGamePadState.DPad.Down == ButtonState.Released ||
                    player.gamePadState.ThumbSticks.Left.Y < -0.5f && player.lastGamePadState.ThumbSticks.Left.Y > -0.5f ||
                    keyboardState.IsKeyDown(Keys.Down) && lastKeyboardState.IsKeyUp(Keys.Down))
                {
                    // Sound
                    soundBank.PlayCue("move");

                    menuSelection++;
                }

                // Eight levels can be chosen: 0 wraps to 8 and 9 wraps to 1.
                if (menuSelection <= 0)
                {
                    menuSelection = 8;
                }

                if (menuSelection >= 9)
                {
                    // Confirm and Back sit in one plain block that applies whatever the cursor
                    // shows, rather than testing each value.
                    menuSelection = 1;
                }

                {
                    // Level
                    if (player.gamePadState.Buttons.A == ButtonState.Pressed && player.lastGamePadState.Buttons.A == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Enter) && lastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // The playing flags are set from controllerNo, so only the confirming pad
                        // is marked as playing.
                        if (player.controllerNo == 1)
                        {
                            player.playing1 = true;
                        }
                        else
                        {
                            player.playing1 = false;
                        }
                        if (player.controllerNo == 2)
                        {
                            player.playing2 = true;
                        }
                        else
                        {
                            player.playing2 = false;
                        }
                        if (player.controllerNo == 3)
                        {
                            player.playing3 = true;
                        }
                        else
                        {
                            player.playing3 = false;
                        }
                        if (player.controllerNo == 4)
                        {
                            player.playing4 = true;
                        }
                        else
                        {
                            player.playing4 = false;
                        }

                        gameMode = GameMode.Solo;
                        // Every level started from this list is a practice run.
                        practiceMode = true;
                        UpdateReset();
                        gameState = GameState.LoadLevel;
                        // The cursor position becomes the level number, so a cursor on 5 loads
                        // level 5. This must happen before menuSelection is reset on the next
                        // line, or every choice would load level 1.
                        level.levelNumber = (int)menuSelection;

                        // Reset after levelNumber has been copied, so the next menu opens on its
                        // first item.
                        menuSelection = 1;

                        // Fade in
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }

                    // Back
                    if (player.gamePadState.Buttons.B == ButtonState.Pressed && player.lastGamePadState.Buttons.B == ButtonState.Released ||
                        player.gamePadState.Buttons.Back == ButtonState.Pressed && player.lastGamePadState.Buttons.Back == ButtonState.Released ||
                        keyboardState.IsKeyDown(Keys.Escape) && lastKeyboardState.IsKeyUp(Keys.Escape))
                    {
                        // Sound
                        soundBank.PlayCue("select");

                        // Back returns to the practice select and clears practiceMode. Returning
                        // to the list through Hard mode sets it again.
                        menuSelection = 1;
                        gameState = GameState.PracticeSelect;
                        // Clearing practiceMode here means a later Easy or local run does not
                        // start as practice.
                        practiceMode = false;

                        // Fade in
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }
            }
        }
        #endregion
    }
}

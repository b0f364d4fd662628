/*
 * Runs one frame of play inside a level, with separate paths for local games (Solo, LocalMulti),
 * which use the numbered player fields, and network games (SystemLink, Live), where the local
 * player always drives avatar1 and remote peers fill avatars 2 to 4. Each frame it moves avatars
 * from input, adds score, sends local state to peers and reads theirs back, applies lost lives,
 * advances the level and the moving enemies, and plays sound cues. It then handles the end of a
 * level (next level, menus and high scores), applies power-up events, lets the speed decay, picks
 * the camera target, and reacts to pause and leave input. The order matters: avatars move before
 * level.Update reads their positions and bounding boxes, local state is sent before remote state
 * is read, and the previous-frame jump flags are stored only after the jump cues have used them.
 * State is shared through fields such as player, level, networking, movementSpeed, levelPosition
 * and gameState.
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
using EasyStorage;
#endregion

namespace Dodge
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Updates

        /// <summary>
        /// Called with the frame's GameTime, but timing checks use the totalTime field, which this
        /// method never advances. The method can change gameState (LoadLevel, PlayersScreen,
        /// MainMenu, Purchase, LevelSelect, LevelCancel). The rest of this frame still runs after
        /// such a change, because no branch returns early.
        /// </summary>
        protected void UpdateGameActive(GameTime gameTime)
        {
            // Set to true at the start of every frame and never cleared in this method, so every
            // input and avatar update below gets true.
            controlAvatar = true;

            // level still active
            if (level.completed == false)
            {
                // avatar control
                controlAvatar = true;

                // single player - update avatar
                if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
                {
                    // A local slot moves and scores only while that player is playing and has
                    // lives left. At zero lives the avatar is no longer updated here, and its
                    // score stops growing.
                    if (player.playing1 == true && player.lives1 > 0)
                    {
                        // Each slot reads its own pad's current and previous state, but all slots
                        // share the one keyboard state.
                        input1.Update(player.gamePadState1, player.lastGamePadState1, keyboardState, lastKeyboardState, controlAvatar);
                        // Direction and jump come from the input just updated. The static and
                        // moving enemy positions and types are passed in, and the false flag and
                        // blankAvatarDescription mark the avatar as local, unlike the remote
                        // slots, which pass true and the peer's description.
                        avatar1.Update(gameTime, totalTime, player.gamer1, player.name1, controlAvatar, heightMapInfo, input1.AvatarDirection, movementSpeed, input1.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        // Score grows by 0.05 times the level number on every call. On level 4
                        // that is 0.2 per call, so 100 calls add 20 points. The score stays a
                        // float until it is cast to int for high scores.
                        player.score1 += 0.05f * level.levelNumber;
                    }
                    if (player.playing2 == true && player.lives2 > 0)
                    {
                        input2.Update(player.gamePadState2, player.lastGamePadState2, keyboardState, lastKeyboardState, controlAvatar);
                        avatar2.Update(gameTime, totalTime, player.gamer2, player.name2, controlAvatar, heightMapInfo, input2.AvatarDirection, movementSpeed, input2.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        player.score2 += 0.05f * level.levelNumber;
                    }
                    if (player.playing3 == true && player.lives3 > 0)
                    {
                        input3.Update(player.gamePadState3, player.lastGamePadState3, keyboardState, lastKeyboardState, controlAvatar);
                        avatar3.Update(gameTime, totalTime, player.gamer3, player.name3, controlAvatar, heightMapInfo, input3.AvatarDirection, movementSpeed, input3.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        player.score3 += 0.05f * level.levelNumber;
                    }
                    if (player.playing4 == true && player.lives4 > 0)
                    {
                        input4.Update(player.gamePadState4, player.lastGamePadState4, keyboardState, lastKeyboardState, controlAvatar);
                        avatar4.Update(gameTime, totalTime, player.gamer4, player.name4, controlAvatar, heightMapInfo, input4.AvatarDirection, movementSpeed, input4.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        player.score4 += 0.05f * level.levelNumber;
                    }
                }

                // network - update avatar and game
                if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                {
                    // The remote-slot fields are reset every frame and filled again by the gamer
                    // loop below. A slot that no peer fills this frame reads as unassigned, with
                    // name " ", no picture, 3 lives and score 0. The Region and LastLives fields
                    // are not reset here, so they keep older values.
                    networkPlayer2Assigned = false;
                    networkPlayer3Assigned = false;
                    networkPlayer4Assigned = false;
                    networkPlayer2Name = " ";
                    networkPlayer3Name = " ";
                    networkPlayer4Name = " ";
                    networkPlayer2Picture = null;
                    networkPlayer3Picture = null;
                    networkPlayer4Picture = null;
                    networkPlayer1Talking = false;
                    networkPlayer2Talking = false;
                    networkPlayer3Talking = false;
                    networkPlayer4Talking = false;
                    networkPlayer2Lives = 3;
                    networkPlayer3Lives = 3;
                    networkPlayer4Lives = 3;
                    networkPlayer2Score = 0;
                    networkPlayer3Score = 0;
                    networkPlayer4Score = 0;

                    // In network modes the local player always uses input1 and avatar1, whichever
                    // controller they hold. controllerNo only chooses which pad state is read, and
                    // name, gamer, lives and score come from the unnumbered player fields.
                    if (player.controllerNo == 1 && player.lives > 0)
                    {
                        input1.Update(player.gamePadState1, player.lastGamePadState1, keyboardState, lastKeyboardState, controlAvatar);
                        avatar1.Update(gameTime, totalTime, player.gamer, player.name, controlAvatar, heightMapInfo, input1.AvatarDirection, movementSpeed, input1.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        player.score += 0.05f * level.levelNumber;
                    }
                    if (player.controllerNo == 2 && player.lives > 0)
                    {
                        input1.Update(player.gamePadState2, player.lastGamePadState2, keyboardState, lastKeyboardState, controlAvatar);
                        avatar1.Update(gameTime, totalTime, player.gamer, player.name, controlAvatar, heightMapInfo, input1.AvatarDirection, movementSpeed, input1.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        player.score += 0.05f * level.levelNumber;
                    }
                    if (player.controllerNo == 3 && player.lives > 0)
                    {
                        input1.Update(player.gamePadState3, player.lastGamePadState3, keyboardState, lastKeyboardState, controlAvatar);
                        avatar1.Update(gameTime, totalTime, player.gamer, player.name, controlAvatar, heightMapInfo, input1.AvatarDirection, movementSpeed, input1.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        player.score += 0.05f * level.levelNumber;
                    }
                    if (player.controllerNo == 4 && player.lives > 0)
                    {
                        input1.Update(player.gamePadState4, player.lastGamePadState4, keyboardState, lastKeyboardState, controlAvatar);
                        avatar1.Update(gameTime, totalTime, player.gamer, player.name, controlAvatar, heightMapInfo, input1.AvatarDirection, movementSpeed, input1.AvatarJump, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, false, blankAvatarDescription);
                        player.score += 0.05f * level.levelNumber;
                    }

                    // The local state goes out before remote data is read, so peers get this
                    // frame's position, lives, score, level and power-up flags. Lives and level
                    // number are cast to short to fit the message, and the score to int.
                    networking.UpdateGame(totalTime, player.name, avatar1.Description, avatar1.Position, input1.AvatarDirection, avatar1.jumping, (short)player.lives, (int)player.score, (short)level.levelNumber, levelPosition, movementSpeed, level.invicibleUpHit, level.lifeUpHit, level.scoreUpHit, level.speedUpHit);

                    // With no session, no remote data is read, so slots 2 to 4 keep the defaults
                    // set above, and the host checks and score saving below are skipped.
                    if (networking.networkSession != null)
                    {
                        // The scores are saved after the loop, once every slot is filled again.
                        bool hostLeft = false;
                        // Remote gamers take slots 2, 3 and 4 in the order AllGamers lists them,
                        // with the first free slot going to each remote gamer in turn. Local
                        // gamers never take a slot, and any remote gamer after the third gets no
                        // slot but still passes through the power-up and host checks.
                        foreach (NetworkGamer gamer in networking.networkSession.AllGamers)
                        {
                            // Each gamer's Tag must hold a NetworkData, because its fields are
                            // read below. For the local gamer the only value read is IsTalking.
                            NetworkData netGamer = gamer.Tag as NetworkData;
                            if (gamer.IsLocal == true)
                            {
                                // Local talking state comes straight from the gamer object, while
                                // remote talking state comes from the gamerTalking value each peer
                                // sends.
                                networkPlayer1Talking = gamer.IsTalking;
                            }
                            if (networkPlayer2Assigned == false && gamer.IsLocal == false)
                            {
                                // Within 300 units (3D distance) the avatar moves 10% of the gap
                                // toward the received X and Z each frame. Farther away it jumps
                                // straight there. For example, X 100 with received X 200 becomes
                                // 110, then 119. Only X and Z are taken from the peer.
                                if (Vector3.Distance(avatar2.Position, netGamer.avatarPositionData) < 300)
                                {
                                    avatar2.Position.X = MathHelper.Lerp(avatar2.Position.X, netGamer.avatarPositionData.X, 0.1f);
                                    avatar2.Position.Z = MathHelper.Lerp(avatar2.Position.Z, netGamer.avatarPositionData.Z, 0.1f);
                                }
                                else
                                {
                                    avatar2.Position.X = netGamer.avatarPositionData.X;
                                    avatar2.Position.Z = netGamer.avatarPositionData.Z;
                                }

                                // Copies the peer's profile and status into slot 2 for display and
                                // for the lives-lost check further down. Marking the slot assigned
                                // stops the next remote gamer from taking it.
                                networkPlayer2Name = netGamer.gamerName;
                                networkPlayer2Picture = netGamer.gamerPicture;
                                networkPlayer2Region = netGamer.gamerRegion;
                                networkPlayer2Talking = netGamer.gamerTalking;
                                networkPlayer2Lives = netGamer.livesData;
                                networkPlayer2Score = netGamer.scoreData;
                                networkPlayer2Assigned = true;
                                // The remote avatar moves using the direction and jump state the
                                // peer sent. The true flag and the peer's avatar description mark
                                // it as remote, while the local player.gamer is still passed.
                                avatar2.Update(gameTime, totalTime, player.gamer, networkPlayer2Name, controlAvatar, heightMapInfo, netGamer.avatarDirectionData, movementSpeed, netGamer.avatarJumpingData, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, true, netGamer.gamerAvatarDescription);
                            }
                            else if (networkPlayer3Assigned == false && gamer.IsLocal == false)
                            {
                                // Same smoothing as slot 2: a lerp of 10% per frame under 300
                                // units, otherwise a direct jump to the received X and Z.
                                if (Vector3.Distance(avatar3.Position, netGamer.avatarPositionData) < 300)
                                {
                                    avatar3.Position.X = MathHelper.Lerp(avatar3.Position.X, netGamer.avatarPositionData.X, 0.1f);
                                    avatar3.Position.Z = MathHelper.Lerp(avatar3.Position.Z, netGamer.avatarPositionData.Z, 0.1f);
                                }
                                else
                                {
                                    avatar3.Position.X = netGamer.avatarPositionData.X;
                                    avatar3.Position.Z = netGamer.avatarPositionData.Z;
                                }

                                // Fills slot 3 for the second remote gamer in AllGamers order this
                                // frame.
                                networkPlayer3Name = netGamer.gamerName;
                                networkPlayer3Picture = netGamer.gamerPicture;
                                networkPlayer3Region = netGamer.gamerRegion;
                                networkPlayer3Talking = netGamer.gamerTalking;
                                networkPlayer3Lives = netGamer.livesData;
                                networkPlayer3Score = netGamer.scoreData;
                                networkPlayer3Assigned = true;
                                avatar3.Update(gameTime, totalTime, player.gamer, networkPlayer3Name, controlAvatar, heightMapInfo, netGamer.avatarDirectionData, movementSpeed, netGamer.avatarJumpingData, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, true, netGamer.gamerAvatarDescription);
                            }
                            else if (networkPlayer4Assigned == false && gamer.IsLocal == false)
                            {
                                // Same smoothing rule for slot 4.
                                if (Vector3.Distance(avatar4.Position, netGamer.avatarPositionData) < 300)
                                {
                                    avatar4.Position.X = MathHelper.Lerp(avatar4.Position.X, netGamer.avatarPositionData.X, 0.1f);
                                    avatar4.Position.Z = MathHelper.Lerp(avatar4.Position.Z, netGamer.avatarPositionData.Z, 0.1f);
                                }
                                else
                                {
                                    avatar4.Position.X = netGamer.avatarPositionData.X;
                                    avatar4.Position.Z = netGamer.avatarPositionData.Z;
                                }

                                // Fills slot 4 for the third remote gamer. Any later remote gamer
                                // is skipped by all three branches.
                                networkPlayer4Name = netGamer.gamerName;
                                networkPlayer4Picture = netGamer.gamerPicture;
                                networkPlayer4Region = netGamer.gamerRegion;
                                networkPlayer4Talking = netGamer.gamerTalking;
                                networkPlayer4Lives = netGamer.livesData;
                                networkPlayer4Score = netGamer.scoreData;
                                networkPlayer4Assigned = true;
                                avatar4.Update(gameTime, totalTime, player.gamer, networkPlayer4Name, controlAvatar, heightMapInfo, netGamer.avatarDirectionData, movementSpeed, netGamer.avatarJumpingData, enemyStatic.Positions, enemyStatic.objectType, enemyMoving.Positions, enemyMoving.objectType, true, netGamer.gamerAvatarDescription);
                            }

                            // player-up hit
                            if (gamer.IsLocal == false)
                            {
                                // don't use warp zone
                                if (levelPosition > 250)
                                {
                                    // Power-up sync applies only past levelPosition 250 and only
                                    // when the peer reports the same level number. Peer flags are
                                    // merged in with OR: a true from the peer sets the local flag,
                                    // but a peer can never clear one. The loop runs over the local
                                    // list's length, so extra peer entries are ignored and a
                                    // shorter peer list leaves the remaining local flags alone.
                                    // For example, local [F,F,F] and peer [T,F] give [T,F,F].
                                    if (netGamer.invicibleUpHitData != null)
                                    {
                                        if (level.levelNumber == netGamer.levelNoData)
                                        {
                                            for (int i = 0; i < level.invicibleUpHit.Count; i++)
                                            {
                                                if (netGamer.invicibleUpHitData.Count > i)
                                                {
                                                    if (netGamer.invicibleUpHitData[i] == true)
                                                    {
                                                        level.invicibleUpHit[i] = true;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Same one-way merge for the life power-up flags.
                                    if (netGamer.lifeUpHitData != null)
                                    {
                                        if (level.levelNumber == netGamer.levelNoData)
                                        {
                                            for (int i = 0; i < level.lifeUpHit.Count; i++)
                                            { 
                                                if (netGamer.lifeUpHitData.Count > i)
                                                {
                                                    if (netGamer.lifeUpHitData[i] == true)
                                                    {
                                                        level.lifeUpHit[i] = true;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Same one-way merge for the score power-up flags.
                                    if (netGamer.scoreUpHitData != null)
                                    {
                                        if (level.levelNumber == netGamer.levelNoData)
                                        {
                                            for (int i = 0; i < level.scoreUpHit.Count; i++)
                                            {
                                                if (netGamer.scoreUpHitData.Count > i)
                                                {
                                                    if (netGamer.scoreUpHitData[i] == true)
                                                    {
                                                        level.scoreUpHit[i] = true;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Same one-way merge for the speed power-up flags.
                                    if (netGamer.speedUpHitData != null)
                                    {
                                        if (level.levelNumber == netGamer.levelNoData)
                                        {
                                            for (int i = 0; i < level.speedUpHit.Count; i++)
                                            {
                                                if (netGamer.speedUpHitData.Count > i)
                                                {
                                                    if (netGamer.speedUpHitData[i] == true)
                                                    {
                                                        level.speedUpHit[i] = true;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }

                            // non-host - keep in sync with host level number and position
                            if (gamer.IsHost == true && gamer.IsLocal == false)
                            {
                                // host has left the game
                                if (netGamer.hostLevelNoData == 0)
                                {
                                    // A host level number of 0 means the host has left. The level
                                    // number is reset and play moves to the players screen, while
                                    // the scores are saved after the loop so every slot is filled
                                    // first.
                                    hostLeft = true;
                                    level.levelNumber = 0;
                                    gameState = GameState.PlayersScreen;
                                }

                                // host still in the game
                                if (netGamer.hostLevelNoData > 0)
                                {
                                    // host level info recieved and synchronised
                                    if (netGamer.hostUpdated == true && netGamer.hostLevelNoData == level.levelNumber && totalTime > level.finishTime + 8f)
                                    {
                                        // Runs only when the host's data is marked fresh, the host
                                        // is on the same level, and more than 8 seconds have
                                        // passed since level.finishTime. The local avatar jumps to
                                        // the host's level position if it is over 200 units behind
                                        // or over 300 ahead. For example, with the host at 1000, a
                                        // local Z of 750 (gap 250) jumps, but 1250 (gap -250) does
                                        // not.
                                        if (netGamer.levelPositionData - avatar1.Position.Z > 200 || netGamer.levelPositionData - avatar1.Position.Z < -300)
                                        {
                                            avatar1.Position.Z = netGamer.levelPositionData;
                                        }
                                        // While these conditions hold, the host's speed replaces
                                        // the local value, overriding local power-ups and decay
                                        // from earlier frames.
                                        movementSpeed = netGamer.movementSpeedData;
                                    }

                                    // host on different level
                                    if (netGamer.hostLevelNoData != level.levelNumber)
                                    {
                                        // The client adopts the host's level, wrapping to 1 past
                                        // the last level (with a last level of 20, host level 21
                                        // becomes 1), and reloads.
                                        level.levelNumber = netGamer.hostLevelNoData;
                                        if (level.levelNumber > level.lastLevelNumber)
                                        {
                                            level.levelNumber = 1;
                                        }
                                        gameState = GameState.LoadLevel;
                                    }
                                }
                                // Cleared after the host's data is read, so the position and speed
                                // correction runs again only once hostUpdated is set to true
                                // again.
                                netGamer.hostUpdated = false;
                            }
                        }
                        // host has left the game
                        if (hostLeft)
                        {
                            // All four slots are recorded to the mode's table, local score first.
                            // An empty slot adds the default name " " with score 0.
                            if (gameMode == Game1.GameMode.SystemLink)
                            {
                                linkHighScores.AddNewScore(player.name, (int)player.score);
                                linkHighScores.AddNewScore(networkPlayer2Name, networkPlayer2Score);
                                linkHighScores.AddNewScore(networkPlayer3Name, networkPlayer3Score);
                                linkHighScores.AddNewScore(networkPlayer4Name, networkPlayer4Score);
                                SaveGame();
                            }
                            if (gameMode == Game1.GameMode.Live)
                            {
                                liveHighScores.AddNewScore(player.name, (int)player.score);
                                liveHighScores.AddNewScore(networkPlayer2Name, networkPlayer2Score);
                                liveHighScores.AddNewScore(networkPlayer3Name, networkPlayer3Score);
                                liveHighScores.AddNewScore(networkPlayer4Name, networkPlayer4Score);
                                SaveGame();
                            }
                        }
                    }
                }

                // lives lost
                if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
                {
                    // The avatar raises liveLost, and this block handles it once: it plays the hit
                    // cue, removes one life, clears the flag and vibrates that player's pad. The
                    // lives > 0 guard keeps lives from going below zero.
                    if (avatar1.liveLost == true && player.lives1 > 0)
                    {
                        soundBank.PlayCue("hit");
                        player.lives1--;
                        avatar1.liveLost = false;
                        vibration.SetVibration(totalTime, 1, .5f, 1f);
                    }
                    if (avatar2.liveLost == true && player.lives2 > 0)
                    {
                        soundBank.PlayCue("hit");
                        player.lives2--;
                        avatar2.liveLost = false;
                        vibration.SetVibration(totalTime, 2, .5f, 1f);
                    }
                    if (avatar3.liveLost == true && player.lives3 > 0)
                    {
                        soundBank.PlayCue("hit");
                        player.lives3--;
                        avatar3.liveLost = false;
                        vibration.SetVibration(totalTime, 3, .5f, 1f);
                    }
                    if (avatar4.liveLost == true && player.lives4 > 0)
                    {
                        soundBank.PlayCue("hit");
                        player.lives4--;
                        avatar4.liveLost = false;
                        vibration.SetVibration(totalTime, 4, .5f, 1f);
                    }
                }

                // network
                if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                {
                    // Only the local avatar loses lives here. It vibrates the controller the
                    // player is using, not a fixed index.
                    if (avatar1.liveLost == true && player.lives > 0)
                    {
                        soundBank.PlayCue("hit");
                        player.lives--;
                        avatar1.liveLost = false;
                        vibration.SetVibration(totalTime, player.controllerNo, .5f, 1f);
                    }
                    // A remote life loss shows up as a drop in the received lives since the last
                    // frame. That drop plays the hit cue and sets liveLost for one frame. For
                    // example, 3 then 2 gives the cue, and the next frame at 2 clears it.
                    // LastLives updates only while the slot is assigned.
                    if (networkPlayer2Assigned == true)
                    {
                        if (networkPlayer2Lives < networkPlayer2LastLives)
                        {
                            soundBank.PlayCue("hit");
                            avatar2.liveLost = true;
                        }
                        else
                        {
                            avatar2.liveLost = false;
                        }
                        networkPlayer2LastLives = networkPlayer2Lives;
                    }
                    if (networkPlayer3Assigned == true)
                    {
                        if (networkPlayer3Lives < networkPlayer3LastLives)
                        {
                            soundBank.PlayCue("hit");
                            avatar3.liveLost = true;
                        }
                        else
                        {
                            avatar3.liveLost = false;
                        }
                        networkPlayer3LastLives = networkPlayer3Lives;
                    }
                    if (networkPlayer4Assigned == true)
                    {
                        if (networkPlayer4Lives < networkPlayer4LastLives)
                        {
                            soundBank.PlayCue("hit");
                            avatar4.liveLost = true;
                        }
                        else
                        {
                            avatar4.liveLost = false;
                        }
                        networkPlayer4LastLives = networkPlayer4Lives;
                    }
                }
            }
            // level is over - send data and follow the host's level
            else
            {
                // After the level ends, network modes keep sending local state so peers still get
                // this player's data, including the level number.
                if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                {
                    networking.UpdateGame(totalTime, player.name, avatar1.Description, avatar1.Position, input1.AvatarDirection, avatar1.jumping, (short)player.lives, (int)player.score, (short)level.levelNumber, levelPosition, movementSpeed, level.invicibleUpHit, level.lifeUpHit, level.scoreUpHit, level.speedUpHit);
                }
                if (networking.networkSession != null)
                {
                    foreach (NetworkGamer gamer in networking.networkSession.AllGamers)
                    {
                        NetworkData netGamer = gamer.Tag as NetworkData;

                        // host level has changed - resynchronise to host level number
                        if (gamer.IsHost == true && gamer.IsLocal == false)
                        {
                            // Only a positive host level that differs from the local one triggers
                            // a reload. A host value of 0 is not acted on in this branch, unlike
                            // the active-level path above.
                            if (netGamer.hostLevelNoData > 0 && netGamer.hostLevelNoData != level.levelNumber)
                            {
                                level.levelNumber = netGamer.hostLevelNoData;
                                if (level.levelNumber > level.lastLevelNumber)
                                {
                                    level.levelNumber = 1;
                                }
                                gameState = GameState.LoadLevel;
                            }
                        }
                    }
                }
            }


            // scrolling level - update level
            if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
            {
                // The level gets each slot's playing flag, lives, position and bounding box. The
                // final true marks a local game, and the network call below passes false.
                level.Update(gameTime, totalTime, player.playing1, player.playing2, player.playing3, player.playing4, player.lives1, player.lives2, player.lives3, player.lives4, avatar1.Position, avatar2.Position, avatar3.Position, avatar4.Position, avatar1.BoundingBox, avatar2.BoundingBox, avatar3.BoundingBox, avatar4.BoundingBox, true);
                // Later slots overwrite earlier ones, so levelPosition follows the
                // highest-numbered living player. With players 1 and 3 alive it uses avatar3's Z.
                // If nobody is alive it keeps last frame's value.
                if (player.playing1 == true && player.lives1 > 0)
                {
                    levelPosition = avatar1.Position.Z;
                }
                if (player.playing2 == true && player.lives2 > 0)
                {
                    levelPosition = avatar2.Position.Z;
                }
                if (player.playing3 == true && player.lives3 > 0)
                {
                    levelPosition = avatar3.Position.Z;
                }
                if (player.playing4 == true && player.lives4 > 0)
                {
                    levelPosition = avatar4.Position.Z;
                }
                // Once the level is completed, invulnerability is cleared on every frame, so a
                // power-up cannot carry over.
                if (level.completed == true)
                {
                    avatar1.invulnerable = false;
                    avatar2.invulnerable = false;
                    avatar3.invulnerable = false;
                    avatar4.invulnerable = false;
                }
                // Moving enemies stay still for the first 3 seconds after level.startTime and then
                // advance based on levelPosition.
                if (totalTime > level.startTime + 3f)
                {
                    enemyMoving.Update(levelPosition);
                }
            }

            // network - update level
            if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
            {
                // The local slot is always passed as playing. Remote slots count as playing only
                // while assigned, and their lives are the values received.
                level.Update(gameTime, totalTime, true, networkPlayer2Assigned, networkPlayer3Assigned, networkPlayer4Assigned, player.lives, networkPlayer2Lives, networkPlayer3Lives, networkPlayer4Lives, avatar1.Position, avatar2.Position, avatar3.Position, avatar4.Position, avatar1.BoundingBox, avatar2.BoundingBox, avatar3.BoundingBox, avatar4.BoundingBox, false);
                // While the local player has lives, the level follows avatar1. Otherwise slots are
                // checked from 4 down to 2, so the lowest-numbered living remote player wins. With
                // remotes 3 and 4 alive it uses avatar3.
                if (player.lives > 0)
                {
                    levelPosition = avatar1.Position.Z;
                }
                else
                {
                    if (networkPlayer4Assigned && networkPlayer4Lives > 0)
                    {
                        levelPosition = avatar4.Position.Z;
                    }
                    if (networkPlayer3Assigned && networkPlayer3Lives > 0)
                    {
                        levelPosition = avatar3.Position.Z;
                    }
                    if (networkPlayer2Assigned && networkPlayer2Lives > 0)
                    {
                        levelPosition = avatar2.Position.Z;
                    }
                }
                // Same end-of-level clearing of invulnerability as in local play.
                if (level.completed == true)
                {
                    avatar1.invulnerable = false;
                    avatar2.invulnerable = false;
                    avatar3.invulnerable = false;
                    avatar4.invulnerable = false;
                }
                // Same 3-second delay before moving enemies start.
                if (totalTime > level.startTime + 3f)
                {
                    enemyMoving.Update(levelPosition);
                }
            }

            // play victory/fail cues
            if (level.completed == true && totalTime < (level.finishTime + 1f))
            {
                // The condition holds on every call until one second after level.finishTime, so
                // PlayCue runs on each of those calls. The fail cue below works the same way.
                soundBank.PlayCue("victory");
            }
            if (level.failed == true && totalTime < (level.finishTime + 1f))
            {
                soundBank.PlayCue("fail");
            }

            // play enemy moving cues
            if (totalTime > level.startTime + 3f)
            {
                // A cue plays only when an enemy's moving flag has turned on since the last frame:
                // true now and false in lastObjectMoving.
                for (int i = 0; i < enemyMoving.objectMoving.Count; i++)
                {
                    if (enemyMoving.objectMoving[i] == true && enemyMoving.lastObjectMoving[i] == false)
                    {
                        // cow cue
                        if (enemyMoving.objectType[i] == 1)
                        {
                            // The cue depends on objectType. Types outside 1 to 9 play nothing.
                            soundBank.PlayCue("moo");
                        }
                        // rocket cue
                        if (enemyMoving.objectType[i] == 2)
                        {
                            soundBank.PlayCue("rocket");
                        }
                        // spinning helicopter cue
                        if (enemyMoving.objectType[i] == 3)
                        {
                            soundBank.PlayCue("rotor");
                        }
                        // flying helicopter cue
                        if (enemyMoving.objectType[i] == 4)
                        {
                            // Types 4, 5 and 9 share the pop3 cue, and types 2 and 7 share the
                            // rocket cue.
                            soundBank.PlayCue("pop3");
                        }
                        // hot air balloon cue
                        if (enemyMoving.objectType[i] == 5)
                        {
                            soundBank.PlayCue("pop3");
                        }
                        // bomb cue
                        if (enemyMoving.objectType[i] == 6)
                        {
                            // Bombs use drop, and mini-bombs (type 8) use the shorter dropShort.
                            soundBank.PlayCue("drop");
                        }
                        // guided missile cue
                        if (enemyMoving.objectType[i] == 7)
                        {
                            soundBank.PlayCue("rocket");
                        }
                        // mini-bomb cue
                        if (enemyMoving.objectType[i] == 8)
                        {
                            soundBank.PlayCue("dropShort");
                        }
                        // paratrooper cue
                        if (enemyMoving.objectType[i] == 9)
                        {
                            soundBank.PlayCue("pop3");
                        }
                    }
                }
            }

            // play jumping cues
            if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
            {
                // A jump cue plays only on the frame a jump starts: jumping now and not jumping
                // last frame. It also needs the slot to be playing with lives left.
                if (avatar1.jumping == true && lastAvatar1Jumping == false && player.playing1 == true && player.lives1 > 0)
                {
                    soundBank.PlayCue("jump");
                }
                if (avatar2.jumping == true && lastAvatar2Jumping == false && player.playing2 == true && player.lives2 > 0)
                {
                    soundBank.PlayCue("jump");
                }
                if (avatar3.jumping == true && lastAvatar3Jumping == false && player.playing3 == true && player.lives3 > 0)
                {
                    soundBank.PlayCue("jump");
                }
                if (avatar4.jumping == true && lastAvatar4Jumping == false && player.playing4 == true && player.lives4 > 0)
                {
                    soundBank.PlayCue("jump");
                }
            }
            if (gameMode == Game1.GameMode.Live || gameMode == Game1.GameMode.SystemLink)
            {
                // The local avatar in network play has no lives check here, unlike the remote
                // slots.
                if (avatar1.jumping == true && lastAvatar1Jumping == false)
                {
                    soundBank.PlayCue("jump");
                }
                if (avatar2.jumping == true && lastAvatar2Jumping == false && networkPlayer2Assigned == true && networkPlayer2Lives > 0)
                {
                    soundBank.PlayCue("jump");
                }
                if (avatar3.jumping == true && lastAvatar3Jumping == false && networkPlayer3Assigned == true && networkPlayer3Lives > 0)
                {
                    soundBank.PlayCue("jump");
                }
                if (avatar4.jumping == true && lastAvatar4Jumping == false && networkPlayer4Assigned == true && networkPlayer4Lives > 0)
                {
                    soundBank.PlayCue("jump");
                }
            }
            // The previous-frame jump flags are saved only after every jump cue check has read
            // them. Saving them earlier would make every rising-edge test fail.
            lastAvatar1Jumping = avatar1.jumping;
            lastAvatar2Jumping = avatar2.jumping;
            lastAvatar3Jumping = avatar3.jumping;
            lastAvatar4Jumping = avatar4.jumping;

            // level finished - update level, high score, gameState
            if (level.finish == true)
            {
                // Only local games or the network host act on level.finish. A non-host client
                // leaves the flag as it is and follows the host through the level sync above.
                if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti || networking.networkHostLocal == true)
                {
                    // Both flags are cleared, so this end-of-level handling runs once per finished
                    // level.
                    level.started = false;
                    level.finish = false;

                    // trial mode
                    if (trialMode == true)
                    {
                        // In trial mode, completing a level goes to the purchase screen without
                        // saving scores. Failing records every playing player in the solo table
                        // and returns to the main menu.
                        menuSelection = 1f;
                        if (level.completed == true)
                        {
                            gameState = GameState.Purchase;
                        }
                        else
                        {
                            menuSelection = 1f;
                            gameState = GameState.MainMenu;
                            if (player.playing1 == true)
                            {
                                // Scores are cast to int, which drops the fraction: 1234.9 is
                                // recorded as 1234.
                                soloHighScores.AddNewScore(player.name1, (int)player.score1);
                            }
                            if (player.playing2 == true)
                            {
                                soloHighScores.AddNewScore(player.name2, (int)player.score2);
                            }
                            if (player.playing3 == true)
                            {
                                soloHighScores.AddNewScore(player.name3, (int)player.score3);
                            }
                            if (player.playing4 == true)
                            {
                                soloHighScores.AddNewScore(player.name4, (int)player.score4);
                            }
                            SaveGame();
                        }
                    }

                    // full game
                    else
                    {
                        // level completed
                        if (level.completed == true)
                        {
                            // non-playtest - play next level
                            if (practiceMode == false)
                            {
                                // Moves to the next level, wrapping back to 1 after
                                // lastLevelNumber.
                                level.levelNumber++;
                                if (level.levelNumber > level.lastLevelNumber)
                                {
                                    level.levelNumber = 1;
                                }
                                gameState = GameState.LoadLevel;
                            }

                            // playtest - end level
                            else
                            {
                                // A practice run returns to level select without recording any
                                // score.
                                menuSelection = 1f;
                                gameState = GameState.LevelSelect;
                            }
                        }

                        // game over
                        else
                        {
                            // local
                            if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
                            {
                                // A solo game over with practice off writes all playing slots to
                                // the solo table. Practice mode skips scoring.
                                if (gameMode == Game1.GameMode.Solo)
                                {
                                    // non-playtest - return to main menu
                                    if (practiceMode == false)
                                    {
                                        menuSelection = 1f;
                                        gameState = GameState.MainMenu;
                                        if (player.playing1 == true)
                                        {
                                            soloHighScores.AddNewScore(player.name1, (int)player.score1);
                                        }
                                        if (player.playing2 == true)
                                        {
                                            soloHighScores.AddNewScore(player.name2, (int)player.score2);
                                        }
                                        if (player.playing3 == true)
                                        {
                                            soloHighScores.AddNewScore(player.name3, (int)player.score3);
                                        }
                                        if (player.playing4 == true)
                                        {
                                            soloHighScores.AddNewScore(player.name4, (int)player.score4);
                                        }
                                        SaveGame();
                                    }

                                    // playtest - return to level select
                                    else
                                    {
                                        menuSelection = 1f;
                                        gameState = GameState.LevelSelect;
                                    }
                                }
                                if (gameMode == Game1.GameMode.LocalMulti)
                                {
                                    // Local multiplayer game over always goes to the players
                                    // screen and records to the multi table, whatever the practice
                                    // setting.
                                    gameState = GameState.PlayersScreen;
                                    if (player.playing1 == true)
                                    {
                                        multiHighScores.AddNewScore(player.name1, (int)player.score1);
                                    }
                                    if (player.playing2 == true)
                                    {
                                        multiHighScores.AddNewScore(player.name2, (int)player.score2);
                                    }
                                    if (player.playing3 == true)
                                    {
                                        multiHighScores.AddNewScore(player.name3, (int)player.score3);
                                    }
                                    if (player.playing4 == true)
                                    {
                                        multiHighScores.AddNewScore(player.name4, (int)player.score4);
                                    }
                                    SaveGame();
                                }
                            }

                            // network
                            if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                            {
                                // Only the host records network scores. It writes the local player
                                // and all three remote slots, including empty ones at " " and 0.
                                if (networking.networkHostLocal == true)
                                {
                                    if (gameMode == Game1.GameMode.SystemLink)
                                    {
                                        linkHighScores.AddNewScore(player.name, (int)player.score);
                                        linkHighScores.AddNewScore(networkPlayer2Name, networkPlayer2Score);
                                        linkHighScores.AddNewScore(networkPlayer3Name, networkPlayer3Score);
                                        linkHighScores.AddNewScore(networkPlayer4Name, networkPlayer4Score);
                                        SaveGame();
                                    }
                                    if (gameMode == Game1.GameMode.Live)
                                    {
                                        liveHighScores.AddNewScore(player.name, (int)player.score);
                                        liveHighScores.AddNewScore(networkPlayer2Name, networkPlayer2Score);
                                        liveHighScores.AddNewScore(networkPlayer3Name, networkPlayer3Score);
                                        liveHighScores.AddNewScore(networkPlayer4Name, networkPlayer4Score);
                                        SaveGame();
                                    }
                                    // The host applies the same reset the host-left path uses:
                                    // level number 0 and the players screen.
                                    level.levelNumber = 0;
                                    gameState = GameState.PlayersScreen;
                                }
                            }
                        }
                        // Every full-game outcome restarts the fade. The trial branch leaves the
                        // fade settings alone.
                        fadeIn = 250;
                        fadeInDelay = 0.5f;
                    }
                }
            }

            // POWER UP EVENTS

            // invincible power up
            if (level.invicibleUpEvent == true)
            {
                // Invulnerability is granted to every living avatar and timed from totalTime. In
                // network play, remote avatars are also flagged locally, based on the lives they
                // sent.
                soundBank.PlayCue("powerUp");
                if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
                {
                    if (player.playing1 == true && player.lives1 > 0)
                    {
                        avatar1.invulnerable = true;
                        avatar1.powerUpInvulnerableTime = totalTime;
                    }
                    if (player.playing2 == true && player.lives2 > 0)
                    {
                        avatar2.invulnerable = true;
                        avatar2.powerUpInvulnerableTime = totalTime;
                    }
                    if (player.playing3 == true && player.lives3 > 0)
                    {
                        avatar3.invulnerable = true;
                        avatar3.powerUpInvulnerableTime = totalTime;
                    }
                    if (player.playing4 == true && player.lives4 > 0)
                    {
                        avatar4.invulnerable = true;
                        avatar4.powerUpInvulnerableTime = totalTime;
                    }
                }
                if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                {
                    // Network play flags the local avatar only while it has lives left.
                    if (player.lives > 0)
                    {
                        avatar1.invulnerable = true;
                        avatar1.powerUpInvulnerableTime = totalTime;
                    }
                    if (networkPlayer2Assigned == true && networkPlayer2Lives > 0)
                    {
                        avatar2.invulnerable = true;
                        avatar2.powerUpInvulnerableTime = totalTime;
                    }
                    if (networkPlayer3Assigned == true && networkPlayer3Lives > 0)
                    {
                        avatar3.invulnerable = true;
                        avatar3.powerUpInvulnerableTime = totalTime;
                    }
                    if (networkPlayer4Assigned == true && networkPlayer4Lives > 0)
                    {
                        avatar4.invulnerable = true;
                        avatar4.powerUpInvulnerableTime = totalTime;
                    }
                }
            }

            // life power up
            if (level.lifeUpEvent == true)
            {
                soundBank.PlayCue("powerUp");
                if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
                {
                    if (player.playing1 == true && player.lives1 > 0)
                    {
                        // Adds a life and caps it at 3: 2 becomes 3, and 3 becomes 4 and then 3
                        // again. Players already at 0 get nothing.
                        player.lives1++;
                        player.lives1 = Math.Min(3, player.lives1);
                    }
                    if (player.playing2 == true && player.lives2 > 0)
                    {
                        player.lives2++;
                        player.lives2 = Math.Min(3, player.lives2);
                    }
                    if (player.playing3 == true && player.lives3 > 0)
                    {
                        player.lives3++;
                        player.lives3 = Math.Min(3, player.lives3);
                    }
                    if (player.playing4 == true && player.lives4 > 0)
                    {
                        player.lives4++;
                        player.lives4 = Math.Min(3, player.lives4);
                    }
                }
                if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                {
                    if (player.lives > 0)
                    {
                        // In network play only the local player's lives change. Remote lives come
                        // from their peers.
                        player.lives++;
                        player.lives = Math.Min(3, player.lives);
                    }
                }
            }

            // score power up
            if (level.scoreUpEvent == true)
            {
                soundBank.PlayCue("powerUp");
                if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
                {
                    if (player.playing1 == true && player.lives1 > 0)
                    {
                        // A flat 1000 points to each living player, whatever the level.
                        player.score1 += 1000;
                    }
                    if (player.playing2 == true && player.lives2 > 0)
                    {
                        player.score2 += 1000;
                    }
                    if (player.playing3 == true && player.lives3 > 0)
                    {
                        player.score3 += 1000;
                    }
                    if (player.playing4 == true && player.lives4 > 0)
                    {
                        player.score4 += 1000;
                    }
                }
                if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                {
                    if (player.lives > 0)
                    {
                        // Only the local player's score grows. Peers send their own scores.
                        player.score += 1000;
                    }
                }
            }

            // speed power up
            if (level.speedUpEvent == true)
            {
                soundBank.PlayCue("powerUp");
                // Speed jumps to 3 and then decays each frame below.
                movementSpeed = 3;
            }

            // movementSpeed decay
            movementSpeed -= 0.0025f;
            // Speed drops by 0.0025 per call and never goes below 1.5. Going from 3 down to 1.5
            // takes 600 calls.
            movementSpeed = Math.Max(1.5f, movementSpeed);

            // update camera
            if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
            {
                // Slots are checked from 4 down to 1, so the camera follows the lowest-numbered
                // living player. If nobody is alive, the last target stays.
                if (player.playing4 == true && player.lives4 > 0)
                {
                    cameraAvatarPosition = avatar4.Position;
                    cameraAvatarFacingMatrix = avatar4.FacingMatrix;
                }
                if (player.playing3 == true && player.lives3 > 0)
                {
                    cameraAvatarPosition = avatar3.Position;
                    cameraAvatarFacingMatrix = avatar3.FacingMatrix;
                }
                if (player.playing2 == true && player.lives2 > 0)
                {
                    cameraAvatarPosition = avatar2.Position;
                    cameraAvatarFacingMatrix = avatar2.FacingMatrix;
                }
                if (player.playing1 == true && player.lives1 > 0)
                {
                    cameraAvatarPosition = avatar1.Position;
                    cameraAvatarFacingMatrix = avatar1.FacingMatrix;
                }
            }
            if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
            {
                // The local avatar is checked last, so it wins while alive. Otherwise the
                // lowest-numbered living remote slot is used.
                if (networkPlayer4Assigned == true && networkPlayer4Lives > 0)
                {
                    cameraAvatarPosition = avatar4.Position;
                    cameraAvatarFacingMatrix = avatar4.FacingMatrix;
                }
                if (networkPlayer3Assigned == true && networkPlayer3Lives > 0)
                {
                    cameraAvatarPosition = avatar3.Position;
                    cameraAvatarFacingMatrix = avatar3.FacingMatrix;
                }
                if (networkPlayer2Assigned == true && networkPlayer2Lives > 0)
                {
                    cameraAvatarPosition = avatar2.Position;
                    cameraAvatarFacingMatrix = avatar2.FacingMatrix;
                }
                if (player.lives > 0)
                {
                    cameraAvatarPosition = avatar1.Position;
                    cameraAvatarFacingMatrix = avatar1.FacingMatrix;
                }
            }

            // The last argument is true only when the level is completed and not failed.
            camera.Update(totalTime, cameraAvatarPosition, cameraAvatarFacingMatrix, heightMapInfo, level.completed && level.failed == false);

            // Reads the unnumbered player pad state. Escape appears here and in the pause check
            // below, so in trial mode one Escape press both shows the buy prompt and pauses.
            if (player.gamePadState.Buttons.X == ButtonState.Pressed && player.lastGamePadState.Buttons.X == ButtonState.Released ||
                keyboardState.IsKeyDown(Keys.Escape) && lastKeyboardState.IsKeyUp(Keys.Escape))
            {
                if (trialMode == true)
                {
                    soundBank.PlayCue("select");
                    showBuyGame = true;
                }
            }

            if (player.gamePadState.Buttons.Start == ButtonState.Pressed && player.lastGamePadState.Buttons.Start == ButtonState.Released ||
                player.gamePadState.Buttons.Back == ButtonState.Pressed && player.lastGamePadState.Buttons.Back == ButtonState.Released ||
                keyboardState.IsKeyDown(Keys.Escape) && lastKeyboardState.IsKeyUp(Keys.Escape))
            {
                // A pause press cancels the level in local games. In network games it only raises
                // the leave-screen flag and keeps the game running.
                soundBank.PlayCue("select");
                menuSelection = 1f;
                if (gameMode == Game1.GameMode.Solo || gameMode == Game1.GameMode.LocalMulti)
                {
                    gameState = Game1.GameState.LevelCancel;
                    fadeIn = 250;
                    fadeInDelay = 0.5f;
                }
                if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
                {
                    networkGameLeaveScreen = true; 
                }
            }
            if (gameMode == Game1.GameMode.SystemLink || gameMode == Game1.GameMode.Live)
            {
                // Five seconds after networking.endTime with no session left, play returns to the
                // main menu and the leave screen is dismissed.
                if (networking.networkSession == null && totalTime > networking.endTime + 5)
                {
                    soundBank.PlayCue("select");
                    menuSelection = 1f;
                    gameState = GameState.MainMenu;
                    networkGameLeaveScreen = false;
                    fadeIn = 250;
                    fadeInDelay = 0.5f;
                }
            }
            if (gameMode == Game1.GameMode.Live && player.canPlayOnline == false)
            {
                // Live mode without online permission hands over to UpdateNoOnlinePlay on every
                // frame.
                UpdateNoOnlinePlay();
            }
            if (gameMode == Game1.GameMode.SystemLink && player.gamer == null)
            {
                // System link with no signed-in gamer hands over to UpdateNoSystemLinkPlay.
                UpdateNoSystemLinkPlay();
            }
        }
        #endregion
    }
}

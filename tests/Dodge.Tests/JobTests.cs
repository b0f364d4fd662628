/*
 * Each job is checked end to end by driving Game1 through GameRun.Play with a script and then
 * searching its printed log. Every log line starts with a frame number, so FrameOf finds when a
 * screen, sound cue, message, vibration or marketplace call first appeared. The checks compare
 * these frames to prove order, and the "after" argument limits a search to later lines. Saved high
 * scores are read back from the save folder with XmlSerializer. The network checks prepare extra
 * sessions before the run and dispose of them afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace Dodge.Tests
{
    /// <summary>
    /// One test for each job of the game, each through the real Game1 and a script of commands.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// From the main menu, Enter opens its first item, and the 60 frames let the next menu take
        /// input.
        /// </summary>
        const string ToModeSelect = GameRun.ToMainMenu + "key:Enter\nwait 60\n";

        [Fact]
        public void StartScreenLeadsToMainMenuAndChoosesTheSaveDevice()
        {
            string output = GameRun.Play(GameRun.ToMainMenu);

            // Screen items are joined with " | ", and text items are printed twice in a row, so
            // the expected fragments repeat them.
            int start = GameRun.FrameOf(output, " Press  Start  To | ");
            Assert.True(start > 0);
            Assert.Contains("Begin The Game | Begin The Game | [buttonShadow] | [buttonStart]", output);
            Assert.Contains("Lorderel  2010", output);
            int menu = GameRun.FrameOf(output, "screen: [menuBG] | Main Menu");
            Assert.True(menu > start);
            // The select cue plays on the very frame the main menu first shows.
            Assert.Equal(menu, GameRun.FrameOf(output, "cue select"));
            // Choosing the save device writes test.xml into the single container folder.
            Assert.True(File.Exists(Path.Combine(GameRun.SaveFolder, "test.xml")));
        }

        [Fact]
        public void MainMenuTakesTheKeyboard()
        {
            string output = GameRun.Play(GameRun.ToMainMenu + "key:Down\nkey:Enter\nwait 60\nkey:Escape\nwait 60\nkey:Up\nkey:Enter\nwait 60\n");

            int scores = GameRun.FrameOf(output, "screen: [menuBG] | Solo | Solo | [highScoreBox]");
            // The move cue from the Down key must come before the high-score screen it leads to.
            Assert.True(GameRun.FrameOf(output, "cue move") < scores);
            int menu = GameRun.FrameOf(output, "screen: [menuBG] | Main Menu", scores);
            Assert.True(menu > scores);
            // Passing menu as "after" ignores any earlier Quit Game? screen and checks the one
            // reached from the returned menu.
            Assert.True(GameRun.FrameOf(output, "Quit Game? | Quit Game? | [box] | Yes", menu) > menu);
        }

        [Fact]
        public void LockedModesAskForTheFullGameInTrial()
        {
            // Two locked choices are tried from the mode menus, and each should give the trial
            // message and a marketplace call once.
            string output = GameRun.Play(ToModeSelect + "key:Down\nkey:Enter\nwait 5\nkey:Down\nkey:Down\nA\nwait 5\n");

            Assert.Contains("[padlock]", output);
            // Lines are counted rather than searched, so a repeated message would fail the exact
            // count of two.
            Assert.Equal(2, output.Split('\n').Count(l => l.Contains(" message Full Game Required: This feature is only available in the full game.")));
            Assert.Equal(2, output.Split('\n').Count(l => l.EndsWith(" marketplace")));
            // No lobby screen may open while the game is in trial.
            Assert.DoesNotContain("Lobby", output);
        }

        [Fact]
        public void SoloChallengeRunsLevelOneToItsEnd()
        {
            // 1800 frames are 30 s at 60 frames a second, long enough to finish level one.
            string trial = GameRun.Play(GameRun.ToLevelOne + "wait 1800\n");

            int started = GameRun.FrameOf(trial, "Level  Started");
            Assert.True(started > 0);
            // Exactly four powerUp cues, one for each kind named below.
            Assert.Equal(4, trial.Split('\n').Count(l => l.EndsWith(" cue powerUp")));
            foreach (string powerUp in new[] { "Invincibility", "Life Up", "Score Up", "Speed Up" })
            {
                Assert.True(GameRun.FrameOf(trial, powerUp) > started);
            }
            Assert.Contains("124ft", trial);
            Assert.Contains("| [black] | [glow] | [flare1] | [flare2] | [flare3]", trial);
            int complete = GameRun.FrameOf(trial, "Level  Complete");
            Assert.True(complete > started);
            // The unsteered run reaches the end without a single hit cue.
            Assert.DoesNotContain("cue hit", trial);
            // In trial, finishing level one leads to the unlock offer instead of the next level.
            Assert.True(GameRun.FrameOf(trial, "screen: [menuBG] | Unlock Full Game?", complete) > complete);

            // In the full game the next level follows, longer than the first
            string full = GameRun.Play(GameRun.ToLevelOne + "wait 1800\n", fullGame: true);
            complete = GameRun.FrameOf(full, "Level  Complete");
            Assert.True(GameRun.FrameOf(full, "Level  Started", complete) > complete);
            // The distance shown after the first completion is 131ft, against 124ft in level one.
            Assert.True(GameRun.FrameOf(full, "131ft", complete) > complete);
            Assert.DoesNotContain("Unlock Full Game?", full);
        }

        [Fact]
        public void GameOverEntersTheSoloTable()
        {
            // Steering left runs into obstacles; three hits, each with a hit cue and a vibration
            // line for pad 1, end the game.
            string output = GameRun.Play(GameRun.ToLevelOne + "DPadLeft 12\nwait 1200\nkey:Down\nkey:Enter\nwait 60\n");

            Assert.Equal(3, output.Split('\n').Count(l => l.EndsWith(" cue hit")));
            Assert.Equal(3, output.Split('\n').Count(l => l.EndsWith(" vibration 1 0.5 1")));
            int over = GameRun.FrameOf(output, "Game  Over");
            Assert.True(over > 0);
            int menu = GameRun.FrameOf(output, "Main Menu", over);
            Assert.True(menu > over);
            SaveData saved = Load(Path.Combine(GameRun.SaveFolder, "highScores.xml"));
            Assert.Equal("Gamer1", saved.soloPlayersNames[0]);
            Assert.True(saved.soloPlayersScores[0] > 0);
            // Back at the menu, the solo table shows Gamer1 first with the score read from the
            // saved file.
            Assert.True(GameRun.FrameOf(output, "1st | 1st | Gamer1 | Gamer1 | " + saved.soloPlayersScores[0], menu) > menu);

            // A new start loads the table back
            string restart = GameRun.Play(GameRun.ToMainMenu + "key:Down\nkey:Enter\nwait 5\n", keepSaves: true);
            Assert.Contains("screen: [menuBG] | Solo | Solo | [highScoreBox] | [SideButtonLeft] | [SideButtonRight] | 1st | 1st | Gamer1 | Gamer1 | " + saved.soloPlayersScores[0] + " | ", restart);
        }

        [Fact]
        public void HighScoreTablesSwitchAndLoadAfterARestart()
        {
            // This first run only creates the save folder, so highScores.xml can be written into
            // it before the next run.
            GameRun.Play(GameRun.ToMainMenu);
            SaveData saved = new SaveData();
            saved.soloPlayersNames = Enumerable.Repeat("Solo Ace", 20).ToList();
            // Twenty descending scores per table, so the solo table runs from 900 down to 881 in
            // 20th place.
            saved.soloPlayersScores = Enumerable.Range(0, 20).Select(i => 900 - i).ToList();
            saved.multiPlayersNames = Enumerable.Repeat("Multi Ace", 20).ToList();
            saved.multiPlayersScores = Enumerable.Range(0, 20).Select(i => 800 - i).ToList();
            saved.livePlayersNames = Enumerable.Repeat("Live Ace", 20).ToList();
            saved.livePlayersScores = Enumerable.Range(0, 20).Select(i => 700 - i).ToList();
            saved.linkPlayersNames = Enumerable.Repeat("Link Ace", 20).ToList();
            saved.linkPlayersScores = Enumerable.Range(0, 20).Select(i => 600 - i).ToList();
            using (FileStream stream = File.Create(Path.Combine(GameRun.SaveFolder, "highScores.xml")))
            {
                new XmlSerializer(typeof(SaveData)).Serialize(stream, saved);
            }

            // One DPadRight step shows the multiplayer table, and two DPadLeft steps then reach
            // the system link table.
            string output = GameRun.Play(GameRun.ToMainMenu + "key:Down\nkey:Enter\nwait 60\nDPadRight\nwait 5\nDPadLeft\nDPadLeft\nwait 5\n", keepSaves: true);

            int solo = GameRun.FrameOf(output, "screen: [menuBG] | Solo | Solo | [highScoreBox]");
            // FrameOf needs a frame greater than "after", so solo - 1 lets a match on the solo
            // frame itself count.
            Assert.Equal(solo, GameRun.FrameOf(output, "1st | 1st | Solo Ace | Solo Ace | 900 | 900 | 2nd", solo - 1));
            Assert.Equal(solo, GameRun.FrameOf(output, "20th | 20th | Solo Ace | Solo Ace | 881 | 881", solo - 1));
            int multi = GameRun.FrameOf(output, "screen: [menuBG] | Multiplayer | Multiplayer | [highScoreBox] | [SideButtonLeft] | [SideButtonRight] | 1st | 1st | Multi Ace | Multi Ace | 800");
            Assert.True(multi > solo);
            int link = GameRun.FrameOf(output, "screen: [menuBG] | System Link | System Link | [highScoreBox] | [SideButtonLeft] | [SideButtonRight] | 1st | 1st | Link Ace | Link Ace | 600");
            Assert.True(link > multi);
        }

        [Fact]
        public void CancellingALevelGoesBackToPlayOrToTheMenu()
        {
            // The Cancel Level? dialog is first left back into play, then opened again and
            // confirmed, which leads to the main menu.
            string output = GameRun.Play(GameRun.ToLevelOne + "wait 100\nStart\nwait 60\nkey:Down\nkey:Enter\nwait 60\nBack\nwait 60\nA\nwait 10\n");

            int cancel = GameRun.FrameOf(output, "screen: [menuBG] | Cancel Level? | Cancel Level? | [box] | Yes | Yes | Return To Menu");
            Assert.True(cancel > 0);
            int play = GameRun.FrameOf(output, "Distance Remaining", cancel);
            Assert.True(play > cancel);
            int again = GameRun.FrameOf(output, "Cancel Level?", play);
            Assert.True(again > play);
            Assert.True(GameRun.FrameOf(output, "screen: [menuBG] | Main Menu", again) > again);
            // Cancelling a level must never call the marketplace.
            Assert.DoesNotContain("marketplace", output);
        }

        [Fact]
        public void BuyingShowsTheMarketplaceAndTheGameStaysInTrial()
        {
            string output = GameRun.Play(GameRun.ToMainMenu + "key:Down\nkey:Down\nkey:Enter\nwait 10\n" +
                "key:Up\nkey:Up\nkey:Enter\nwait 60\nkey:Enter\nwait 60\nkey:Enter\nwait 60\nX\nwait 10\n");

            // Exactly two marketplace calls: one from the menus and one from X during play.
            string[] marketplace = output.Split('\n').Where(l => l.EndsWith(" marketplace")).ToArray();
            Assert.Equal(2, marketplace.Length);
            int inPlay = GameRun.FrameOf(output, "Distance Remaining");
            Assert.True(GameRun.FrameOf(output, "marketplace", inPlay) > inPlay);
            // After the second call the unlock prompt is still drawn, so the purchase did not
            // leave trial mode.
            Assert.Contains("[buttonShadow] | [ButtonX] | Unlock Full Game", output.Substring(output.IndexOf(marketplace[1])));
        }

        [Fact]
        public void QuitYesEndsTheRunAndNoGoesBack()
        {
            string yes = GameRun.Play(GameRun.ToMainMenu + "key:Up\nkey:Enter\nwait 60\nA\nwait 100\n");
            // DPadDown moves the choice off Yes, so A answers No.
            string no = GameRun.Play(GameRun.ToMainMenu + "key:Up\nkey:Enter\nwait 60\nDPadDown\nA\nwait 100\n");

            int quit = GameRun.FrameOf(yes, "Quit Game?");
            Assert.True(quit > 0);
            // A single space matches any log line, so -1 means nothing was printed after the quit
            // dialog and the game loop ended.
            Assert.Equal(-1, GameRun.FrameOf(yes, " ", quit));
            Assert.True(GameRun.FrameOf(no, "screen: [menuBG] | Main Menu", GameRun.FrameOf(no, "Quit Game?")) > 0);
        }

        [Fact]
        public void PracticePlaysTheChosenLevelAndReturnsToLevelSelect()
        {
            // Practice needs the full game; the 2200 frames cover the chosen level and the return
            // to level select.
            string output = GameRun.Play(ToModeSelect + "key:Enter\nwait 60\nkey:Down\nkey:Enter\nwait 60\n" +
                "key:Down\nkey:Down\nkey:Enter\nwait 2200\n", fullGame: true);

            int select = GameRun.FrameOf(output, "screen: [menuBG] | Level Select | Level Select | [box] | Level | Level | One");
            Assert.True(select > 0);
            int started = GameRun.FrameOf(output, "Level  Started", select);
            Assert.True(started > select);
            Assert.Contains("Practice | Practice", output);
            Assert.True(GameRun.FrameOf(output, "cue moo", started) > started);
            Assert.True(GameRun.FrameOf(output, "screen: [menuBG] | Level Select", started) > started);
        }

        [Fact]
        public void LocalMultiplayerPlaysTheJoinedPadsAndFillsTheirTable()
        {
            string output = GameRun.Play(ToModeSelect + "key:Down\nkey:Enter\nwait 60\n2:A\nwait 2\nStart\n" +
                "DPadLeft 12\n2:DPadLeft 12\nwait 1300\nB\nwait 60\nkey:Down\nkey:Enter\nwait 60\nDPadRight\nwait 2\n", fullGame: true);

            // Before the second pad joins, Gamer2 is drawn with [noPad]; after its A, with [pad].
            int players = GameRun.FrameOf(output, "Gamer2 | Gamer2 | [noPad] | 2 | 2 | [topLeftbox] | [Gamer3Picture]");
            Assert.True(players > 0);
            Assert.Contains(" Press  A  To |  Press  A  To | Join / Leave Game", output);
            Assert.True(GameRun.FrameOf(output, "Gamer2 | Gamer2 | [pad] | 2 | 2 | [topLeftbox] | [Gamer3Picture]", players) > players);
            int play = GameRun.FrameOf(output, "Distance Remaining");
            // The second player's score is drawn on the very frame play starts.
            Assert.Equal(play, GameRun.FrameOf(output, "Gamer2 | Gamer2 | Score:", play - 1));
            // Six hit cues: both players steer left and each takes three hits.
            Assert.Equal(6, output.Split('\n').Count(l => l.EndsWith(" cue hit")));
            Assert.True(GameRun.FrameOf(output, "vibration 2 0.5 1") > play);
            int over = GameRun.FrameOf(output, "Game  Over");
            Assert.True(GameRun.FrameOf(output, " Press  A  To", over) > over);
            SaveData saved = Load(Path.Combine(GameRun.SaveFolder, "highScores.xml"));
            // Sorted by name, because which gamer ranks first depends on their scores.
            Assert.Equal(new[] { "Gamer1", "Gamer2" }, saved.multiPlayersNames.Take(2).OrderBy(n => n));
            Assert.True(GameRun.FrameOf(output, "screen: [menuBG] | Multiplayer | Multiplayer | [highScoreBox] | [SideButtonLeft] | [SideButtonRight] | 1st | 1st | Gamer", over) > over);
        }

        [Fact]
        public void SystemLinkSessionIsHostedStartedAndLeft()
        {
            string output = GameRun.Play(ToModeSelect + "key:Up\nkey:Enter\nwait 60\nkey:Down\nkey:Enter\nwait 400\nStart\nwait 300\nBack\nkey:Enter\nwait 360\n", fullGame: true);

            int lobby = GameRun.FrameOf(output, "screen: [menuBG] | System Link Lobby | System Link Lobby | [box] | Search  For");
            Assert.True(lobby > 0);
            int players = GameRun.FrameOf(output, "[topLeftbox] | [Gamer1Picture] | Gamer1 | Gamer1 | USA | USA | [box] |  Press  Start   |  Press  Start   | When  Ready");
            Assert.True(players > lobby);
            Assert.True(GameRun.FrameOf(output, "Gamer1  Has  Joined", lobby) > lobby);
            int play = GameRun.FrameOf(output, "Distance Remaining", players);
            // The Game Started notice shows on the same frame as the first play screen.
            Assert.Equal(play, GameRun.FrameOf(output, "Game  Started", play - 1));
            int leave = GameRun.FrameOf(output, "End Game? | End Game? | [box] | Yes | Yes | Disconnect From Game", play);
            Assert.True(leave > play);
            Assert.True(GameRun.FrameOf(output, "screen: [menuBG] | Main Menu", leave) > leave);
        }

        /// <summary>A host and a third gamer beside the game, each sending once a frame.</summary>
        class Peers : GameComponent
        {
            /// <summary>
            /// Both sessions are created and disposed by the test that owns this component.
            /// </summary>
            readonly Networking host, third;
            /// <summary>
            /// A description built from a one-byte array, sent unchanged each frame for both peers.
            /// </summary>
            readonly AvatarDescription avatar = new AvatarDescription(new byte[1]);
            /// <summary>
            /// One empty list serves all four list arguments.
            /// </summary>
            readonly List<bool> none = new List<bool>();
            int frame;

            public Peers(Game game, Networking host, Networking third) : base(game)
            {
                this.host = host;
                this.third = third;
            }

            public override void Update(GameTime gameTime)
            {
                // The host starts level 1 and ends the game at frame 900
                short levelNo = (short)(++frame < 900 ? 1 : 0);
                // The peers report scores 500 and 700, which the saved table must hold.
                host.UpdateGame(frame / 60f, "Gamer2", avatar, Vector3.Zero, 0, false, 3, 500, levelNo, 0, 0, none, none, none, none);
                third.UpdateGame(frame / 60f, "Gamer3", avatar, Vector3.Zero, 0, false, 3, 700, levelNo, 0, 0, none, none, none, none);
            }
        }

        [Fact]
        public void ClientKeepsEveryPlayersScoreWhenTheHostEndsTheGame()
        {
            // One side hosts a session while the other searches for one.
            Networking host = new Networking { createSessionRequest = true };
            Networking third = new Networking { searchSessionRequest = true };
            SignedInGamer gamer3 = Gamer.SignedInGamers[PlayerIndex.Three];
            string output;
            try
            {
                // Lobby updates run in a fixed order: the session is hosted before the third gamer
                // searches, then entry 0 is chosen and updated twice more to join.
                host.UpdateLobby(Gamer.SignedInGamers[PlayerIndex.Two], true);
                third.UpdateLobby(gamer3, true);
                third.UpdateLobby(gamer3, true);
                third.joinSessionRequest = 0;
                third.UpdateLobby(gamer3, true);
                third.UpdateLobby(gamer3, true);
                // The simulated invite makes Game1 join the host's session when it starts.
                NetworkSession.SimulateInviteAccepted(host.networkSession, Gamer.SignedInGamers[PlayerIndex.One]);
                // Adding Peers as a component makes both sides send their state within each game
                // frame.
                output = GameRun.Play("wait 1000\n", fullGame: true, setup: game => game.Components.Add(new Peers(game, host, third)));
            }
            finally
            {
                // The sessions are disposed even if the run throws, so later runs do not see them.
                host.networkSession.Dispose();
                third.networkSession.Dispose();
            }

            // The host comes first in the session, so the third gamer's slot is filled after it
            Assert.True(GameRun.FrameOf(output, "Host  Started  Game") > 0);
            SaveData saved = Load(Path.Combine(GameRun.SaveFolder, "highScores.xml"));
            // The table is ordered by score, so 700 comes before 500.
            Assert.Equal(new[] { 700, 500 }, saved.livePlayersScores.Take(2));
            Assert.Equal(new[] { "Gamer3", "Gamer2" }, saved.livePlayersNames.Take(2));
        }

        [Fact]
        public void AcceptedInviteJoinsTheHostedSession()
        {
            SignedInGamer host = Gamer.SignedInGamers[Microsoft.Xna.Framework.PlayerIndex.Two];
            // A session hosted by Gamer2 for up to four players, with no local players.
            NetworkSession hosted = NetworkSession.Create(NetworkSessionType.PlayerMatch, new[] { host }, 4, 0, null);
            string output;
            try
            {
                NetworkSession.SimulateInviteAccepted(hosted, Gamer.SignedInGamers[Microsoft.Xna.Framework.PlayerIndex.One]);
                output = GameRun.Play("wait 60\n", fullGame: true);
                // One update is needed for the hosted session to list the gamer who joined.
                hosted.Update();
                Assert.Equal(new[] { "Gamer2", "Gamer1" }, hosted.AllGamers.Select(g => g.Gamertag));
            }
            finally
            {
                hosted.Dispose();
            }

            int players = GameRun.FrameOf(output, "[topLeftbox] | [Gamer1Picture] | Gamer1 | Gamer1 | USA | USA | [topLeftbox] |");
            Assert.True(players > 0);
            // On the joining side, the game waits for the host to start.
            Assert.Contains(" Waiting  For  Host |  Waiting  For  Host | To  Start  Game", output);
        }

        [Fact]
        public void UnpluggedControllerPausesUntilItIsBack()
        {
            string output = GameRun.Play(GameRun.ToLevelOne + "wait 100\nunplug 1\nwait 30\nplug 1\nwait 30\n");

            int paused = GameRun.FrameOf(output, "screen: Game Paused | Please Reconnect Controller");
            Assert.True(paused > GameRun.FrameOf(output, "Distance Remaining"));
            int resumed = GameRun.FrameOf(output, "Distance Remaining", paused);
            // Play resumes exactly 30 frames after the pause, on the frame the pad is plugged back
            // in.
            Assert.Equal(paused + 30, resumed);
            // Nothing moves while paused: the distance shown is the one before
            string before = output.Split('\n').Last(l => l.StartsWith((paused - 1) + " ") || (l.Contains("ft |") && int.Parse(l.Split(' ')[0]) < paused));
            string after = output.Split('\n').First(l => l.StartsWith(resumed + " "));
            // Comparing from "screen:" on drops the frame number, so only the drawn content must
            // match.
            Assert.Equal(before.Substring(before.IndexOf("screen:")), after.Substring(after.IndexOf("screen:")));
        }

        [Fact]
        public void MusicFollowsTheScreensAndMessagesShowOneByOne()
        {
            string output = GameRun.Play(ToModeSelect + "key:Down\nkey:Enter\nkey:Down\nkey:Enter\nwait 60\nkey:Escape\nwait 60\n" +
                "key:Enter\nwait 60\nkey:Enter\nwait 60\nkey:Enter\nwait 100\nStart\nwait 60\nkey:Enter\nwait 10\n");

            string[] lines = output.Split('\n');
            int[] musicA = lines.Where(l => l.EndsWith(" cue bgMusicA")).Select(l => int.Parse(l.Split(' ')[0])).ToArray();
            int[] musicB = lines.Where(l => l.EndsWith(" cue bgMusicB")).Select(l => int.Parse(l.Split(' ')[0])).ToArray();
            Assert.Equal(2, musicA.Length);
            // The first background track starts on frame 91.
            Assert.Equal(91, musicA[0]);
            Assert.Single(musicB);
            // Music A plays first, B on a later screen, then A again.
            Assert.True(musicA[0] < musicB[0] && musicB[0] < musicA[1]);
            int[] messages = lines.Where(l => l.Contains(" message Full Game Required: ")).Select(l => int.Parse(l.Split(' ')[0])).ToArray();
            Assert.Equal(2, messages.Length);
            // Two messages on different frames, so the second waits for the first.
            Assert.True(messages[1] > messages[0]);
        }

        /// <summary>
        /// Reads a SaveData file with the same XmlSerializer layout used to write it.
        /// </summary>
        static SaveData Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
            }
        }
    }
}

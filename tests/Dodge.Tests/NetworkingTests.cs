/*
 * Tests run a host and one or two clients in one process, each with its own Networking, and drive
 * them through lobby requests and game updates. They check the status and error messages and the
 * NetworkData each side holds about the other. The helpers set a request field and then call
 * UpdateLobby: a host needs one call, while searching and joining need two. Each test disposes its
 * open sessions in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Dodge.Tests
{
    /// <summary>A host and a client, each with its own Networking, in one process.</summary>
    public class NetworkingTests
    {
        /// <summary>
        /// The host is always gamer1, and the tests expect its gamertag as "Gamer1"; clients use
        /// gamer2 and gamer3.
        /// </summary>
        static readonly SignedInGamer gamer1 = Gamer.SignedInGamers[PlayerIndex.One];
        static readonly SignedInGamer gamer2 = Gamer.SignedInGamers[PlayerIndex.Two];
        static readonly SignedInGamer gamer3 = Gamer.SignedInGamers[PlayerIndex.Three];

        /// <summary>Searching and joining take two lobby updates: one shows the wait message.</summary>
        static void Search(Networking networking, SignedInGamer gamer)
        {
            // The flag only records the request; UpdateLobby is what acts on it.
            networking.searchSessionRequest = true;
            networking.UpdateLobby(gamer, false);
            networking.UpdateLobby(gamer, false);
        }

        static void Join(Networking networking, SignedInGamer gamer)
        {
            // Every test runs Search on the same Networking first, so the join has a found session
            // to pick from.
            networking.joinSessionRequest = 0;
            networking.UpdateLobby(gamer, false);
            networking.UpdateLobby(gamer, false);
        }

        static Networking Host()
        {
            // One lobby update is enough to create the session, since the first test asserts
            // networkSession is set right after Host returns.
            Networking host = new Networking();
            host.createSessionRequest = true;
            host.UpdateLobby(gamer1, false);
            return host;
        }

        static void Leave(params Networking[] networkings)
        {
            // Sessions that are null are skipped: a client whose host ended the game, or whose
            // join failed, has none, as asserted later.
            foreach (Networking networking in networkings.Where(n => n.networkSession != null))
            {
                networking.networkSession.Dispose();
            }
        }

        [Fact]
        public void ClientFindsJoinsAndLosesTheHostedSession()
        {
            Networking client = new Networking();
            Networking late = new Networking();
            // With no host yet, the search finds nothing and the session list stays hidden.
            Search(client, gamer2);
            Assert.Equal("Search  Finished", client.statusMessage);
            Assert.Equal("No  Network  Sessions  Found", client.errorMessage);
            Assert.False(client.showAvailableSessions);

            Networking host = Host();
            try
            {
                Assert.NotNull(host.networkSession);
                Search(client, gamer2);
                Assert.Equal("1  Session  Found", client.statusMessage);
                Assert.True(client.showAvailableSessions);
                Assert.Equal(new[] { "Gamer1" }, client.availableSessionsName);
                Assert.Equal(new[] { "1" }, client.availableSessionsNoPlayers);
                // The late client searches while the host is still up, so it has a listed session
                // to try joining after the host leaves.
                Search(late, gamer3);

                Join(client, gamer2);
                Assert.NotNull(client.networkSession);
                // Both sessions are updated so the host sees the join before its status message is
                // checked.
                host.networkSession.Update();
                client.networkSession.Update();
                Assert.Equal("Gamer2  Has  Joined", host.statusMessage);
                Assert.Equal(new[] { "Gamer1", "Gamer2" }, host.networkSession.AllGamers.Select(g => g.Gamertag));
                Assert.IsType<NetworkData>(client.networkSession.AllGamers[0].Tag);

                // The host leaves: the session ends for the client, and a later join fails
                host.networkSession.Dispose();
                // Clearing the reference keeps Leave from disposing this session a second time.
                host.networkSession = null;
                // A single UpdateGame call is enough for the client to notice the ended session,
                // drop it and report why.
                client.UpdateGame(1, "Gamer2", new AvatarDescription(new byte[1]), Vector3.Zero, 0, false, 3, 0, 0, 0, 0,
                                  new List<bool>(), new List<bool>(), new List<bool>(), new List<bool>());
                Assert.Null(client.networkSession);
                Assert.Equal("Game  Ended", client.statusMessage);
                Assert.Equal("HostEndedSession", client.errorMessage);

                Join(late, gamer3);
                Assert.Null(late.networkSession);
                Assert.Equal("Unable  To  Join  Session", late.statusMessage);
                Assert.Equal("(Session May Have Ended)", late.errorMessage);
            }
            finally
            {
                Leave(host, client, late);
            }
        }

        [Fact]
        public void PacketsCarryPlayersLevelsAndTheHostsData()
        {
            Networking host = Host();
            Networking client = new Networking();
            try
            {
                Search(client, gamer2);
                Join(client, gamer2);
                AvatarDescription hostAvatar = new AvatarDescription(new byte[] { 1, 2, 3, 4, 5 });
                AvatarDescription clientAvatar = new AvatarDescription(new byte[] { 9, 8, 7 });
                List<bool> none = new List<bool>();
                List<bool> some = new List<bool> { true, false, true };
                List<bool> nine = Enumerable.Repeat(true, 9).ToList();

                // Frame 541 sends gamer data, after both avatars are held, then a score past a short
                for (int frame = 1; frame <= 541; frame++)
                {
                    // The score is frame * 100, so the last frame sends 54100. The hit lists
                    // arrive as eight entries: the three values in some are padded with false, and
                    // the nine values in nine are cut to eight.
                    host.UpdateGame(frame / 60f, "Gamer1", hostAvatar, new Vector3(10, 55, 300), 0.5f, true, 2, frame * 100, 3, 450, 2.5f, some, none, none, nine);
                    client.UpdateGame(frame / 60f, "Gamer2", clientAvatar, new Vector3(-20, 5, 250), -1, false, 1, 99, 3, 0, 0, none, none, none, none);
                }

                // Each side has exactly one remote gamer, and its Tag holds what was received from
                // the other side.
                NetworkData hostSeen = (NetworkData)client.networkSession.RemoteGamers.Single().Tag;
                Assert.Equal("Gamer1", hostSeen.gamerName);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, hostSeen.gamerAvatarDescription.Description);
                // The Y value does not arrive as sent: 55 from the host and 5 from the client both
                // arrive as -250, while X and Z are kept.
                Assert.Equal(new Vector3(10, -250, 300), hostSeen.avatarPositionData);
                Assert.Equal(0.5f, hostSeen.avatarDirectionData);
                Assert.True(hostSeen.avatarJumpingData);
                Assert.Equal(2, hostSeen.livesData);
                Assert.Equal(54100, hostSeen.scoreData);
                Assert.Equal(3, hostSeen.levelNoData);
                Assert.Equal(new[] { true, false, true, false, false, false, false, false }, hostSeen.invicibleUpHitData);
                Assert.Equal(new bool[8], hostSeen.lifeUpHitData);
                Assert.Equal(Enumerable.Repeat(true, 8), hostSeen.speedUpHitData);
                Assert.True(hostSeen.hostUpdated);
                Assert.Equal(3, hostSeen.hostLevelNoData);
                Assert.Equal(450, hostSeen.levelPositionData);
                Assert.Equal(2.5f, hostSeen.movementSpeedData);

                NetworkData clientSeen = (NetworkData)host.networkSession.RemoteGamers.Single().Tag;
                Assert.Equal(new byte[] { 9, 8, 7 }, clientSeen.gamerAvatarDescription.Description);
                Assert.Equal(new Vector3(-20, -250, 250), clientSeen.avatarPositionData);
                Assert.Equal(99, clientSeen.scoreData);
                // Only the host's packets set hostUpdated, and only the host's Networking reports
                // networkHostLocal.
                Assert.False(clientSeen.hostUpdated);
                Assert.True(host.networkHostLocal);
                Assert.False(client.networkHostLocal);
                // Each side knows the other holds its avatar, so the bytes are not sent again
                Assert.True(hostSeen.gamerDetailsRemoteReceived && clientSeen.gamerDetailsRemoteReceived);
            }
            finally
            {
                Leave(host, client);
            }
        }
    }
}

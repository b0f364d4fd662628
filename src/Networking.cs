/*
 * Runs the game's network session: a per-frame lobby step creates, searches for or joins a System
 * Link or Player Match session according to request flags, and a per-frame game step sends and
 * receives state packets. UpdateLobby is polled while no session exists. Once a session is set,
 * HookSessionEvents attaches handlers that give each joining gamer a NetworkData tag, and
 * UpdateGame then writes four packet kinds on separate frame counters and reads whatever arrived.
 * All packets share one PacketWriter and one PacketReader, and each packet starts with an Int16
 * packet type. Status and error strings are shared state set by every step and shown by the Draw
 * methods, and UpdateInGameMessages blanks them once they have stood unchanged for more than three
 * units of currentTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
	class Networking
	{
		#region Initialization

		/// <summary>
		/// Null while in the lobby. CreateSession or JoinSession sets it, and
		/// SessionEndedEventHandler sets it back to null, so UpdateLobby, UpdateGame and the
		/// in-game draw methods test it before use.
		/// </summary>
		public NetworkSession networkSession = null;
		/// <summary>
		/// Recomputed on each UpdateGame call: set false first, then true if any local gamer is the
		/// host.
		/// </summary>
		public bool networkHostLocal = false;

		/// <summary>
		/// Passed to NetworkSession.Create as the session's gamer limit; maxLocalGamers is the pane
		/// count given to Guide.ShowSignIn.
		/// </summary>
		public int maxGamers = 4;
		public int maxLocalGamers = 1;


		/// <summary>
		/// Request flags polled by UpdateLobby in this order of priority: create, then search, then
		/// join. Each session method clears its own flag when it finishes or fails.
		/// searchInProgress and joinInProgress mark that the first call of a two-call step has run.
		/// joinSessionRequest is -1 for no request, otherwise an index into availableSessions.
		/// </summary>
		public bool createSessionRequest = false;
		public bool searchSessionRequest = false;
		public bool searchInProgress = false;
		public int joinSessionRequest = -1;
		/// <summary>
		/// Set true once a search finds sessions; nothing in this class clears it.
		/// </summary>
		public bool showAvailableSessions = false;
		public bool joinInProgress = false;

		/// <summary>
		/// Result of the last Find. The host gamertags and current gamer counts are copied as
		/// strings into the two lists below, at the same indexes.
		/// </summary>
		public AvailableNetworkSessionCollection availableSessions = null;
		public List<string> availableSessionsName = null;
		public List<string> availableSessionsNoPlayers = null;

		#endregion


		#region Communication

		//indexes to control send/receive data frequency
		public int GamerDataUpdateFrame = 0;
		public int PlayerDataUpdateFrame = 0;
		public int LevelDataUpdateFrame = 0;
		public int HostDataUpdateFrame = 0;

		/// <summary>
		/// Each counter rises by one per local gamer per UpdateGame call, and its packet is written
		/// when the counter reaches its rate and is then reset. A rate of 3 therefore sends on
		/// calls 3, 6, 9 and so on; GamerData goes every 180 calls, LevelData every 20 and HostData
		/// every 60.
		/// </summary>
		public int GamerDataUpdateRate = 180;
		public int PlayerDataUpdateRate = 3;
		public int LevelDataUpdateRate = 20;
		public int HostDataUpdateRate = 60;

		//packet writer - where outgoing data resides
		public PacketWriter packetWriter = new PacketWriter();
		/// <summary>
		/// Each ReceiveData call in ReadIncomingPackets refills this one reader, so a packet's
		/// fields must be read before the next receive.
		/// </summary>
		public PacketReader packetReader = new PacketReader();

		//2 player test info
		public AvatarDescription testAvatarDescription = null;

		/// <summary>
		/// The numeric value is written as an Int16 at the start of every packet and cast back on
		/// receipt: GamerData 0, PlayerData 1, LevelData 2, HostData 3. Reordering the members
		/// changes the wire format between peers.
		/// </summary>
		public enum PacketTypes
		{
			GamerData = 0,	//introduction packet
			PlayerData,		//frequent packet - delivers remote player update data = every 3rd frame
			LevelData,
			HostData
		}

		#endregion


		#region ScreenMessages

		/// <summary>
		/// Status and error text shown by the Draw methods. The last* copies and times let
		/// UpdateInGameMessages see when a message changed and blank it three units of currentTime
		/// later.
		/// </summary>
		public string statusMessage = null;
		public string lastStatusMessage = null;
		public float lastStatusMessageTime = 0;

		public string errorMessage = null;
		public string lastErrorMessage = null;
		public float lastErrorMessageTime = 0;

		/// <summary>
		/// currentTime is copied from UpdateGame's totalTime; endTime records it when the session
		/// ends.
		/// </summary>
		public float currentTime = 0;
		public float endTime = 0;

		#endregion


		#region Lobby

		/// <summary>
		/// Called once per frame while in the lobby. With no session, it asks for sign-in if nobody
		/// is signed in (unless the Guide is already showing) and otherwise runs at most one
		/// pending request. With a session, it only pumps networkSession.Update so events and joins
		/// are processed.
		/// </summary>
		public void UpdateLobby(SignedInGamer primaryGamer, bool xboxLive)
		{
			if (networkSession == null)
			{
				if (Gamer.SignedInGamers.Count == 0)
				{
					if (!Guide.IsVisible) //Guide appears to be glitchy
						Guide.ShowSignIn(maxLocalGamers, false);
					return; //stop until player is signed in
				}
				else
				{
					if (createSessionRequest == true)
					{
						// Set to a single space rather than null, so the old error is replaced and
						// DrawLobbyMessages still appends a line for it.
						errorMessage = " ";
						CreateSession(primaryGamer, xboxLive);
					}
					else if (searchSessionRequest == true)
					{
						errorMessage = " ";
						SearchSessions(primaryGamer, xboxLive);
					}
					else if (joinSessionRequest >= 0)
					{
						errorMessage = " ";
						JoinSession();
					}
				}
			}
			else
			{
				networkSession.Update();
			}
		}

		/// <summary>
		/// Creates a PlayerMatch session over Xbox LIVE or a SystemLink session on the local
		/// network, for the one given gamer, with no private slots. On failure the exception text
		/// becomes the error message, and the request flag is still cleared so the create is not
		/// retried each frame.
		/// </summary>
		public void CreateSession(SignedInGamer primaryGamer, bool xboxLive)
		{
			try
			{
				statusMessage = "Creating Session ";

				List<SignedInGamer> gamers = new List<SignedInGamer>();
				gamers.Add(primaryGamer);

				if (xboxLive)
					networkSession = NetworkSession.Create(NetworkSessionType.PlayerMatch, gamers, maxGamers, 0, null);
				else
					networkSession = NetworkSession.Create(NetworkSessionType.SystemLink, gamers, maxGamers, 0, null);

				// Must follow the assignment, since HookSessionEvents subscribes to events on
				// networkSession.
				HookSessionEvents();

				createSessionRequest = false;
			}
			catch (Exception e)
			{
				errorMessage = e.Message;

				createSessionRequest = false;
			}
		}

		/// <summary>
		/// Runs over two calls: the first only posts the wait message and sets searchInProgress,
		/// and the blocking Find runs on the next call, so at least one frame can be drawn with the
		/// message in between. Every outcome, including an exception, clears both flags.
		/// </summary>
		public void SearchSessions(SignedInGamer primaryGamer, bool xboxLive)
		{
			try
			{
				if (searchInProgress == false)
				{
					statusMessage = "Please  Wait  (Searching  For  Sessions)";
					errorMessage = " ";

					searchInProgress = true;
				}
				else
				{

					List<SignedInGamer> gamers = new List<SignedInGamer>();
					gamers.Add(primaryGamer);

					// The last search's sessions are released before they are replaced.
					if (availableSessions != null)
						availableSessions.Dispose();
					if (xboxLive)
						availableSessions = NetworkSession.Find(NetworkSessionType.PlayerMatch, gamers, null);
					else
						availableSessions = NetworkSession.Find(NetworkSessionType.SystemLink, gamers, null);

					//no sessions
					if (availableSessions.Count == 0)
					{
						statusMessage = "Search  Finished";
						errorMessage = "No  Network  Sessions  Found";

						searchInProgress = false;
						searchSessionRequest = false;
					}
					//1 or more session found
					else
					{

						// Example: three sessions give "3  Sessions  Found"; one session gives the
						// singular text.
						if (availableSessions.Count > 1)
							statusMessage = availableSessions.Count.ToString() + "  Sessions  Found";
						else
							statusMessage = "1  Session  Found";

						// Fresh lists for each search. Index n in both lists matches
						// availableSessions[n], which JoinSession later uses by the same index.
						availableSessionsName = new List<string>();
						availableSessionsNoPlayers = new List<string>();

						for (int n = 0; n < availableSessions.Count; n++)
						{
							availableSessionsName.Add(availableSessions[n].HostGamertag.ToString());
							availableSessionsNoPlayers.Add(availableSessions[n].CurrentGamerCount.ToString());
						}

						showAvailableSessions = true;
						searchInProgress = false;
						searchSessionRequest = false;
					}
				}
			}
			catch (Exception e)
			{
				errorMessage = e.Message;

				searchInProgress = false;
				searchSessionRequest = false;
			}
		}

		/// <summary>
		/// Works over two calls like SearchSessions: the first shows the wait text, and the second
		/// calls the blocking Join on availableSessions at joinSessionRequest. Any exception, such
		/// as the chosen session having ended since the search, is reported as a failed join and
		/// clears the request so UpdateLobby stops retrying.
		/// </summary>
		public void JoinSession()
		{
			try
			{
				if (joinInProgress == false)
				{
					statusMessage = "Please  Wait  (Attempting  To  Join  Game)";
					errorMessage = " ";

					joinInProgress = true;
				}
				else
				{
					networkSession = NetworkSession.Join(availableSessions[joinSessionRequest]);

					HookSessionEvents();

					joinSessionRequest = -1;
					joinInProgress = false;
				}
			}
			catch (Exception)
			{
				statusMessage = "Unable  To  Join  Session";
				errorMessage = "(Session May Have Ended)";

				joinSessionRequest = -1;
				joinInProgress = false;
			}
		}

		/// <summary>
		/// Called right after a create or a join, so each new session object gets its own three
		/// subscriptions.
		/// </summary>
		public void HookSessionEvents()
		{
			statusMessage = "Session  Joined ";

			networkSession.GamerJoined += GamerJoinedEventHandler;
			networkSession.GamerLeft += GamerLeftEventHandler;
			networkSession.SessionEnded += SessionEndedEventHandler;
		}

		void GamerJoinedEventHandler(object sender, GamerJoinedEventArgs e)
		{
			// Every gamer that raises GamerJoined gets a fresh NetworkData tag. The Write and Read
			// methods cast Tag to NetworkData and keep all per-gamer state there.
			e.Gamer.Tag = new NetworkData();
			statusMessage = e.Gamer.Gamertag + "  Has  Joined";
		}

		void GamerLeftEventHandler(object sender, GamerLeftEventArgs e)
		{
			statusMessage = e.Gamer.Gamertag + "  Has  Left";
		}

		void SessionEndedEventHandler(object sender, NetworkSessionEndedEventArgs e)
		{
			statusMessage = "Game  Ended";
			errorMessage = e.EndReason.ToString();

			// The session is disposed and dropped here, so after any networkSession.Update that
			// raises this event the field is null.
			networkSession.Dispose();
			networkSession = null;

			endTime = currentTime;
		}

		#endregion


		#region Game

		/// <summary>
		/// Called once per frame during play with the local player's state. For each local gamer it
		/// advances the send counters and writes the packets that are due. PlayerData and LevelData
		/// are skipped when levelNo is 0 or less, and HostData comes only from the host. It then
		/// pumps the session, updates the message timers and reads incoming packets.
		/// </summary>
		public void UpdateGame(float totalTime,
								string playerName, AvatarDescription avatarDescription, Vector3 avatarPosition,
								float avatarDirection, bool avatarJumping, short lives, int score, 
								short levelNo, float levelPosition, float movementSpeed,
								List<bool> invicibleUpHit, List<bool> lifeUpHit, List<bool> scoreUpHit, List<bool> speedUpHit)
		{
			if (networkSession != null)
			{
				currentTime = totalTime;
				networkHostLocal = false;

				foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
				{
					NetworkData gamerTagLocal = gamer.Tag as NetworkData;


					GamerDataUpdateFrame++;
					if (GamerDataUpdateFrame >= GamerDataUpdateRate)
					{
						WriteGamerData((int)PacketTypes.GamerData, gamer, playerName, avatarDescription);
						GamerDataUpdateFrame = 0;
					}

					if (levelNo > 0) //not after game is over
					{
						//players data
						PlayerDataUpdateFrame++;
						if (PlayerDataUpdateFrame >= PlayerDataUpdateRate)
						{
							WritePlayerData((int)PacketTypes.PlayerData, gamer, avatarPosition, avatarDirection,
											avatarJumping, lives, score);
							PlayerDataUpdateFrame = 0;
						}

						//level data
						LevelDataUpdateFrame++;
						if (LevelDataUpdateFrame >= LevelDataUpdateRate)
						{
							WriteLevelData((int)PacketTypes.LevelData, gamer, levelNo, invicibleUpHit, lifeUpHit,
											scoreUpHit, speedUpHit);
							LevelDataUpdateFrame = 0;
						}
					}

					//host data
					if (gamer.IsHost == true)
					{
						// Any local host marks networkHostLocal for this call and keeps host
						// migration allowed on the session.
						networkHostLocal = true;

						HostDataUpdateFrame++;
						if (HostDataUpdateFrame >= HostDataUpdateRate)
						{
							WriteHostData((int)PacketTypes.HostData, gamer, levelNo, levelPosition, movementSpeed);
							HostDataUpdateFrame = 0;
						}

						networkSession.AllowHostMigration = true;
					}
				}

				networkSession.Update();

				UpdateInGameMessages(); //test network info
			}

			//read packets
			if (networkSession != null)
			{
				// The second null test above is needed because networkSession.Update can raise
				// SessionEnded, which nulls the field.
				foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
				{
					ReadIncomingPackets(gamer);
				}
			}
		}

		//Intro Send
		public void WriteGamerData(short PacketType, LocalNetworkGamer gamer,
				string playerName, AvatarDescription avatarDescription)
		{
			// Sends one reliable, in-order packet straight to each remote gamer. It holds the
			// type, whether this side has that gamer's details, whether that gamer has this
			// side's, and, while the latter is false, the avatar description as a length followed
			// by its bytes. The receiver reads the two flags in that order, so the avatar bytes
			// stop once the other side reports them received.
			foreach (NetworkGamer remoteGamer in networkSession.RemoteGamers)
			{
				NetworkData gamerTagRemote = remoteGamer.Tag as NetworkData;

				packetWriter.Write(PacketType);
				packetWriter.Write(gamerTagRemote.gamerDetailsReceived);
				packetWriter.Write(gamerTagRemote.gamerDetailsRemoteReceived);

				if (gamerTagRemote.gamerDetailsRemoteReceived == false)
				{
					packetWriter.Write(avatarDescription.Description.Length);
					for (int k = 0; k < avatarDescription.Description.Length; k++)
					{
						packetWriter.Write(avatarDescription.Description[k]);
					}

					gamerTagRemote.gamerDetailsSent = true;
				}
				// The packet is sent only to this remote gamer, with or without the avatar bytes,
				// so no header is left in the writer to go out in front of the next packet.
				gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder, remoteGamer);
			}
		}

		/// <summary>
		/// Copies the local state into the local gamer's tag and sends it to all gamers with
		/// InOrder, which does not guarantee delivery, so a lost update is not resent. Only X and Z
		/// of the position are sent.
		/// </summary>
		public void WritePlayerData(short PacketType, LocalNetworkGamer gamer,
			Vector3 avatarPosition, float avatarDirection, bool avatarJumping, short lives, int score)
		{
			NetworkData gamerTagLocal = gamer.Tag as NetworkData;

			gamerTagLocal.avatarPositionData = avatarPosition;
			gamerTagLocal.avatarDirectionData = avatarDirection;
			gamerTagLocal.avatarJumpingData = avatarJumping;
			gamerTagLocal.livesData = lives;
			gamerTagLocal.scoreData = score;

			packetWriter.Write(PacketType);
			packetWriter.Write(new Vector2(gamerTagLocal.avatarPositionData.X, gamerTagLocal.avatarPositionData.Z));
			packetWriter.Write(gamerTagLocal.avatarDirectionData);
			packetWriter.Write(gamerTagLocal.avatarJumpingData);
			packetWriter.Write(gamerTagLocal.livesData);
			packetWriter.Write(gamerTagLocal.scoreData);

			gamer.SendData(packetWriter, SendDataOptions.InOrder);
		}

		/// <summary>
		/// Each of the four lists is sent as exactly 8 booleans: entries beyond the eighth are
		/// dropped and missing ones are padded with false. The packet is therefore always the type,
		/// the level number and 32 flags, matching the fixed reads in ReadIncomingPackets. Example:
		/// a list of 5 with index 2 true sends false, false, true, false, false, then three padding
		/// falses.
		/// </summary>
		public void WriteLevelData(short PacketType, LocalNetworkGamer gamer, short levelNo,
										List<bool> invicibleHit, List<bool>lifeHit, List<bool> scoreHit, List<bool>speedHit)
		{
			NetworkData gamerTagLocal = gamer.Tag as NetworkData;

			packetWriter.Write(PacketType);

			gamerTagLocal.levelNoData = levelNo;
			gamerTagLocal.invicibleUpHitData = invicibleHit;
			gamerTagLocal.lifeUpHitData = lifeHit;
			gamerTagLocal.scoreUpHitData = scoreHit;
			gamerTagLocal.speedUpHitData = speedHit;

			packetWriter.Write(gamerTagLocal.levelNoData);

			for (int n = 0; n < 8; n++)
			{
				if (invicibleHit.Count > n)
				{
					if (invicibleHit[n] == true)
						packetWriter.Write(true);
					else
						packetWriter.Write(false);
				}
				else
					packetWriter.Write(false);
			}

			for (int n = 0; n < 8; n++)
			{
				if (lifeHit.Count > n)
				{
					if (lifeHit[n] == true)
						packetWriter.Write(true);
					else
						packetWriter.Write(false);
				}
				else
					packetWriter.Write(false);
			}

			for (int n = 0; n < 8; n++)
			{
				if (scoreHit.Count > n)
				{
					if (scoreHit[n] == true)
						packetWriter.Write(true);
					else
						packetWriter.Write(false);
				}
				else
					packetWriter.Write(false);
			}
			for (int n = 0; n < 8; n++)
			{
				if (speedHit.Count > n)
				{
					if (speedHit[n] == true)
						packetWriter.Write(true);
					else
						packetWriter.Write(false);
				}
				else
					packetWriter.Write(false);
			}

			gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
		}

		//Send
		public void WriteHostData(short PacketType, LocalNetworkGamer gamer,
											short hostLevelNo, float levelPosition, float movementSpeed)
		{
			// Host-only packet carrying the level number, level position and movement speed, sent
			// reliably and in order to all gamers.
			NetworkData gamerTagLocal = gamer.Tag as NetworkData;

			packetWriter.Write(PacketType);

			gamerTagLocal.hostLevelNoData = hostLevelNo;
			gamerTagLocal.levelPositionData = levelPosition;
			gamerTagLocal.movementSpeedData = movementSpeed;

			packetWriter.Write(gamerTagLocal.hostLevelNoData);
			packetWriter.Write(gamerTagLocal.levelPositionData);
			packetWriter.Write(gamerTagLocal.movementSpeedData);

			gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
		}

		//Receive
		public void ReadIncomingPackets(LocalNetworkGamer gamer)
		{
			//if statements because the gamer sends data to it's self which 
			//should not be read and cause unexpected results (e.g. host id does not match)
			//try/catch to quit method because game can throw an error
			//when a host leaves and the game is restarted

			try
			{
				// Drains every queued packet for this local gamer, and each ReceiveData replaces
				// the reader's contents. Packets from a local sender are skipped without being
				// read. An exception ends the loop silently, leaving any later packets queued for
				// the next call.
				while (gamer.IsDataAvailable)
				{
					NetworkGamer remoteGamer;
					gamer.ReceiveData(packetReader, out remoteGamer);

					if (!remoteGamer.IsLocal)
					{
						NetworkData gamerTagRemote = remoteGamer.Tag as NetworkData;

						PacketTypes packetType = (PacketTypes)packetReader.ReadInt16();
						
						//GamerData
						if (packetType == PacketTypes.GamerData)
						{
							// Name and profile are filled once per remote gamer. A failed profile
							// fetch is swallowed and leaves the picture null, so it is tried again
							// on the next GamerData packet.
							if (gamerTagRemote.gamerName == null)
								gamerTagRemote.gamerName = remoteGamer.Gamertag;

							if (gamerTagRemote.gamerPicture == null)
							{
								try
								{
									GamerProfile gamerProfile = remoteGamer.GetProfile();
									gamerTagRemote.gamerPicture = gamerProfile.GamerPicture;
									gamerTagRemote.gamerRegion = gamerProfile.Region.ThreeLetterWindowsRegionName.ToString();
								}
								catch
								{ }
							}

							// The sender's first flag says whether it has this side's details, so
							// it becomes gamerDetailsRemoteReceived, which WriteGamerData sends
							// back and uses to stop sending the avatar. The second flag is false
							// while avatar bytes follow, and those bytes must be read here to keep
							// the reader aligned.
							gamerTagRemote.gamerDetailsRemoteReceived = packetReader.ReadBoolean();

							bool gamerDetailsSent = packetReader.ReadBoolean();
							if (gamerDetailsSent == false)
							{
								int avatarLength = packetReader.ReadInt32();
								List<byte> avatarBytes = new List<byte>();
								for (int n = 0; n < avatarLength; n++)
								{
									avatarBytes.Add(packetReader.ReadByte());
								}
								gamerTagRemote.gamerAvatarDescription = new AvatarDescription(avatarBytes.ToArray());

								gamerTagRemote.gamerDetailsReceived = true;
							}
						}

						//PlayerData
						if (packetType == PacketTypes.PlayerData)
						{
							Vector2 packetReceive = packetReader.ReadVector2();
							// Y is not sent; every remote avatar is placed at height -250.
							gamerTagRemote.avatarPositionData = new Vector3(packetReceive.X, -250, packetReceive.Y);

							gamerTagRemote.avatarDirectionData = packetReader.ReadSingle();
							gamerTagRemote.avatarJumpingData = packetReader.ReadBoolean();
							gamerTagRemote.livesData = packetReader.ReadInt16();
							gamerTagRemote.scoreData = packetReader.ReadInt32();

							if (remoteGamer.IsTalking == true)
							{
								gamerTagRemote.gamerTalking = true;
							}
							else
								gamerTagRemote.gamerTalking = false;
						}

						//LevelData
						if (packetType == PacketTypes.LevelData)
						{
							// Always 8 flags per list, to match the fixed count written by
							// WriteLevelData.
							gamerTagRemote.levelNoData = packetReader.ReadInt16();

							gamerTagRemote.invicibleUpHitData = new List<bool>();
							for (int n = 0; n < 8; n++)
							{	
									gamerTagRemote.invicibleUpHitData.Add(packetReader.ReadBoolean());
							}
							
							gamerTagRemote.lifeUpHitData = new List<bool>();
							for (int n = 0; n < 8; n++)
							{
								gamerTagRemote.lifeUpHitData.Add(packetReader.ReadBoolean());
							}
							
							gamerTagRemote.scoreUpHitData = new List<bool>();
							for (int n = 0; n < 8; n++)
							{	
								gamerTagRemote.scoreUpHitData.Add(packetReader.ReadBoolean());
							}
							
							gamerTagRemote.speedUpHitData = new List<bool>();
							for (int n = 0; n < 8; n++)
							{
								gamerTagRemote.speedUpHitData.Add(packetReader.ReadBoolean());
							}
						}

						//HostData
						if (packetType == PacketTypes.HostData)
						{
							gamerTagRemote.hostUpdated = true; //to sync clients
							gamerTagRemote.hostLevelNoData = packetReader.ReadInt16();
							gamerTagRemote.levelPositionData = packetReader.ReadSingle();
							gamerTagRemote.movementSpeedData = packetReader.ReadSingle();
						}
					}
				}
			}
			catch
			{
			}
		}

		//network on screen messages
		public void UpdateInGameMessages()
		{
			// Example: a new status set at currentTime 10 records 10 here. Once currentTime passes
			// 13 the text becomes a single space, which is itself a change and restarts the timer
			// with no visible effect.
			if (statusMessage != lastStatusMessage)
			{
				lastStatusMessage = statusMessage;
				lastStatusMessageTime = currentTime;
			}

			//clear the message after 3 seconds
			if (currentTime > lastStatusMessageTime + 3)
			{
				statusMessage = " ";
			}


			if (errorMessage != lastErrorMessage)
			{
				lastErrorMessage = errorMessage;
				lastErrorMessageTime = currentTime;
			}
			if (currentTime > lastErrorMessageTime + 3)
			{
				errorMessage = " ";
			}
		}

		/// <summary>
		/// Joins status and error on separate lines, breaking after each ". ", and centres the
		/// block on messagePosition by its measured size. It draws the block twice, dark red and
		/// then orange one pixel down and right. Example: a 200 by 40 block at (640, 360) draws at
		/// (540, 340) and (541, 341).
		/// </summary>
		public void DrawLobbyMessages(GraphicsDeviceManager graphics, SpriteBatch spriteBatch,
		Vector2 messagePosition, SpriteFont fontRegular)
		{

			String messageToDraw = string.Empty;

			if (!string.IsNullOrEmpty(statusMessage))
			{
				messageToDraw += statusMessage.Replace(". ", ".\n") + "\n";
			}

			if (!string.IsNullOrEmpty(errorMessage))
			{
				messageToDraw += errorMessage.Replace(". ", ".\n");
			}

			Vector2 messageSize = fontRegular.MeasureString(messageToDraw);

			messagePosition -= messageSize / 2;
			spriteBatch.DrawString(fontRegular, messageToDraw, messagePosition, Color.DarkRed);
			messagePosition = new Vector2(messagePosition.X + 1, messagePosition.Y + 1);
			spriteBatch.DrawString(fontRegular, messageToDraw, messagePosition, Color.Orange);
		}

		/// <summary>
		/// Draws the session's sent and received bytes per second at messagePosition, then the
		/// messages 20 pixels lower, each with the same one-pixel shadow. The offsets build on each
		/// other, so starting at (10, 10) the messages land at (11, 31) and (12, 32).
		/// </summary>
		public void DrawInGameMessages(GraphicsDeviceManager graphics, SpriteBatch spriteBatch,
			Vector2 messagePosition, SpriteFont fontRegular, SpriteFont fontSmall)
		{

			if (networkSession != null)
			{
				String socketMessage = " S " + networkSession.BytesPerSecondSent + "   R " + networkSession.BytesPerSecondReceived;
				spriteBatch.DrawString(fontSmall, socketMessage, messagePosition, Color.DarkRed);
				messagePosition = new Vector2(messagePosition.X + 1, messagePosition.Y + 1);
				spriteBatch.DrawString(fontSmall, socketMessage, messagePosition, Color.Orange);

				String messageToDraw = string.Empty;

				if (!string.IsNullOrEmpty(statusMessage))
				{
					messageToDraw += statusMessage.Replace(". ", ".\n") + "\n";
				}

				if (!string.IsNullOrEmpty(errorMessage))
				{
					messageToDraw += errorMessage.Replace(". ", ".\n");
				}

				messagePosition = new Vector2(messagePosition.X, messagePosition.Y + 20);
				spriteBatch.DrawString(fontRegular, messageToDraw, messagePosition, Color.DarkRed);
				messagePosition = new Vector2(messagePosition.X + 1, messagePosition.Y + 1);
				spriteBatch.DrawString(fontRegular, messageToDraw, messagePosition, Color.Orange);
			}
		}

		//test
		public void DrawTestInfo(GraphicsDeviceManager graphics, SpriteBatch spriteBatch,
			Vector2 messagePosition, SpriteFont fontRegular)
		{

			if (networkSession != null)
			{
				// One line per gamer, each 10 pixels below the last, drawn at 0.6 scale around
				// origin (100, 150) and in yellow while the gamer is talking. The values are
				// appended without separators.
				foreach (NetworkGamer gamer in networkSession.AllGamers)
				{
					NetworkData gamerData = gamer.Tag as NetworkData;
					String gamertagMessage = gamer.Gamertag;
					Color messageColor = Color.White;
					Vector2 messageOrigin = new Vector2(100, 150);

					if (gamer.IsHost)
					{
						gamertagMessage += " (host)";
					}

					gamertagMessage += gamerData.avatarPositionData.X;
					gamertagMessage += gamerData.avatarPositionData.Y;
					gamertagMessage += gamerData.avatarPositionData.Z;
					gamertagMessage += gamerData.avatarJumpingData;
					gamertagMessage += gamerData.levelPositionData;
					gamertagMessage += gamerData.gamerDetailsReceived;
					gamertagMessage += gamerData.gamerDetailsSent;
					gamertagMessage += gamerData.gamerDetailsRemoteReceived;

					if (gamer.IsTalking == true)
					{
						messageColor = Color.Yellow;
					}

					messagePosition = new Vector2(messagePosition.X, messagePosition.Y + 10);
					spriteBatch.DrawString(fontRegular, gamertagMessage, messagePosition, messageColor, 0, messageOrigin,
							0.6f, SpriteEffects.None, 0);
				}

				// The totals line goes 10 pixels below the last gamer line, with received before
				// sent, the reverse of the order in DrawInGameMessages.
				String byteRead = networkSession.BytesPerSecondReceived + " R " + networkSession.BytesPerSecondSent + " S ";
				Vector2 byteReadOrigin = new Vector2(messagePosition.X, messagePosition.Y + 10);
				spriteBatch.DrawString(fontRegular, byteRead, byteReadOrigin, Color.White, 0, Vector2.Zero,
					0.6f, SpriteEffects.None, 0);
			}
		}

		#endregion
	}
}

// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Net): network sessions inside one process.
// Each NetworkSession object is one machine's view of a session that several views share.
// Find lists the sessions of a type that other gamers of this process host; Join adds a view.
// Gamers join and leave every view through its Update, which raises GamerJoined, GamerLeft and
// SessionEnded there, as XNA does. Packets reach the recipients' local gamers in order.
// Xbox Live's own services are not rebuilt.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        SystemLink,
        PlayerMatch
    }

    public enum SendDataOptions
    {
        InOrder,
        ReliableInOrder
    }

    public enum NetworkSessionEndReason
    {
        HostEndedSession
    }

    public class NetworkSessionProperties
    {
    }

    public class NetworkSessionJoinException : Exception
    {
        public NetworkSessionJoinException(string message) : base(message) { }
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        internal GamerJoinedEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        internal GamerLeftEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; private set; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
        internal NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason) { EndReason = endReason; }
        public NetworkSessionEndReason EndReason { get; private set; }
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        internal InviteAcceptedEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; private set; }
    }

    public class GamerCollection<T> : ReadOnlyCollection<T> where T : Gamer
    {
        internal GamerCollection(IList<T> gamers) : base(gamers) { }
    }

    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
        }

        /// <summary>Hands over what was written and empties the writer, as SendData does.</summary>
        internal byte[] TakePacket()
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] packet = stream.ToArray();
            stream.SetLength(0);
            return packet;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }

        public Vector2 ReadVector2()
        {
            float x = ReadSingle();
            return new Vector2(x, ReadSingle());
        }

        internal void SetPacket(byte[] packet)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(packet, 0, packet.Length);
            stream.Position = 0;
        }
    }

    public class NetworkGamer : Gamer
    {
        internal readonly NetworkSession session;
        internal readonly SignedInGamer signedInGamer;

        internal NetworkGamer(NetworkSession session, SignedInGamer signedInGamer)
        {
            this.session = session;
            this.signedInGamer = signedInGamer;
            Gamertag = signedInGamer.Gamertag;
        }

        public bool IsLocal { get { return this is LocalNetworkGamer; } }
        public bool IsHost { get { return session.shared.host == signedInGamer; } }
        /// <summary>
        /// Always false in this stub, where no voice is carried; XNA reports whether the gamer's
        /// headset is picking up speech.
        /// </summary>
        public bool IsTalking { get { return false; } }

        public GamerProfile GetProfile()
        {
            return signedInGamer.GetProfile();
        }
    }

    public class LocalNetworkGamer : NetworkGamer
    {
        readonly Queue<KeyValuePair<NetworkGamer, byte[]>> inbox = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, SignedInGamer signedInGamer) : base(session, signedInGamer) { }

        public bool IsDataAvailable { get { return inbox.Count > 0; } }

        /// <summary>Sends to every gamer in the session, this one included.</summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            Send(data, null);
        }

        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            Send(data, recipient.signedInGamer);
        }

        /// <summary>Delivers the writer's packet to the local gamers of every view, or only to the one given.</summary>
        void Send(PacketWriter data, SignedInGamer recipient)
        {
            // Whatever options the caller gave, the packet goes into each recipient's inbox at
            // once, before any Update, and is never lost; XNA sends data during
            // NetworkSession.Update and may drop packets sent without a reliable option.
            byte[] packet = data.TakePacket();
            foreach (NetworkSession view in session.shared.views)
            {
                foreach (LocalNetworkGamer gamer in view.locals)
                {
                    if (recipient == null || gamer.signedInGamer == recipient) gamer.Deliver(signedInGamer, packet);
                }
            }
            session.bytesSent += packet.Length;
        }

        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet = inbox.Dequeue();
            sender = packet.Key;
            data.SetPacket(packet.Value);
            session.bytesReceived += packet.Value.Length;
            return packet.Value.Length;
        }

        void Deliver(SignedInGamer from, byte[] packet)
        {
            inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(session.GamerFor(from), packet));
        }
    }

    public class AvailableNetworkSession
    {
        internal readonly NetworkSession.Shared shared;
        internal readonly List<SignedInGamer> localGamers;

        internal AvailableNetworkSession(NetworkSession.Shared shared, List<SignedInGamer> localGamers)
        {
            this.shared = shared;
            this.localGamers = localGamers;
            HostGamertag = shared.host.Gamertag;
            CurrentGamerCount = shared.Members.Count();
        }

        public string HostGamertag { get; private set; }
        public int CurrentGamerCount { get; private set; }
    }

    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions) : base(sessions) { }

        /// <summary>A found session holds nothing here that needs releasing.</summary>
        public void Dispose() { }
    }

    public class NetworkSession : IDisposable
    {
        /// <summary>What the views of one session share.</summary>
        internal class Shared
        {
            public NetworkSessionType type;
            public int maxGamers;
            public SignedInGamer host;
            public bool ended;
            public readonly List<NetworkSession> views = new List<NetworkSession>();

            public IEnumerable<SignedInGamer> Members { get { return views.SelectMany(v => v.locals).Select(g => g.signedInGamer); } }
        }

        static readonly List<Shared> sessions = new List<Shared>();
        // an invite accepted but not yet raised, and the one raised that JoinInvited joins
        static KeyValuePair<Shared, SignedInGamer>? pendingInvite;
        static KeyValuePair<Shared, SignedInGamer>? acceptedInvite;

        internal readonly Shared shared;
        internal readonly List<LocalNetworkGamer> locals = new List<LocalNetworkGamer>();
        readonly Dictionary<SignedInGamer, NetworkGamer> known = new Dictionary<SignedInGamer, NetworkGamer>();
        readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        readonly Queue<Action> pending = new Queue<Action>();
        internal int bytesSent, bytesReceived;
        int updates;
        bool disposed;

        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        NetworkSession(Shared shared, IEnumerable<SignedInGamer> localGamers)
        {
            this.shared = shared;
            foreach (SignedInGamer gamer in localGamers)
            {
                LocalNetworkGamer local = new LocalNetworkGamer(this, gamer);
                locals.Add(local);
                known.Add(gamer, local);
            }
            // Everyone already here joins this view, and this view's gamers join everyone's.
            foreach (NetworkSession view in shared.views)
            {
                foreach (LocalNetworkGamer gamer in view.locals) Joined(gamer.signedInGamer);
                foreach (LocalNetworkGamer gamer in locals) view.Joined(gamer.signedInGamer);
            }
            foreach (LocalNetworkGamer gamer in locals) Joined(gamer.signedInGamer);
            shared.views.Add(this);
        }

        public GamerCollection<NetworkGamer> AllGamers { get { return new GamerCollection<NetworkGamer>(allGamers.ToList()); } }
        public GamerCollection<LocalNetworkGamer> LocalGamers { get { return new GamerCollection<LocalNetworkGamer>(allGamers.OfType<LocalNetworkGamer>().ToList()); } }
        public GamerCollection<NetworkGamer> RemoteGamers { get { return new GamerCollection<NetworkGamer>(allGamers.Where(g => !g.IsLocal).ToList()); } }
        /// <summary>
        /// Stored but never read here: Dispose ends the session whenever the host leaves, where XNA
        /// with migration allowed would pick a new host.
        /// </summary>
        public bool AllowHostMigration { get; set; }
        public int BytesPerSecondSent { get; private set; }
        public int BytesPerSecondReceived { get; private set; }

        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            // privateGamerSlots and sessionProperties are ignored and no argument is checked,
            // while XNA validates maxGamers and the number of local gamers.
            Shared shared = new Shared();
            shared.type = sessionType;
            shared.maxGamers = maxGamers;
            shared.host = localGamers.First();
            sessions.Add(shared);
            return new NetworkSession(shared, localGamers);
        }

        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties)
        {
            List<SignedInGamer> gamers = localGamers.ToList();
            // searchProperties is ignored, so every open session of the type whose members share
            // no gamer with the searchers is listed at once.
            return new AvailableNetworkSessionCollection(sessions
                .Where(s => s.type == sessionType && !s.ended && !s.Members.Intersect(gamers).Any())
                .Select(s => new AvailableNetworkSession(s, gamers)).ToList());
        }

        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            return JoinShared(availableSession.shared, availableSession.localGamers);
        }

        public static NetworkSession JoinInvited(int maxLocalGamers)
        {
            if (acceptedInvite == null)
            {
                throw new InvalidOperationException("No invite has been accepted.");
            }
            KeyValuePair<Shared, SignedInGamer> invite = acceptedInvite.Value;
            acceptedInvite = null;
            // maxLocalGamers is ignored; only the gamer who accepted the invite joins.
            return JoinShared(invite.Key, new[] { invite.Value });
        }

        static NetworkSession JoinShared(Shared shared, IEnumerable<SignedInGamer> localGamers)
        {
            if (shared.ended || shared.Members.Count() + localGamers.Count() > shared.maxGamers)
            {
                throw new NetworkSessionJoinException("The session has ended or is full.");
            }
            return new NetworkSession(shared, localGamers);
        }

        /// <summary>
        /// Stand-in only, for tests: the gamer accepts an invite to the session; InviteAccepted is
        /// raised by the GamerServicesComponent's next Update, and JoinInvited then joins it.
        /// </summary>
        public static void SimulateInviteAccepted(NetworkSession session, SignedInGamer gamer)
        {
            pendingInvite = new KeyValuePair<Shared, SignedInGamer>(session.shared, gamer);
        }

        /// <summary>A new game starts on a fresh console: earlier games no longer hear invites.</summary>
        internal static void ForgetInviteHandlers()
        {
            InviteAccepted = null;
        }

        internal static void RaisePendingInvite()
        {
            if (pendingInvite == null) return;
            acceptedInvite = pendingInvite;
            pendingInvite = null;
            if (InviteAccepted != null) InviteAccepted(null, new InviteAcceptedEventArgs(acceptedInvite.Value.Value));
        }

        internal NetworkGamer GamerFor(SignedInGamer gamer)
        {
            NetworkGamer networkGamer;
            if (!known.TryGetValue(gamer, out networkGamer))
            {
                networkGamer = new NetworkGamer(this, gamer);
                known.Add(gamer, networkGamer);
            }
            return networkGamer;
        }

        void Joined(SignedInGamer gamer)
        {
            NetworkGamer networkGamer = GamerFor(gamer);
            pending.Enqueue(delegate()
            {
                allGamers.Add(networkGamer);
                if (GamerJoined != null) GamerJoined(this, new GamerJoinedEventArgs(networkGamer));
            });
        }

        void Left(SignedInGamer gamer)
        {
            NetworkGamer networkGamer = GamerFor(gamer);
            pending.Enqueue(delegate()
            {
                allGamers.Remove(networkGamer);
                if (GamerLeft != null) GamerLeft(this, new GamerLeftEventArgs(networkGamer));
            });
        }

        /// <summary>Raises this view's events since the last Update; counts a second's traffic every 60 calls.</summary>
        public void Update()
        {
            while (pending.Count > 0 && !disposed)
            {
                pending.Dequeue()();
            }
            // The traffic figures refresh once per 60 calls, not per elapsed second, so they match
            // XNA's per-second counts only when Update runs sixty times a second.
            if (++updates % 60 == 0)
            {
                BytesPerSecondSent = bytesSent;
                BytesPerSecondReceived = bytesReceived;
                bytesSent = 0;
                bytesReceived = 0;
            }
        }

        /// <summary>Leaves the session; when the host leaves, the session ends for everyone.</summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            shared.views.Remove(this);
            bool hostLeft = locals.Any(g => g.signedInGamer == shared.host);
            if (hostLeft)
            {
                shared.ended = true;
                sessions.Remove(shared);
            }
            foreach (NetworkSession view in shared.views)
            {
                foreach (LocalNetworkGamer gamer in locals) view.Left(gamer.signedInGamer);
                if (hostLeft)
                {
                    NetworkSession ending = view;
                    view.pending.Enqueue(delegate()
                    {
                        if (ending.SessionEnded != null) ending.SessionEnded(ending, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession));
                    });
                }
            }
        }
    }
}

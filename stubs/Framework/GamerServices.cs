// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.GamerServices): the console's signed-in
// profiles, the Guide and avatar descriptions. Each of pads 1..4 has a profile Gamer1..Gamer4
// that may play online and buy content. The game is in trial mode unless a test's own code sets
// Guide.SimulateTrialMode to false; the marketplace never unlocks it. Message boxes are printed
// and close at once; the Guide is never left on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Imitates the gamer services with four fixed signed-in profiles and a Guide whose
    /// asynchronous calls complete, running any callback, before they return; the component raises
    /// pending network invites on each of its updates.
    /// </summary>
    public enum MessageBoxIcon
    {
        None
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            Net.NetworkSession.RaisePendingInvite();
        }
    }

    public class GamerPrivileges
    {
        /// <summary>
        /// Both privileges are fixed to true here; XNA reads them from the signed-in profile.
        /// </summary>
        public bool AllowOnlineSessions { get { return true; } }
        public bool AllowPurchaseContent { get { return true; } }
    }

    public class GamerProfile
    {
        internal GamerProfile(Texture2D gamerPicture)
        {
            GamerPicture = gamerPicture;
        }

        public Texture2D GamerPicture { get; private set; }
        public RegionInfo Region { get { return new RegionInfo("US"); } }
    }

    public abstract class Gamer
    {
        public string Gamertag { get; protected set; }
        public object Tag { get; set; }

        public static SignedInGamerCollection SignedInGamers { get { return SignedInGamerCollection.Instance; } }
    }

    public class SignedInGamer : Gamer
    {
        readonly GamerProfile profile;

        internal SignedInGamer(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
            Gamertag = "Gamer" + ((int)playerIndex + 1);
            Privileges = new GamerPrivileges();
            profile = new GamerProfile(new Texture2D(Gamertag + "Picture", 64, 64, new Color[64 * 64]));
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPrivileges Privileges { get; private set; }

        public GamerProfile GetProfile()
        {
            return profile;
        }
    }

    public class SignedInGamerCollection : List<SignedInGamer>
    {
        internal static readonly SignedInGamerCollection Instance = new SignedInGamerCollection();

        SignedInGamerCollection()
        {
            for (int i = 0; i < 4; i++) Add(new SignedInGamer((PlayerIndex)i));
        }

        public SignedInGamer this[PlayerIndex index] { get { return this[(int)index]; } }
    }

    public class AvatarDescription
    {
        public AvatarDescription(byte[] data)
        {
            Description = data;
        }

        public byte[] Description { get; private set; }

        public static AvatarDescription CreateRandom()
        {
            byte[] data = new byte[1021];
            new Random().NextBytes(data);
            return new AvatarDescription(data);
        }

        /// <summary>The stand-in's profiles have their avatars at hand, so this completes at once.</summary>
        public static IAsyncResult BeginGetFromGamer(Gamer gamer, AsyncCallback callback, object state)
        {
            // The same avatar for the same gamer every time
            byte[] data = new byte[1021];
            for (int i = 0; i < data.Length; i++) data[i] = (byte)(gamer.Gamertag[i % gamer.Gamertag.Length] + i);
            return Guide.Completed(new AvatarDescription(data), callback, state);
        }

        public static AvatarDescription EndGetFromGamer(IAsyncResult result)
        {
            return (AvatarDescription)((Guide.CompletedResult)result).Result;
        }
    }

    public static class Guide
    {
        static Guide()
        {
            SimulateTrialMode = true;
        }

        public static bool SimulateTrialMode { get; set; }
        public static bool IsTrialMode { get { return SimulateTrialMode; } }
        public static bool IsVisible { get { return false; } }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Host.Print("marketplace");
        }

        /// <summary>
        /// Does nothing here; XNA opens the sign-in panes.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly) { }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Host.Print("message " + title + ": " + text);
            return Completed(null, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            // Always null, as if the box were cancelled; XNA returns the index of the chosen
            // button.
            return null;
        }

        internal class CompletedResult : IAsyncResult
        {
            public object Result;
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        internal static IAsyncResult Completed(object value, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult();
            result.Result = value;
            result.AsyncState = state;
            if (callback != null) callback(result);
            return result;
        }
    }
}

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dodge
{
    /// <summary>
    /// The four pads and their signed-in gamers, and the controlling pad: the one whose Start
    /// began the game. Slots 1 to 4 hold the local players' lives and scores; lives and score
    /// hold the local player's in a network game.
    /// </summary>
    class Player
    {
        public GamePadState gamePadState1, gamePadState2, gamePadState3, gamePadState4;
        public GamePadState lastGamePadState1, lastGamePadState2, lastGamePadState3, lastGamePadState4;
        public SignedInGamer gamer1, gamer2, gamer3, gamer4;
        public string name1, name2, name3, name4;
        public Texture2D gamerPicture1, gamerPicture2, gamerPicture3, gamerPicture4;
        public bool playing1, playing2, playing3, playing4;
        public int lives1, lives2, lives3, lives4;
        public float score1, score2, score3, score4;

        // Controlling pad, 0 until a pad's Start is pressed
        public int controllerNo = 0;
        public PlayerIndex playerIndex = PlayerIndex.One;
        public GamePadState gamePadState, lastGamePadState;
        public SignedInGamer gamer;
        public string name, lastName;
        public Texture2D gamerPicture;
        public string gamerRegion;
        public bool canPlayOnline;
        public bool canBuyGame;

        // Network game
        public int lives;
        public float score;

        /// <summary>
        /// Reads the four pads and their gamers, picks the controlling pad on the first Start
        /// pressed, and copies that pad's details.
        /// </summary>
        public void Update()
        {
            gamePadState1 = GamePad.GetState(PlayerIndex.One);
            gamePadState2 = GamePad.GetState(PlayerIndex.Two);
            gamePadState3 = GamePad.GetState(PlayerIndex.Three);
            gamePadState4 = GamePad.GetState(PlayerIndex.Four);

            UpdatePad(PlayerIndex.One, gamePadState1, out gamer1, out name1, out gamerPicture1);
            UpdatePad(PlayerIndex.Two, gamePadState2, out gamer2, out name2, out gamerPicture2);
            UpdatePad(PlayerIndex.Three, gamePadState3, out gamer3, out name3, out gamerPicture3);
            UpdatePad(PlayerIndex.Four, gamePadState4, out gamer4, out name4, out gamerPicture4);

            if (controllerNo == 0)
            {
                if (gamePadState1.Buttons.Start == ButtonState.Pressed) controllerNo = 1;
                else if (gamePadState2.Buttons.Start == ButtonState.Pressed) controllerNo = 2;
                else if (gamePadState3.Buttons.Start == ButtonState.Pressed) controllerNo = 3;
                else if (gamePadState4.Buttons.Start == ButtonState.Pressed) controllerNo = 4;
            }

            // Until a pad is chosen, pad 1 stands for the controller
            if (controllerNo == 2) { playerIndex = PlayerIndex.Two; gamePadState = gamePadState2; gamer = gamer2; name = name2; gamerPicture = gamerPicture2; }
            else if (controllerNo == 3) { playerIndex = PlayerIndex.Three; gamePadState = gamePadState3; gamer = gamer3; name = name3; gamerPicture = gamerPicture3; }
            else if (controllerNo == 4) { playerIndex = PlayerIndex.Four; gamePadState = gamePadState4; gamer = gamer4; name = name4; gamerPicture = gamerPicture4; }
            else { playerIndex = PlayerIndex.One; gamePadState = gamePadState1; gamer = gamer1; name = name1; gamerPicture = gamerPicture1; }

            gamerRegion = " ";
            if (gamer != null)
            {
                gamerRegion = gamer.GetProfile().Region.ThreeLetterWindowsRegionName;
            }
            canPlayOnline = gamer != null && gamer.Privileges.AllowOnlineSessions;
            canBuyGame = gamer != null && gamer.Privileges.AllowPurchaseContent;
        }

        void UpdatePad(PlayerIndex index, GamePadState state, out SignedInGamer padGamer, out string padName, out Texture2D padPicture)
        {
            padGamer = Gamer.SignedInGamers[index];
            padPicture = null;
            if (!state.IsConnected)
            {
                padName = "Gamepad Disconnected";
            }
            else if (padGamer != null)
            {
                padName = padGamer.Gamertag;
                padPicture = padGamer.GetProfile().GamerPicture;
            }
            else
            {
                padName = "Player " + ((int)index + 1);
            }
        }

        /// <summary>
        /// Three lives and no score for every slot. The playing flags stay as the menus set them.
        /// </summary>
        public void UpdateReset()
        {
            lives1 = 3;
            lives2 = 3;
            lives3 = 3;
            lives4 = 3;
            lives = 3;

            score1 = 0;
            score2 = 0;
            score3 = 0;
            score4 = 0;
            score = 0;
        }

        /// <summary>
        /// Keeps this frame's pads and name to compare with the next frame's.
        /// </summary>
        public void UpdateLastData()
        {
            lastGamePadState1 = gamePadState1;
            lastGamePadState2 = gamePadState2;
            lastGamePadState3 = gamePadState3;
            lastGamePadState4 = gamePadState4;
            lastGamePadState = gamePadState;
            lastName = name;
        }
    }
}

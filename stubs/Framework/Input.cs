// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Input): four gamepads and the keyboard, whose
// controls are those the Host's script holds down this frame. Vibration is printed on change.
using System;
using System.Globalization;
using System.Linq;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed
    }

    public enum Keys
    {
        Enter,
        Escape,
        Up,
        Down,
        Left,
        Right
    }

    public struct GamePadButtons
    {
        public ButtonState A { get; internal set; }
        public ButtonState B { get; internal set; }
        public ButtonState X { get; internal set; }
        public ButtonState Y { get; internal set; }
        public ButtonState Start { get; internal set; }
        public ButtonState Back { get; internal set; }
    }

    public struct GamePadDPad
    {
        public ButtonState Up { get; internal set; }
        public ButtonState Down { get; internal set; }
        public ButtonState Left { get; internal set; }
        public ButtonState Right { get; internal set; }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get; internal set; }
    }

    public struct GamePadState
    {
        public bool IsConnected { get; internal set; }
        public GamePadButtons Buttons { get; internal set; }
        public GamePadDPad DPad { get; internal set; }
        public GamePadThumbSticks ThumbSticks { get; internal set; }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            int pad = (int)playerIndex;
            GamePadState state = new GamePadState();
            if (!Host.Connected[pad])
            {
                return state;
            }

            GamePadButtons buttons = new GamePadButtons();
            buttons.A = Button(pad, "A");
            buttons.B = Button(pad, "B");
            buttons.X = Button(pad, "X");
            buttons.Y = Button(pad, "Y");
            buttons.Start = Button(pad, "Start");
            buttons.Back = Button(pad, "Back");
            GamePadDPad dPad = new GamePadDPad();
            dPad.Up = Button(pad, "DPadUp");
            dPad.Down = Button(pad, "DPadDown");
            dPad.Left = Button(pad, "DPadLeft");
            dPad.Right = Button(pad, "DPadRight");
            GamePadThumbSticks thumbSticks = new GamePadThumbSticks();
            thumbSticks.Left = new Vector2(Axis(pad, "StickRight", "StickLeft"), Axis(pad, "StickUp", "StickDown"));

            state.IsConnected = true;
            state.Buttons = buttons;
            state.DPad = dPad;
            state.ThumbSticks = thumbSticks;
            return state;
        }

        /// <summary>Runs the pad's two motors; prints the speeds when they change.</summary>
        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            int pad = (int)playerIndex;
            Vector2 speeds = new Vector2(leftMotor, rightMotor);
            if (Host.Vibrations[pad] != speeds)
            {
                Host.Vibrations[pad] = speeds;
                Host.Print("vibration " + (pad + 1) + " " + leftMotor.ToString(CultureInfo.InvariantCulture) + " " + rightMotor.ToString(CultureInfo.InvariantCulture));
            }
            return Host.Connected[pad];
        }

        static ButtonState Button(int pad, string control)
        {
            return Host.Held[pad].Contains(control) ? ButtonState.Pressed : ButtonState.Released;
        }

        static float Axis(int pad, string positive, string negative)
        {
            return (Host.Held[pad].Contains(positive) ? 1f : 0f) - (Host.Held[pad].Contains(negative) ? 1f : 0f);
        }
    }

    public struct KeyboardState
    {
        readonly Keys[] pressedKeys;

        internal KeyboardState(Keys[] pressedKeys) { this.pressedKeys = pressedKeys; }

        public bool IsKeyDown(Keys key) { return pressedKeys != null && Array.IndexOf(pressedKeys, key) >= 0; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState() { return new KeyboardState(Host.HeldKeys.ToArray()); }
    }
}

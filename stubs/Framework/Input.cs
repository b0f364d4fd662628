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

    /// <summary>
    /// Only six keys here, numbered from zero in this order; XNA's Keys covers the whole keyboard
    /// and gives each key its virtual-key code, so Enter is 13 there.
    /// </summary>
    public enum Keys
    {
        Enter,
        Escape,
        Up,
        Down,
        Left,
        Right
    }

    [Flags]
    public enum Buttons
    {
        /// <summary>
        /// Only these fourteen buttons, and most flag values differ from XNA's, where A is 4096 and
        /// the D-pad takes the lowest bits.
        /// </summary>
        A = 1,
        B = 2,
        X = 4,
        Y = 8,
        Start = 16,
        Back = 32,
        DPadUp = 64,
        DPadDown = 128,
        DPadLeft = 256,
        DPadRight = 512,
        LeftThumbstickLeft = 1024,
        LeftThumbstickRight = 2048,
        LeftThumbstickUp = 4096,
        LeftThumbstickDown = 8192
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
        /// <summary>A connected pad with its sticks and triggers where given and these buttons pressed.</summary>
        public GamePadState(Vector2 leftThumbStick, Vector2 rightThumbStick, float leftTrigger, float rightTrigger, params Buttons[] buttons) : this()
        {
            // The right stick and both triggers are ignored, and the thumbstick direction flags
            // are only read from the buttons given; XNA stores the sticks and triggers and works
            // out those flags from the stick positions.
            Buttons pressed = 0;
            foreach (Buttons button in buttons) pressed |= button;

            GamePadButtons padButtons = new GamePadButtons();
            padButtons.A = State(pressed, Input.Buttons.A);
            padButtons.B = State(pressed, Input.Buttons.B);
            padButtons.X = State(pressed, Input.Buttons.X);
            padButtons.Y = State(pressed, Input.Buttons.Y);
            padButtons.Start = State(pressed, Input.Buttons.Start);
            padButtons.Back = State(pressed, Input.Buttons.Back);
            GamePadDPad dPad = new GamePadDPad();
            dPad.Up = State(pressed, Input.Buttons.DPadUp);
            dPad.Down = State(pressed, Input.Buttons.DPadDown);
            dPad.Left = State(pressed, Input.Buttons.DPadLeft);
            dPad.Right = State(pressed, Input.Buttons.DPadRight);
            GamePadThumbSticks thumbSticks = new GamePadThumbSticks();
            thumbSticks.Left = leftThumbStick;

            IsConnected = true;
            Buttons = padButtons;
            DPad = dPad;
            ThumbSticks = thumbSticks;
        }

        public bool IsConnected { get; private set; }
        public GamePadButtons Buttons { get; private set; }
        public GamePadDPad DPad { get; private set; }
        public GamePadThumbSticks ThumbSticks { get; private set; }

        static ButtonState State(Buttons pressed, Buttons button)
        {
            return (pressed & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    public static class GamePad
    {
        /// <summary>The pad as the Host's script holds it this frame; the stick pushed fully.</summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            int pad = (int)playerIndex;
            if (!Host.Connected[pad])
            {
                return new GamePadState();
            }
            Buttons held = Host.Held[pad];
            Vector2 stick = new Vector2(Axis(held, Buttons.LeftThumbstickRight, Buttons.LeftThumbstickLeft), Axis(held, Buttons.LeftThumbstickUp, Buttons.LeftThumbstickDown));
            return new GamePadState(stick, Vector2.Zero, 0, 0, held);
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

        static float Axis(Buttons held, Buttons positive, Buttons negative)
        {
            return ((held & positive) != 0 ? 1f : 0f) - ((held & negative) != 0 ? 1f : 0f);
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

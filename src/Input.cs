/*
 * Turns the current and previous gamepad states into a horizontal avatar direction and a one-frame
 * jump flag, and clears both when avatar control is off.
 */
using Microsoft.Xna.Framework.Input;


namespace Dodge
{
    class Input
    {
        public float AvatarDirection;
        public bool AvatarJump;

        public Input()
        {
            AvatarDirection = 0;
            AvatarJump = false;

        }

        public void Update(GamePadState gamePadState,
                    GamePadState lastGamePadState, KeyboardState keyboardState,
                    KeyboardState lastKeyboardState,
                    bool controlAvatar)
        {
            if (controlAvatar)
            {
                // The D-pad overrides the stick's -1 to 1 X value; if Left and Right are both
                // pressed, Right wins.
                AvatarDirection = gamePadState.ThumbSticks.Left.X;
                if (gamePadState.DPad.Left == ButtonState.Pressed)
                    AvatarDirection = -1;
                if (gamePadState.DPad.Right == ButtonState.Pressed)
                    AvatarDirection = 1;

                // True only on the frame A goes from released to pressed, so holding A jumps once.
                if (gamePadState.Buttons.A == ButtonState.Pressed && lastGamePadState.Buttons.A == ButtonState.Released)
                    AvatarJump = true;
                else
                    AvatarJump = false;
            }
            else
            {
                AvatarDirection = 0;
                AvatarJump = false;
            }
        }

        public void UpdateReset()
        {
            AvatarDirection = 0;
            AvatarJump = false;
        }

    }
}

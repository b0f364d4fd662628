/*
 * Checks how Input turns the current and previous gamepad states into a direction and a jump that
 * fires once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Dodge.Tests
{
    public class InputTests
    {
        [Fact]
        public void HeldAJumpsOnceAndTheDPadOverridesTheStick()
        {
            Input input = new Input();
            GamePadState released = new GamePadState(new Vector2(-0.4f, 0), Vector2.Zero, 0, 0);
            GamePadState pressed = new GamePadState(new Vector2(-0.4f, 0), Vector2.Zero, 0, 0, Buttons.A, Buttons.DPadRight);

            input.Update(released, released, new KeyboardState(), new KeyboardState(), true);
            Assert.Equal(-0.4f, input.AvatarDirection);
            Assert.False(input.AvatarJump);

            // A is down now but was up before, so the jump fires. DPadRight gives 1, replacing the
            // stick's -0.4.
            input.Update(pressed, released, new KeyboardState(), new KeyboardState(), true);
            Assert.True(input.AvatarJump);
            Assert.Equal(1, input.AvatarDirection);

            // A is down in both states, so holding it gives no new jump.
            input.Update(pressed, pressed, new KeyboardState(), new KeyboardState(), true);
            Assert.False(input.AvatarJump);

            // With the last argument false, both outputs are off even though A is newly pressed.
            input.Update(pressed, released, new KeyboardState(), new KeyboardState(), false);
            Assert.False(input.AvatarJump);
            Assert.Equal(0, input.AvatarDirection);
        }
    }
}

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Dodge
{
    /// <summary>
    /// Short bursts of a pad's motors: SetVibration starts them, Update stops them once the
    /// burst's time is up.
    /// </summary>
    class Vibration
    {
        // length of a burst in seconds
        const float vibrationLength = 0.5f;

        bool[] vibrating = new bool[4];
        float[] stopTime = new float[4];

        public void SetVibration(float totalTime, int padNo, float leftMotor, float rightMotor)
        {
            GamePad.SetVibration((PlayerIndex)(padNo - 1), leftMotor, rightMotor);
            vibrating[padNo - 1] = true;
            stopTime[padNo - 1] = totalTime + vibrationLength;
        }

        public void Update(float totalTime)
        {
            for (int i = 0; i < 4; i++)
            {
                if (vibrating[i] && totalTime > stopTime[i])
                {
                    GamePad.SetVibration((PlayerIndex)i, 0f, 0f);
                    vibrating[i] = false;
                }
            }
        }
    }
}

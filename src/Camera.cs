using System;
using Microsoft.Xna.Framework;

namespace Dodge
{
    /// <summary>
    /// Follows behind and above the avatar looking ahead along the track, and circles it once a
    /// level is won. The menus set Position and Target directly.
    /// </summary>
    class Camera
    {
        public Vector3 Position = new Vector3(0, 0, 0);
        public Vector3 Target = new Vector3(0, 0, 1);

        // offsets from the avatar, turned with its heading
        Vector3 followOffset = new Vector3(0, 60, -150);
        Vector3 lookOffset = new Vector3(0, 30, 200);

        public void Update(float totalTime, Vector3 avatarPosition, Matrix facingMatrix, HeightMapInfo heightMapInfo, bool won)
        {
            if (won)
            {
                // One turn around the avatar about every 12.5 seconds
                float angle = totalTime * 0.5f;
                Position = avatarPosition + new Vector3((float)Math.Sin(angle) * 150, 60, (float)Math.Cos(angle) * 150);
                Target = avatarPosition + new Vector3(0, 20, 0);
            }
            else
            {
                Position = avatarPosition + Vector3.Transform(followOffset, facingMatrix);
                Target = avatarPosition + Vector3.Transform(lookOffset, facingMatrix);
            }

            // never below the ground
            if (heightMapInfo.IsOnHeightmap(Position))
            {
                Position.Y = Math.Max(Position.Y, heightMapInfo.GetHeight(Position) + 10);
            }
        }
    }
}

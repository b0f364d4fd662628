/*
 * Exercises the avatar's obstacle handling, its track bounds and the height map by calling
 * Avatar.Update frame by frame on flat ground at height 0. NewAvatar builds an avatar with empty
 * animation data 100 units before the origin. LivesLost runs it past one obstacle and counts each
 * frame on which liveLost is raised, clearing the flag after each count. The height map checks
 * compare GetHeight and IsOnHeightmap against a 3 by 3 grid with cells 10 apart.
 */
using System.Collections.Generic;
using CustomAvatarAnimation;
using Microsoft.Xna.Framework;
using Xunit;

namespace Dodge.Tests
{
    public class AvatarTests
    {
        static readonly HeightMapInfo ground = Maps.Flat(0);

        static Avatar NewAvatar()
        {
            CustomAvatarAnimationData blank = new CustomAvatarAnimationData();
            Avatar avatar = new Avatar(blank, blank, blank);
            // At the 1.5 units a frame passed in LivesLost, the avatar reaches Z = 0 after about
            // 67 frames (100 / 1.5).
            avatar.Position = new Vector3(0, 0, -100);
            return avatar;
        }

        /// <summary>
        /// Runs the avatar frame by frame past a hedge at the origin, jumping on the given frame,
        /// and counts the lives lost as the game does.
        /// </summary>
        static int LivesLost(Avatar avatar, int jumpFrame = -1, float direction = 0, int frames = 200)
        {
            // A single obstacle of kind 1 at the origin fills the first pair of lists; the second
            // pair stays empty.
            List<Vector3> hedge = new List<Vector3> { new Vector3(0, -1, 0) };
            List<int> hedgeType = new List<int> { 1 };
            int lost = 0;
            GameTime gameTime = new GameTime();
            for (int frame = 0; frame < frames; frame++)
            {
                // Time is frame / 60, so 60 frames make one second. The jump flag is true only on
                // jumpFrame, so the default of -1 never jumps.
                avatar.Update(gameTime, frame / 60f, null, "Runner", true, ground, direction, 1.5f, frame == jumpFrame,
                              hedge, hedgeType, new List<Vector3>(), new List<int>(), false, null);
                if (avatar.liveLost)
                {
                    lost++;
                    // The flag is cleared here after counting, so a later frame is counted only if
                    // liveLost is raised again.
                    avatar.liveLost = false;
                }
            }
            return lost;
        }

        [Fact]
        public void AnObstacleCostsOneLifeUnlessJumpedOrInvulnerable()
        {
            Assert.Equal(1, LivesLost(NewAvatar()));

            // The jump starts 51 frames in, at Z = -23.5, and is over the hedge while passing it
            Avatar jumper = NewAvatar();
            Assert.Equal(0, LivesLost(jumper, jumpFrame: 51));
            Assert.False(jumper.jumping);
            Assert.Equal(0, jumper.Position.Y);
            // A jump started on frame 40, at Z = -40, is already over when the hedge is reached,
            // so a life is lost.
            Assert.Equal(1, LivesLost(NewAvatar(), jumpFrame: 40));

            Avatar invulnerable = NewAvatar();
            invulnerable.invulnerable = true;
            invulnerable.powerUpInvulnerableTime = 0;
            Assert.Equal(0, LivesLost(invulnerable));
            // the power-up runs out after a few seconds
            Assert.Equal(0, LivesLost(invulnerable, frames: 320));
            Assert.False(invulnerable.invulnerable);
        }

        [Fact]
        public void TheRunStaysBetweenTheFences()
        {
            Avatar left = NewAvatar();
            // Holding direction -1 for 60 frames pushes the avatar to the left limit, which sits 7
            // inside TrackHalfWidth; the right side mirrors it.
            LivesLost(left, direction: -1, frames: 60);
            Assert.Equal(-Avatar.TrackHalfWidth + 7, left.Position.X);
            Avatar right = NewAvatar();
            LivesLost(right, direction: 1, frames: 60);
            Assert.Equal(Avatar.TrackHalfWidth - 7, right.Position.X);
            // Steering does not slow the run: 60 frames at 1.5 give Z = -100 + 90 = -10.
            Assert.Equal(-100 + 60 * 1.5f, right.Position.Z);
        }

        [Fact]
        public void HeightMapGivesInterpolatedHeightsWithinItsBounds()
        {
            // The first index runs along X and the second along Z, and the grid is centred on the
            // origin, so it spans -10 to 10 on both axes.
            float[,] heights = { { 0, 10, 20 }, { 30, 40, 50 }, { 60, 70, 80 } };
            HeightMapInfo map = new HeightMapInfo(heights, 10);

            Assert.Equal(0, map.GetHeight(new Vector3(-10, 0, -10)));
            // The position's Y is ignored; the centre point reads heights[1, 1].
            Assert.Equal(40, map.GetHeight(new Vector3(0, 99, 0)));
            Assert.Equal(20, map.GetHeight(new Vector3(-5, 0, -5)));
            // X = 5 lies halfway between X columns 1 and 2, and Z = -2.5 lies 0.75 of the way from
            // Z column 0 to 1. Along Z this gives 37.5 for column 1 and 67.5 for column 2, and
            // halfway between them is 52.5.
            Assert.Equal(52.5f, map.GetHeight(new Vector3(5, 0, -2.5f)), 3);
            Assert.True(map.IsOnHeightmap(new Vector3(-10, -500, 9.9f)));
            // X = 10 is the far edge, and the edge counts as outside; X = -10 counts as inside.
            Assert.False(map.IsOnHeightmap(new Vector3(10, 0, 0)));
            Assert.False(map.IsOnHeightmap(new Vector3(0, 0, -10.1f)));
            Assert.Equal(-10, map.minZ);
            Assert.Equal(10, map.maxZ);
        }
    }
}

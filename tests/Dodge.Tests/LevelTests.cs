/*
 * Checks Level loading and updates on a ground of known height. Load builds a map with Maps.Map
 * and calls LoadLevel, and Update feeds one avatar position and box to all four player slots. The
 * checks cover where pick-ups and lines are placed, how pick-up events fire, and the timing of
 * completion and failure.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace Dodge.Tests
{
    public class LevelTests
    {
        static Level Load(HeightMapInfo ground, params string[] rows)
        {
            Level level = new Level();
            level.level1Map = Maps.Map(rows);
            level.LoadLevel(ground);
            return level;
        }

        static void Update(Level level, float totalTime, Vector3 avatar, int lives = 3)
        {
            // The box reaches 7 units to each side and 40 units up from the avatar's feet.
            BoundingBox box = new BoundingBox(avatar + new Vector3(-7, 0, -7), avatar + new Vector3(7, 40, 7));
            level.Update(new GameTime(), totalTime, true, false, false, false, lives, 0, 0, 0,
                         avatar, Vector3.Zero, Vector3.Zero, Vector3.Zero, box, box, box, box, true);
        }

        [Fact]
        public void MapColoursPlacePickUpsAndLinesOnTheTerrain()
        {
            Level level = Load(Maps.Flat(20), "..S..", "I...L", ".C.P.", "..F..");

            Assert.Equal(new[] { new Vector3(-45, 45, 48) }, level.invicibleUpPositions);
            Assert.Equal(new[] { new Vector3(43, 45, 48) }, level.lifeUpPositions);
            // Rows are 48 apart along Z, so second-row pick-ups sit at Z = 96.
            Assert.Equal(new[] { new Vector3(-23, 45, 96) }, level.scoreUpPositions);
            Assert.Equal(new[] { new Vector3(21, 45, 96) }, level.speedUpPositions);
            Assert.Equal(new Vector3(-1, 20, -7), level.startLinePosition);
            Assert.Equal(new Vector3(-1, 20, 137), level.finishLinePosition);
            Assert.Single(level.invicibleUpHit);

            // Off the terrain a pick-up keeps its placeholder height
            float[,] small = new float[3, 3];
            // The 3 by 3 grid with cells 10 apart spans only -10 to 10, so a pick-up at X = -45
            // lies off it.
            Level off = Load(new HeightMapInfo(small, 10), "I....");
            Assert.Equal(-250, off.invicibleUpPositions[0].Y);
        }

        [Fact]
        public void PickUpIsCollectedOnceAndRaisesOneEvent()
        {
            Level level = Load(Maps.Flat(0), "..I..", ".....", "..L..");
            Vector3 atPickUp = new Vector3(0, 0, 0);

            Update(level, 1.0f, atPickUp);
            Assert.True(level.invicibleUpEvent);
            Assert.False(level.lifeUpEvent);
            // The event is raised only on the frame of collection; invicibleUpHit keeps it from
            // firing again.
            Update(level, 1.1f, atPickUp);
            Assert.False(level.invicibleUpEvent);
            Assert.True(level.invicibleUpHit[0]);
            // Moving to Z = 96, the second row's pick-up, raises the life event.
            Update(level, 1.2f, new Vector3(0, 0, 96));
            Assert.True(level.lifeUpEvent);
        }

        [Fact]
        public void LevelCompletesAfterTheFinishLineAndFailsWithoutLives()
        {
            Level level = Load(Maps.Flat(0), "..S..", ".....", "..F..");
            Vector3 past = new Vector3(0, 0, 100);

            // The line counts only 8 s after the start; the level finishes 3 s after that
            Update(level, 10f, new Vector3(0, 0, -350));
            // (89 + 350) / 22 is 19 in integer division.
            Assert.Equal((89 + 350) / 22, level.distanceRemaining);
            Update(level, 17.9f, past);
            Assert.False(level.completed);
            // -11 / 22 is 0 in integer division, so the distance reads 0 just past the line.
            Assert.Equal(-11 / 22, level.distanceRemaining);
            Update(level, 18.1f, past);
            // At 18.1 s the crossing counts, and slot 0 of levelCompleted is set.
            Assert.True(level.completed);
            Assert.True(level.levelCompleted[0]);
            Update(level, 21.0f, past);
            // Finish follows 3 s after completion at 18.1 s, so 21.0 s is too early and 21.2 s is
            // late enough.
            Assert.False(level.finish);
            Update(level, 21.2f, past);
            Assert.True(level.finish);

            Level lost = Load(Maps.Flat(0), "..S..", ".....", "..F..");
            // With no lives left the level fails at once and later finishes without completing,
            // even past the line.
            Update(lost, 5f, Vector3.Zero, lives: 0);
            Assert.True(lost.failed);
            Update(lost, 9f, past, lives: 0);
            Assert.False(lost.completed);
            Assert.True(lost.finish);
        }
    }
}

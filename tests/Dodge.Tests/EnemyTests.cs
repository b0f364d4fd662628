/*
 * Checks that EnemyStatic and EnemyMoving take each obstacle's kind and position from a map built
 * by Maps.Map. It also checks that each moving kind starts moving once the level position passes
 * its own distance, and that falling kinds stop at the ground.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Dodge.Tests
{
    public class EnemyTests
    {
        [Fact]
        public void StaticObstaclesTakeTheirKindAndPlaceFromTheMap()
        {
            EnemyStatic enemies = new EnemyStatic();
            enemies.LoadData(Maps.Map("hbnt", "ckoI"), Maps.Flat(11));

            Assert.Equal(new[] { 1, 5, 2, 6, 3, 7, 4 }, enemies.objectType);
            Assert.Equal(new Vector3(-48, 10, 0), enemies.Positions[0]);
            // Columns start at X = -48 and are 24 apart; the second row is 48 further along Z.
            Assert.Equal(new Vector3(-48, 10, 48), enemies.Positions[1]);
            // balloons float 40 above the ground
            Assert.Equal(new Vector3(-24, 50, 0), enemies.Positions[2]);
            Assert.Equal(new Vector3(24, 10, 0), enemies.Positions[6]);
        }

        [Fact]
        public void MovingObstaclesWakeAtTheirDistanceAndFallingOnesStop()
        {
            EnemyMoving enemies = new EnemyMoving();
            enemies.LoadData(Maps.Map("VMHTBKGNR", ".........", "........."), Maps.Flat(1));

            Assert.Equal(Enumerable.Range(1, 9), enemies.objectType);
            Assert.Equal(new Vector3(-48, 0, 0), enemies.Positions[0]);
            Assert.Equal(new Vector3(-36, 12, 0), enemies.Positions[1]);
            // The sixth kind starts 1600 above the ground, which the falling check at the end
            // relies on.
            Assert.Equal(new Vector3(70, 1600, 0), enemies.Positions[5]);

            // Each kind wakes when the level passes its Z less its distance
            float[] wakeDistances = { 500, 50, 62, 500, 400, 1150, 300, 850, 500 };
            for (int i = 0; i < 9; i++)
            {
                EnemyMoving single = new EnemyMoving();
                single.LoadData(Maps.Map("VMHTBKGNR"[i] + "."), Maps.Flat(1));
                // The object lies at Z = 0, so one unit short of its distance it stays still and
                // one unit past it moves. On that first moving update lastObjectMoving is still
                // false.
                single.Update(-wakeDistances[i] - 1);
                Assert.False(single.objectMoving[0]);
                single.Update(-wakeDistances[i] + 1);
                Assert.True(single.objectMoving[0]);
                Assert.False(single.lastObjectMoving[0]);
            }

            // Colas and tonnes fall 1600 units onto the ground and stop there
            for (int frame = 0; frame < 400; frame++) enemies.Update(2000);
            Assert.Equal(0, enemies.Positions[5].Y);
            Assert.Equal(0, enemies.Positions[7].Y);
        }
    }
}

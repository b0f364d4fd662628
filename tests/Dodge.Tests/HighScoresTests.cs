using System.Linq;
using Xunit;

namespace Dodge.Tests
{
    public class HighScoresTests
    {
        [Fact]
        public void NewScoresTakeTheirRankAndTheTableKeepsTwenty()
        {
            HighScores table = new HighScores();
            table.AddNewScore("Fifty", 50);
            table.AddNewScore("Ten", 10);
            table.AddNewScore("Thirty", 30);
            table.AddNewScore("Forty", 40);
            Assert.Equal(new[] { "Fifty", "Forty", "Thirty", "Ten" }, table.playersNames.Take(4));
            Assert.Equal(new[] { 50, 40, 30, 10, 0 }, table.playersScores.Take(5));

            // A tie ranks below the score it ties; a disconnected pad is never entered
            table.AddNewScore("Also Thirty", 30);
            table.AddNewScore("Gamepad Disconnected", 45);
            Assert.Equal(new[] { "Fifty", "Forty", "Thirty", "Also Thirty", "Ten", " " }, table.playersNames.Take(6));

            for (int i = 1; i <= 20; i++) table.AddNewScore("Player " + i, 100 + i);
            Assert.Equal(20, table.playersScores.Count);
            Assert.Equal("Player 20", table.playersNames[0]);
            Assert.Equal(101, table.playersScores[19]);
            Assert.DoesNotContain("Fifty", table.playersNames);

            // A tie with the last of a full table is not inserted
            table.AddNewScore("Also 101", 101);
            Assert.DoesNotContain("Also 101", table.playersNames);
        }
    }
}

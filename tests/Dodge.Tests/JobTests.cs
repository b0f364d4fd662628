using System.IO;
using Xunit;

namespace Dodge.Tests
{
    /// <summary>
    /// One test for each job of the game, each through the real Game1 and a script of commands.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartScreenLeadsToMainMenuAndChoosesTheSaveDevice()
        {
            string output = GameRun.Play(GameRun.ToMainMenu);

            int start = GameRun.FrameOf(output, " Press  Start  To | ");
            Assert.True(start > 0);
            Assert.Contains("Begin The Game | Begin The Game | [buttonShadow] | [buttonStart]", output);
            Assert.Contains("Lorderel  2010", output);
            int menu = GameRun.FrameOf(output, "screen: [menuBG] | Main Menu");
            Assert.True(menu > start);
            Assert.Equal(menu, GameRun.FrameOf(output, "cue select"));
            Assert.True(File.Exists(Path.Combine(GameRun.SaveFolder, "test.xml")));
        }
    }
}

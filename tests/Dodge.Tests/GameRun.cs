using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dodge.Tests
{
    /// <summary>
    /// Runs the real Game1 as Program does, with a script of commands as its input, and returns
    /// what it printed. Runs start from an empty save folder unless asked to keep it.
    /// </summary>
    static class GameRun
    {
        // Start screen to main menu, and the frames a menu needs before it takes input
        public const string ToMainMenu = "wait 150\nStart\nwait 60\n";
        public const string ToLevelOne = ToMainMenu + "key:Enter\nwait 60\nkey:Enter\nwait 60\nkey:Enter\n";
        // The one container folder the game makes under SavedGames when it chooses the save device
        public static string SaveFolder => Directory.GetDirectories("SavedGames").Single();

        public static string Play(string script, bool fullGame = false, bool keepSaves = false, Action<Game1> setup = null)
        {
            if (!keepSaves && Directory.Exists("SavedGames")) Directory.Delete("SavedGames", true);
            StringWriter output = new StringWriter();
            Host.In = new StringReader(script);
            Host.Out = output;
            Guide.SimulateTrialMode = !fullGame;
            try
            {
                using (Game1 game = new Game1())
                {
                    if (setup != null) setup(game);
                    game.Run();
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
            return output.ToString();
        }

        /// <summary>The frame number of the first line holding the text, or -1.</summary>
        public static int FrameOf(string output, string text, int after = 0)
        {
            foreach (string line in output.Split('\n'))
            {
                int space = line.IndexOf(' ');
                int frame;
                if (space > 0 && int.TryParse(line.Substring(0, space), out frame) && frame > after && line.Contains(text)) return frame;
            }
            return -1;
        }
    }
}

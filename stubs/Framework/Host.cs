// Stand-in for the Xbox 360 console that runs an XNA 3.1 game: it reads the player's controls
// from a script of commands and prints what a person would see and hear, one line per event,
// each starting with the frame number. This class is the stand-in's own; XNA has no such type.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public static class Host
    {
        /// <summary>The commands, one a line. Tests hand in their own before Game.Run.</summary>
        public static TextReader In = Console.In;
        /// <summary>Where the frames' screens, cues, messages and vibrations are printed.</summary>
        public static TextWriter Out = Console.Out;

        public static int Frame;

        internal static readonly bool[] Connected = { true, true, true, true };
        internal static readonly Buttons[] Held = new Buttons[4];
        internal static readonly HashSet<Keys> HeldKeys = new HashSet<Keys>();
        internal static readonly Vector2[] Vibrations = new Vector2[4];

        static readonly List<string> screen = new List<string>();
        static string lastScreen;
        static readonly Queue<Action> frames = new Queue<Action>();
        static BlockingCollection<string> typedLines;

        public static void Print(string line)
        {
            Out.WriteLine(Frame.ToString(CultureInfo.InvariantCulture) + " " + line);
            Out.Flush();
        }

        internal static void AddToScreen(string item)
        {
            screen.Add(item.Replace("\n", " "));
        }

        /// <summary>Resets the console for a new run: pads plugged in and released, no screen yet.</summary>
        internal static void Start()
        {
            Frame = 0;
            lastScreen = null;
            screen.Clear();
            frames.Clear();
            for (int i = 0; i < 4; i++) { Connected[i] = true; Held[i] = 0; Vibrations[i] = Vector2.Zero; }
            HeldKeys.Clear();
            typedLines = null;
            if (In == Console.In && !Console.IsInputRedirected)
            {
                // A person types at a terminal: the game runs on while the next line is awaited.
                typedLines = new BlockingCollection<string>();
                Thread reader = new Thread(delegate()
                {
                    string line;
                    while ((line = In.ReadLine()) != null) typedLines.Add(line);
                    typedLines.CompleteAdding();
                });
                reader.IsBackground = true;
                reader.Start();
            }
        }

        internal static bool RealTime { get { return typedLines != null; } }

        /// <summary>
        /// Sets the controls for the next frame from the script. False once the script has ended.
        /// </summary>
        internal static bool NextFrame()
        {
            while (frames.Count == 0)
            {
                string line;
                if (typedLines != null)
                {
                    if (!typedLines.TryTake(out line))
                    {
                        if (typedLines.IsCompleted) return false;
                        frames.Enqueue(Release);
                        break;
                    }
                }
                else if ((line = In.ReadLine()) == null)
                {
                    return false;
                }
                Parse(line.Trim());
            }
            Frame++;
            screen.Clear();
            frames.Dequeue()();
            return true;
        }

        /// <summary>Prints the frame's screen when it differs from the last one printed.</summary>
        internal static void EndFrame()
        {
            string shown = string.Join(" | ", screen);
            if (shown != lastScreen)
            {
                Print("screen: " + shown);
                lastScreen = shown;
            }
        }

        static void Release()
        {
            for (int i = 0; i < 4; i++) Held[i] = 0;
            HeldKeys.Clear();
        }

        static void Parse(string line)
        {
            if (line.Length == 0) return;
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int count = 1;
            if (words.Length > 1 && !int.TryParse(words[1], NumberStyles.None, CultureInfo.InvariantCulture, out count))
            {
                Console.Error.WriteLine("unknown command: " + line);
                return;
            }
            string command = words[0];
            if (command == "wait")
            {
                for (int i = 0; i < count; i++) frames.Enqueue(Release);
                return;
            }
            if (command == "unplug" || command == "plug")
            {
                if (count >= 1 && count <= 4) Connected[count - 1] = command == "plug";
                return;
            }
            Action hold;
            if (command.StartsWith("key:", StringComparison.Ordinal))
            {
                Keys key;
                if (!Enum.TryParse(command.Substring(4), out key))
                {
                    Console.Error.WriteLine("unknown key: " + line);
                    return;
                }
                hold = delegate() { Release(); HeldKeys.Add(key); };
            }
            else
            {
                int pad = 0;
                string control = command;
                if (command.Length > 2 && command[1] == ':' && command[0] >= '1' && command[0] <= '4')
                {
                    pad = command[0] - '1';
                    control = command.Substring(2);
                }
                Buttons button;
                if (!Controls.TryGetValue(control, out button))
                {
                    Console.Error.WriteLine("unknown command: " + line);
                    return;
                }
                hold = delegate() { Release(); Held[pad] = button; };
            }
            for (int i = 0; i < count; i++) frames.Enqueue(hold);
            frames.Enqueue(Release);
        }

        static readonly Dictionary<string, Buttons> Controls = new Dictionary<string, Buttons>
        {
            { "A", Buttons.A }, { "B", Buttons.B }, { "X", Buttons.X }, { "Y", Buttons.Y },
            { "Start", Buttons.Start }, { "Back", Buttons.Back },
            { "DPadUp", Buttons.DPadUp }, { "DPadDown", Buttons.DPadDown }, { "DPadLeft", Buttons.DPadLeft }, { "DPadRight", Buttons.DPadRight },
            { "StickLeft", Buttons.LeftThumbstickLeft }, { "StickRight", Buttons.LeftThumbstickRight },
            { "StickUp", Buttons.LeftThumbstickUp }, { "StickDown", Buttons.LeftThumbstickDown }
        };
    }
}

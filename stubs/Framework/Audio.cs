// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Audio): the XACT engine, banks and cues. The
// project's XACT files must exist beside the program; no sound is made, but every cue that
// starts playing is printed as "cue NAME".
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions
    {
        Immediate
    }

    static class XactFile
    {
        /// <summary>Throws as XACT does when a settings or bank file is missing.</summary>
        public static void Open(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, path);
            if (!File.Exists(full))
            {
                throw new FileNotFoundException("XACT file not found", full);
            }
        }
    }

    public class AudioEngine
    {
        public AudioEngine(string settingsFile)
        {
            XactFile.Open(settingsFile);
        }

        public void Update() { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
            XactFile.Open(nonStreamingWaveBankFilename);
        }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename)
        {
            XactFile.Open(filename);
        }

        public Cue GetCue(string name)
        {
            return new Cue(name);
        }

        public void PlayCue(string name)
        {
            GetCue(name).Play();
        }
    }

    /// <summary>
    /// A cue plays until it is stopped; a stopped cue cannot play again, as in XACT.
    /// </summary>
    public class Cue
    {
        bool played;
        bool stopped;

        internal Cue(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public bool IsPaused { get; private set; }
        public bool IsPlaying { get { return played && !stopped; } }

        public void Play()
        {
            if (played)
            {
                throw new InvalidOperationException("A cue can only be played once.");
            }
            played = true;
            Host.Print("cue " + Name);
        }

        public void Pause()
        {
            IsPaused = IsPlaying;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void Stop(AudioStopOptions options)
        {
            if (played) stopped = true;
            IsPaused = false;
        }
    }
}

/*
 * Keeps a fixed-length high-score table as two parallel lists of names and scores, highest first,
 * where AddNewScore slots in a score that beats an entry and pushes the lower entries down.
 */
using System;
using System.Collections.Generic;

namespace Dodge
{
    class HighScores
    {

        public List<String> playersNames;
        public List<int> playersScores;
        public int highScoreSize = 20;

        /// <summary>
        /// Both lists start with highScoreSize placeholder entries, so their indexes line up from
        /// the start.
        /// </summary>
        public HighScores()
        {
            playersNames = new List<String>();
            for (int i = 0; i < highScoreSize; i++)
            {
                playersNames.Add(" ");
            }

            playersScores = new List<int>();
            for (int i = 0; i < highScoreSize; i++)
            {
                playersScores.Add(0);
            }

        }

        public void AddNewScore(String newName, int newScore)
        {
            bool needToAdd = false;
            int indexToInsert = 0;
            // Scanning back to front leaves indexToInsert at the first slot the new score beats;
            // with 50, 30, 0 and a new 40 it ends at 1. Equal scores never displace an entry.
            for (int i = playersScores.Count - 1; i >= 0; i--)
            {

                if (newScore > playersScores[i])
                {
                    needToAdd = true;
                    indexToInsert = i;

                }
            }

            if (needToAdd && newName != "Gamepad Disconnected")
            {
                // Shifting from the end moves each entry before it is overwritten, and the last
                // entry drops off the table.
                for (int i = playersScores.Count - 1; i > indexToInsert; i--)
                {
                    playersNames[i] = playersNames[i - 1];
                    playersScores[i] = playersScores[i - 1];
                }

                playersNames[indexToInsert] = newName;
                playersScores[indexToInsert] = newScore;
            }
        }

    }
}

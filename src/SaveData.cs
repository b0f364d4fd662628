using System.Collections.Generic;

namespace Dodge
{
    /// <summary>
    /// The four high score tables as saved in highScores.xml: names and scores in rank order.
    /// </summary>
    public class SaveData
    {
        public List<string> soloPlayersNames;
        public List<int> soloPlayersScores;

        public List<string> multiPlayersNames;
        public List<int> multiPlayersScores;

        public List<string> livePlayersNames;
        public List<int> livePlayersScores;

        public List<string> linkPlayersNames;
        public List<int> linkPlayersScores;
    }
}

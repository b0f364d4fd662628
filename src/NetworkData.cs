using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// Tag of each gamer in a network session: what is known of that gamer, and the last data
    /// sent or received for it. Lives and level numbers are shorts and the score an int, as they
    /// go on the wire.
    /// </summary>
    class NetworkData
    {
        // gamer details
        public string gamerName;
        public Texture2D gamerPicture;
        public string gamerRegion;
        public AvatarDescription gamerAvatarDescription;
        public bool gamerTalking;
        public bool gamerDetailsReceived;
        public bool gamerDetailsSent;
        public bool gamerDetailsRemoteReceived;

        // player data
        public Vector3 avatarPositionData;
        public float avatarDirectionData;
        public bool avatarJumpingData;
        public short livesData;
        public int scoreData;

        // level data
        public short levelNoData;
        public List<bool> invicibleUpHitData;
        public List<bool> lifeUpHitData;
        public List<bool> scoreUpHitData;
        public List<bool> speedUpHitData;

        // host data
        public bool hostUpdated;
        public short hostLevelNoData;
        public float levelPositionData;
        public float movementSpeedData;
    }
}

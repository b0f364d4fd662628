/*
 * Loads one of eight level map textures, turns specially coloured pixels into world positions for
 * four kinds of power-up and for start and finish lines, and lifts them onto the terrain through
 * HeightMapInfo. Update runs once per frame: it marks power-ups touched by avatar boxes, decides
 * fail or completion, computes the distance shown to players, and turns newly set hit flags into
 * one-frame event flags. Draw renders the instanced models and hides collected items by scaling
 * them to zero, while DrawOverlays shows text driven by the same state. The map textures must be
 * assigned and LoadLevel called before Update or Draw. DrawOverlays reads the event flags that the
 * latest Update set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Dodge
{
    /// <summary>
    /// Per-level state shared by loading, per-frame updating and drawing; all fields are public
    /// except the power-up message, so callers read results such as finish and distanceRemaining
    /// directly.
    /// </summary>
    class Level
    {

        /// <summary>
        /// One-based index that picks which levelNMap LoadLevel uses and which levelCompleted slot
        /// Update marks (levelNumber - 1).
        /// </summary>
        public int levelNumber;
        /// <summary>
        /// Set to 8 by the constructor, matching the eight map texture fields.
        /// </summary>
        public int lastLevelNumber;
        /// <summary>
        /// Completion flag per level slot; the constructor creates twelve, and Update sets index
        /// levelNumber - 1 when the finish line is crossed.
        /// </summary>
        public List<bool> levelCompleted;
        public List<bool> lastlevelCompleted;
        /// <summary>
        /// Texture chosen by LoadLevel for the current levelNumber and passed to LoadData.
        /// </summary>
        public Texture2D levelMap;
        /// <summary>
        /// Map textures must be assigned by the caller before LoadLevel, since LoadData reads
        /// Width, Height and pixel data from the chosen one.
        /// </summary>
        public Texture2D level1Map;
        public Texture2D level2Map;
        public Texture2D level3Map;
        public Texture2D level4Map;
        public Texture2D level5Map;
        public Texture2D level6Map;
        public Texture2D level7Map;
        public Texture2D level8Map;
        /// <summary>
        /// Fixed starting point set by every LoadLevel call, whatever the level.
        /// </summary>
        public Vector3 avatarStartPosition;
        /// <summary>
        /// False until the first Update after LoadLevel, which then records startTime.
        /// </summary>
        public bool started;
        /// <summary>
        /// Game time of the first Update; the 8 second completion grace and the overlay timings are
        /// measured from it.
        /// </summary>
        public float startTime;
        /// <summary>
        /// Latched true once any playing avatar passes the finish line's Z after the grace period,
        /// and stays true until the next LoadLevel.
        /// </summary>
        public bool completed;
        /// <summary>
        /// Latched true once no slot has a playing avatar with lives left; while set, completion is
        /// no longer checked.
        /// </summary>
        public bool failed;
        /// <summary>
        /// Game time when failure or completion was first detected; finish is raised more than 3
        /// seconds after it.
        /// </summary>
        public float finishTime;
        /// <summary>
        /// Signal for the caller that the end delay has passed and the level is over.
        /// </summary>
        public bool finish;
        /// <summary>
        /// Invincibility power-ups: positions come from the map, the hit list runs parallel to the
        /// positions, and the last-frame list lets Update detect new hits.
        /// </summary>
        public InstancedModel invicibleUpModel;
        /// <summary>
        /// Filled by LoadData with one entry per matching pixel; LoadLevel sizes both hit lists to
        /// its count.
        /// </summary>
        public List<Vector3> invicibleUpPositions;
        /// <summary>
        /// True once any avatar box has touched item i; the item then stops being tested and is
        /// drawn at zero scale.
        /// </summary>
        public List<bool> invicibleUpHit;
        /// <summary>
        /// Copy of the hit flags from the end of the previous Update, compared against the current
        /// flags to raise invicibleUpEvent.
        /// </summary>
        public List<bool> lastInvicibleUpHit;
        /// <summary>
        /// One world matrix per position, resized and rebuilt in every Draw call.
        /// </summary>
        public Matrix[] invicibleUpModelTransforms;
        /// <summary>
        /// Scratch box moved onto each item in turn during Update; after the loop it holds the box
        /// of the last item.
        /// </summary>
        public BoundingBox invicibleUpBoundingBox;
        /// <summary>
        /// True only for the Update in which at least one item of this kind was newly hit.
        /// </summary>
        public bool invicibleUpEvent;

        /// <summary>
        /// Life power-ups, handled exactly as the invincibility group: positions, parallel hit
        /// flags, last-frame copy, per-draw transforms, scratch box and one-frame event.
        /// </summary>
        public InstancedModel lifeUpModel;
        public List<Vector3> lifeUpPositions;
        public List<bool> lifeUpHit;
        public List<bool> lastLifeUpHit;
        public Matrix[] lifeUpModelTransforms;
        public BoundingBox lifeUpBoundingBox;
        public bool lifeUpEvent;

        /// <summary>
        /// Score power-ups, handled the same way as the other power-up groups.
        /// </summary>
        public InstancedModel scoreUpModel;
        public List<Vector3> scoreUpPositions;
        public List<bool> scoreUpHit;
        public List<bool> lastScoreUpHit;
        public Matrix[] scoreUpModelTransforms;
        public BoundingBox scoreUpBoundingBox;
        public bool scoreUpEvent;

        /// <summary>
        /// Speed power-ups, handled the same way as the other power-up groups.
        /// </summary>
        public InstancedModel speedUpModel;
        public List<Vector3> speedUpPositions;
        public List<bool> speedUpHit;
        public List<bool> lastSpeedUpHit;
        public Matrix[] speedUpModelTransforms;
        public BoundingBox speedUpBoundingBox;
        public bool speedUpEvent;

        /// <summary>
        /// Label for the latest power-up event; LoadLevel resets it to a single space, and
        /// DrawOverlays sets it when an event flag is up.
        /// </summary>
        private String powerUpMessage;
        /// <summary>
        /// Game time when DrawOverlays last saw an event flag; the spinning label is shown for 1.5
        /// seconds after it.
        /// </summary>
        public float powerUpTime;
        /// <summary>
        /// Yaw angle shared by all power-up models; Update adds 2.5 degrees per call, so the spin
        /// speed depends on how often Update runs.
        /// </summary>
        public float powerUpRotation;

        /// <summary>
        /// Start line marker, placed from the grey pixel and drawn from a one-element transform
        /// array.
        /// </summary>
        public InstancedModel startLineModel;
        public Vector3 startLinePosition;
        public Matrix[] startLineModelTransform;

        /// <summary>
        /// Finish line marker; its Z is also the threshold for completion and for
        /// distanceRemaining.
        /// </summary>
        public InstancedModel finishLineModel;
        public Vector3 finishLinePosition;
        public Matrix[] finishLineModelTransform;

        /// <summary>
        /// Smallest finish-line Z gap among playing avatars divided by 22 with integer division,
        /// shown with an "ft" suffix.
        /// </summary>
        public int distanceRemaining;

        // set numbers
        public Level()
        {
            // Starts at the first map; LoadLevel reads this value to pick the texture.
            levelNumber = 1;
            lastLevelNumber = 8;

            // initialize level completed list
            levelCompleted = new List<bool>();
            // Twelve slots are created, more than the eight maps, so indexing with levelNumber - 1
            // for levels 1 to 8 stays in range.
            for (int i = 0; i < 12; i++)
            {
                levelCompleted.Add(false);
            }

        }

        // Initialize
        public void LoadLevel(HeightMapInfo heightMapInfo)
        {
            // default values
            started = false;
            // These flags are cleared so a reloaded level does not inherit the previous run's end
            // state; clearing started makes the next Update record a fresh startTime.
            completed = false;
            failed = false;
            finish = false;
            // The same start position is used for every level rather than one read from the map.
            avatarStartPosition = new Vector3(0, -1500, -350);

            // load data from correct level map
            if (levelNumber == 1)
            {
                // levelNumber must be 1 to 8. Any other value runs no LoadData, so the position
                // lists keep their previous contents, or stay null on a first call and the count
                // loops below would throw.
                levelMap = level1Map;
                LoadData(levelMap,heightMapInfo);
            }
            if (levelNumber == 2)
            {
                levelMap = level2Map;
                LoadData(levelMap, heightMapInfo);
            }
            if (levelNumber == 3)
            {
                levelMap = level3Map;
                LoadData(levelMap, heightMapInfo);
            }
            if (levelNumber == 4)
            {
                levelMap = level4Map;
                LoadData(levelMap, heightMapInfo);
            }
            if (levelNumber == 5)
            {
                levelMap = level5Map;
                LoadData(levelMap, heightMapInfo);
            }
            if (levelNumber == 6)
            {
                levelMap = level6Map;
                LoadData(levelMap, heightMapInfo);
            }
            if (levelNumber == 7)
            {
                levelMap = level7Map;
                LoadData(levelMap, heightMapInfo);
            }
            if (levelNumber == 8)
            {
                levelMap = level8Map;
                LoadData(levelMap, heightMapInfo);
            }

            // initialize hit lists for power up detection
            // initialize last frame hit lists as well to detect for hit event
            invicibleUpHit = new List<bool>();
            // Hit lists are rebuilt after LoadData because their lengths must match the new
            // position counts; Update and Draw index the hit lists with the same i as the
            // positions. The last-frame lists start false so the first touch registers as a
            // change.
            lastInvicibleUpHit = new List<bool>();
            for (int i = 0; i < invicibleUpPositions.Count; i++)
            {
                invicibleUpHit.Add(false);
                lastInvicibleUpHit.Add(false);
            }
            lifeUpHit = new List<bool>();
            lastLifeUpHit = new List<bool>();
            for (int i = 0; i < lifeUpPositions.Count; i++)
            {
                lifeUpHit.Add(false);
                lastLifeUpHit.Add(false);
            }
            scoreUpHit = new List<bool>();
            lastScoreUpHit = new List<bool>();
            for (int i = 0; i < scoreUpPositions.Count; i++)
            {
                scoreUpHit.Add(false);
                lastScoreUpHit.Add(false);
            }
            speedUpHit = new List<bool>();
            lastSpeedUpHit = new List<bool>();
            for (int i = 0; i < speedUpPositions.Count; i++)
            {
                speedUpHit.Add(false);
                lastSpeedUpHit.Add(false);
            }

            // initialize new power up message
            powerUpMessage = " ";
            // Restarts the shared spin angle for the new level.
            powerUpRotation = 0;
        }


        /// <summary>
        /// Scans every pixel of the map for exact colour matches and records a world position for
        /// each match, then replaces Y with terrain height where the point lies on the heightmap.
        /// The four position lists are replaced on each call, but the start and finish positions
        /// are only overwritten when a matching pixel exists.
        /// </summary>
        public void LoadData(Texture2D levelMap, HeightMapInfo heightMapInfo)
        {
            // get dimensions of map
            int mapWidth = levelMap.Width;
            int mapHeight = levelMap.Height;

            // scan map and record locations of power ups and track marker lines
            //
            // power ups identified as
            // invicibility up: [  0,255,  0]
            // life        up: [  0,192,  0]
            // score       up: [  0,128,  0]
            // speed       up: [  0, 64,  0]
            // start marker line: [128,128,128]
            // finish marker line: [255,255,255]

            // load pixel colors in an array
            Color[] mapPixels = new Color[mapWidth * mapHeight];
            // GetData fills the array row by row, so pixel (column, row) sits at column + row *
            // width.
            levelMap.GetData(mapPixels);

            // get size of map in game
            int mapScaleXZ = 22;
            invicibleUpPositions = new List<Vector3>();
            lifeUpPositions = new List<Vector3>();
            scoreUpPositions = new List<Vector3>();
            speedUpPositions = new List<Vector3>();

            // The outer loop walks pixel columns (named y) and the inner loop walks rows (named
            // z), so later matches come from higher columns and then higher rows.
            for (int y = 0; y < mapWidth; y++)
            {
                for (int z = 0; z < mapHeight; z++)
                {
                    // Colours must match all three channels exactly; any pixel with another
                    // colour, including near-misses from filtering or compression, is ignored.
                    Color color = mapPixels[y + z * mapWidth];

                    // invicibility up - green
                    if ((color.R == 0) && (color.G == 255) && (color.B == 0))
                    {
                        // Every matching pixel adds its own power-up, so a blob of several green
                        // pixels makes several overlapping items.
                        invicibleUpPositions.Add(new Vector3(mapScaleXZ * y - 45, -250, 24 * z*2));
                    }

                    // life up - green
                    if ((color.R == 0) && (color.G == 192) && (color.B == 0))
                    {
                        lifeUpPositions.Add(new Vector3(mapScaleXZ * y - 45, -250, 24 * z*2));
                    }

                    // score up - green
                    if ((color.R == 0) && (color.G == 128) && (color.B == 0))
                    {
                        scoreUpPositions.Add(new Vector3(mapScaleXZ * y - 45, -250, 24 * z*2));
                    }

                    // speed up - green
                    if ((color.R == 0) && (color.G == 64) && (color.B == 0))
                    {
                        speedUpPositions.Add(new Vector3(mapScaleXZ * y - 45, -250, 24 * z * 2));
                    }

                    // start - gray
                    if ((color.R == 128) && (color.G == 128) && (color.B == 128))
                    {
                        // Only one start position is kept: each grey pixel overwrites the last, so
                        // the one found last in scan order wins. With no grey pixel the previous
                        // value remains, which is the zero vector on the first load.
                        startLinePosition = new Vector3(mapScaleXZ * y - 45, -250, 24 * z * 2);
                    }

                    // finish - white
                    if ((color.R == 255) && (color.G == 255) && (color.B == 255))
                    {
                        // As with the start line, the last white pixel in scan order sets the
                        // finish, and a map with no white pixel keeps the previous finish
                        // position.
                        finishLinePosition = new Vector3(mapScaleXZ * y - 45, -250, 24 * z * 2);
                    }

                }
            }

            // set the heights of the power ups according to the terrain heightmap
            for (int i = 0; i < invicibleUpPositions.Count; i++)
            {
                // Items are raised 25 units above the terrain; a point off the heightmap keeps Y =
                // -250.
                if (heightMapInfo.IsOnHeightmap(invicibleUpPositions[i]))
                {
                    float positionHeight = heightMapInfo.GetHeight(invicibleUpPositions[i]) + 25;
                    invicibleUpPositions[i] = new Vector3(invicibleUpPositions[i].X, positionHeight, invicibleUpPositions[i].Z);
                }
            }
            for (int i = 0; i < lifeUpPositions.Count; i++)
            {
                if (heightMapInfo.IsOnHeightmap(lifeUpPositions[i]))
                {
                    float positionHeight = heightMapInfo.GetHeight(lifeUpPositions[i]) + 25;
                    lifeUpPositions[i] = new Vector3(lifeUpPositions[i].X, positionHeight, lifeUpPositions[i].Z);
                }
            }
            for (int i = 0; i < scoreUpPositions.Count; i++)
            {
                if (heightMapInfo.IsOnHeightmap(scoreUpPositions[i]))
                {
                    float positionHeight = heightMapInfo.GetHeight(scoreUpPositions[i]) + 25;
                    scoreUpPositions[i] = new Vector3(scoreUpPositions[i].X, positionHeight, scoreUpPositions[i].Z);
                }
            }
            for (int i = 0; i < speedUpPositions.Count; i++)
            {
                if (heightMapInfo.IsOnHeightmap(speedUpPositions[i]))
                {
                    float positionHeight = heightMapInfo.GetHeight(speedUpPositions[i]) + 25;
                    speedUpPositions[i] = new Vector3(speedUpPositions[i].X, positionHeight, speedUpPositions[i].Z);
                }
            }

            // set the heights of the start and finsh lines (offset slightly)
            if (heightMapInfo.IsOnHeightmap(startLinePosition))
            {
                // Lines sit directly on the terrain with no vertical offset and are moved 7 units
                // back in Z.
                float positionHeight = heightMapInfo.GetHeight(startLinePosition);
                startLinePosition = new Vector3(startLinePosition.X, positionHeight, startLinePosition.Z-7);
            }
            if (heightMapInfo.IsOnHeightmap(finishLinePosition))
            {
                float positionHeight = heightMapInfo.GetHeight(finishLinePosition);
                finishLinePosition = new Vector3(finishLinePosition.X, positionHeight, finishLinePosition.Z-7);
            }

        }


        /// <summary>
        /// Per-frame logic for up to four player slots. With localGame true, each slot counts only
        /// while its playing flag is set; with localGame false, only avatar box 1 is tested for
        /// power-ups, regardless of playing1. Fail, completion and distance checks use all four
        /// playing flags in both modes.
        /// </summary>
        public void Update(GameTime gameTime, float totalTime,
                                            bool playing1, bool playing2, bool playing3, bool playing4,
                                            int playerLives1, int playerLives2, int playerLives3, int playerLives4, 
                                            Vector3 avatarPosition1, Vector3 avatarPosition2, Vector3 avatarPosition3, Vector3 avatarPosition4,
                                            BoundingBox avatarBoundingBox1, BoundingBox avatarBoundingBox2, BoundingBox avatarBoundingBox3, BoundingBox avatarBoundingBox4,
                                            bool localGame)
        {
            // reset events
            invicibleUpEvent = false;
            lifeUpEvent = false;
            scoreUpEvent = false;
            speedUpEvent = false;
            
            // start time at first update
            if (!started)
            {
                // startTime comes from the first Update, not from LoadLevel, so the grace period
                // begins when play actually starts.
                startTime = totalTime;
                started = true;
            }

            // test for collision with power ups to hit them
            for (int i = 0; i < invicibleUpPositions.Count; i++)
            {
                // The pickup box spans 28 units in X, 33 upward from the item's position and 24 in
                // Z. It is rebuilt for every item, including ones already hit.
                invicibleUpBoundingBox.Min = new Vector3(-14, 0,-12) + invicibleUpPositions[i];
                invicibleUpBoundingBox.Max = new Vector3(14, 33,12) + invicibleUpPositions[i];
                // Collected items are skipped, so a hit is permanent until LoadLevel rebuilds the
                // lists.
                if (!invicibleUpHit[i])
                {

                    if (localGame)
                    {
                        // Any overlapping player sets the same flag; which player collected the
                        // item is not recorded, and several players touching in one frame still
                        // produce one hit.
                        if (playing1 && avatarBoundingBox1.Intersects(invicibleUpBoundingBox))
                        { invicibleUpHit[i] = true; }
                        if (playing2 && avatarBoundingBox2.Intersects(invicibleUpBoundingBox))
                        { invicibleUpHit[i] = true; }
                        if (playing3 && avatarBoundingBox3.Intersects(invicibleUpBoundingBox))
                        { invicibleUpHit[i] = true; }
                        if (playing4 && avatarBoundingBox4.Intersects(invicibleUpBoundingBox))
                        { invicibleUpHit[i] = true; }
                    }
                    // Only player 1's box is tested here, and its playing flag is not checked.
                    if (!localGame)
                    {
                        if (avatarBoundingBox1.Intersects(invicibleUpBoundingBox))
                        { invicibleUpHit[i] = true; }
                    }
                }
            }
            for (int i = 0; i < lifeUpPositions.Count; i++)
            {
                lifeUpBoundingBox.Min = new Vector3(-14, 0, -12) + lifeUpPositions[i];
                lifeUpBoundingBox.Max = new Vector3(14, 33, 12) + lifeUpPositions[i];
                if (!lifeUpHit[i])
                {
                    if (localGame)
                    {
                        if (playing1 && avatarBoundingBox1.Intersects(lifeUpBoundingBox))
                        { lifeUpHit[i] = true; }
                        if (playing2 && avatarBoundingBox2.Intersects(lifeUpBoundingBox))
                        { lifeUpHit[i] = true; }
                        if (playing3 && avatarBoundingBox3.Intersects(lifeUpBoundingBox))
                        { lifeUpHit[i] = true; }
                        if (playing4 && avatarBoundingBox4.Intersects(lifeUpBoundingBox))
                        { lifeUpHit[i] = true; }
                    }
                    if (!localGame)
                    {
                        if (avatarBoundingBox1.Intersects(lifeUpBoundingBox))
                        { lifeUpHit[i] = true; }
                    }
                }
            }
            for (int i = 0; i < scoreUpPositions.Count; i++)
            {
                scoreUpBoundingBox.Min = new Vector3(-14, 0, -12) + scoreUpPositions[i];
                scoreUpBoundingBox.Max = new Vector3(14, 33, 12) + scoreUpPositions[i];
                if (!scoreUpHit[i])
                {
                    if (localGame)
                    {
                        if (playing1 && avatarBoundingBox1.Intersects(scoreUpBoundingBox))
                        { scoreUpHit[i] = true; }
                        if (playing2 && avatarBoundingBox2.Intersects(scoreUpBoundingBox))
                        { scoreUpHit[i] = true; }
                        if (playing3 && avatarBoundingBox3.Intersects(scoreUpBoundingBox))
                        { scoreUpHit[i] = true; }
                        if (playing4 && avatarBoundingBox4.Intersects(scoreUpBoundingBox))
                        { scoreUpHit[i] = true; }
                    }
                    if (!localGame)
                    {
                        if (avatarBoundingBox1.Intersects(scoreUpBoundingBox))
                        { scoreUpHit[i] = true; }
                    }
                }
            }
            for (int i = 0; i < speedUpPositions.Count; i++)
            {
                speedUpBoundingBox.Min = new Vector3(-14, 0,-12) + speedUpPositions[i];
                speedUpBoundingBox.Max = new Vector3(14, 33,12) + speedUpPositions[i];
                if (!speedUpHit[i])
                {
                    if (localGame)
                    {
                        if (playing1 && avatarBoundingBox1.Intersects(speedUpBoundingBox))
                        { speedUpHit[i] = true; }
                        if (playing2 && avatarBoundingBox2.Intersects(speedUpBoundingBox))
                        { speedUpHit[i] = true; }
                        if (playing3 && avatarBoundingBox3.Intersects(speedUpBoundingBox))
                        { speedUpHit[i] = true; }
                        if (playing4 && avatarBoundingBox4.Intersects(speedUpBoundingBox))
                        { speedUpHit[i] = true; }
                    }
                    if (!localGame)
                    {
                        if (avatarBoundingBox1.Intersects(speedUpBoundingBox))
                        { speedUpHit[i] = true; }
                    }
                }
            }

            // check for level fail
            if (((playing1 && playerLives1 == 0) || !playing1) && ((playing2 && playerLives2 == 0) || !playing2) &&
                ((playing3 && playerLives3 == 0) || !playing3) && ((playing4 && playerLives4 == 0) || !playing4) || failed==true)
            { 
                // record game end time if first test
                if (!failed)
                { finishTime = totalTime; }
                
                // set failed flag so we dont override the time every pass
                failed = true;

                // finish this level if 3 seconds have passed
                if (totalTime-finishTime > 3)
                { finish = true; }
            }

            // check for level complete from crossing finish line
            if (!failed && totalTime > startTime + 8) // give few seconds to pass over initial start region
            {
                // Crossing is judged only by Z: any playing avatar whose Z is beyond the finish
                // line's Z completes the level for everyone, and completed == true keeps the latch
                // running for the end timer.
                if (
                    (playing1 && avatarPosition1.Z > finishLinePosition.Z) ||
                    (playing2 && avatarPosition2.Z > finishLinePosition.Z) ||
                    (playing3 && avatarPosition3.Z > finishLinePosition.Z) ||
                    (playing4 && avatarPosition4.Z > finishLinePosition.Z) ||
                    completed == true)
                {
                    // record game end time if first test
                    if (!completed)
                    { finishTime = totalTime; }

                    // set completed flag so we dont override the time every pass
                    completed = true;
                    // Throws if levelNumber is outside 1 to 12, since the list has twelve entries.
                    levelCompleted[levelNumber - 1] = true;


                    // finish this level if 3 seconds have passed
                    if (totalTime - finishTime > 3)
                    { finish = true; }
                }
            }

            // track distance remaining
            int dist1;
            // Slots that are not playing get 100000 so they never win the Math.Min below.
            if (playing1) { dist1 = (int)finishLinePosition.Z - (int)avatarPosition1.Z; } else { dist1 = 100000; }
            int dist2;
            if (playing2) { dist2 = (int)finishLinePosition.Z - (int)avatarPosition2.Z; } else { dist2 = 100000; }
            int dist3;
            if (playing3) { dist3 = (int)finishLinePosition.Z - (int)avatarPosition3.Z; } else { dist3 = 100000; }
            int dist4;
            if (playing4) { dist4 = (int)finishLinePosition.Z - (int)avatarPosition4.Z; } else { dist4 = 100000; }
            // 44 / 2 is integer 22, matching the X pixel scale, and integer division truncates
            // toward zero. Example: finish Z 4800 and nearest avatar Z 1500 gives 3300 / 22 = 150;
            // with no slot playing the result is 100000 / 22 = 4545.
            distanceRemaining = Math.Min(dist1, Math.Min(dist2, Math.Min(dist3, dist4)))/(44/2);

            // rotation speed of the power up models
            powerUpRotation = powerUpRotation + MathHelper.ToRadians(2.5f);


            // check for power up events (occurs when hit variable that is FALSE in last pass changes to TRUE in this pass)
            for (int i = 0; i < invicibleUpHit.Count; i++)
            {
                if (lastInvicibleUpHit[i] != invicibleUpHit[i])
                {
                    invicibleUpEvent = true;
                }
            }
            // The copy must come after the comparison; copying first would make the lists equal
            // and no event would ever fire.
            for (int i = 0; i < invicibleUpHit.Count; i++)
            {
                lastInvicibleUpHit[i] = invicibleUpHit[i];
            }

            for (int i = 0; i < lifeUpHit.Count; i++)
            {
                if (lastLifeUpHit[i] != lifeUpHit[i])
                {
                    lifeUpEvent = true;
                }
            }
            for (int i = 0; i < lifeUpHit.Count; i++)
            {
                lastLifeUpHit[i] = lifeUpHit[i];
            }

            for (int i = 0; i < scoreUpHit.Count; i++)
            {
                if (lastScoreUpHit[i] != scoreUpHit[i])
                {
                    scoreUpEvent = true;
                }
            }
            for (int i = 0; i < scoreUpHit.Count; i++)
            {
                lastScoreUpHit[i] = scoreUpHit[i];
            }

            for (int i = 0; i < speedUpHit.Count; i++)
            {
                if (lastSpeedUpHit[i] != speedUpHit[i])
                {
                    speedUpEvent = true;
                }
            }
            for (int i = 0; i < speedUpHit.Count; i++)
            {
                lastSpeedUpHit[i] = speedUpHit[i];
            }


        }

        /// <summary>
        /// Builds one transform per item and passes each kind's whole array to its instanced model.
        /// Array.Resize creates the array on first use and tracks the position counts after a
        /// reload.
        /// </summary>
        public void Draw(Matrix viewMatrix, Matrix projectionMatrix)
        {
            // draw power up objects
            Array.Resize(ref invicibleUpModelTransforms, invicibleUpPositions.Count);
            // Collected items keep their slot but get a zero-scale matrix, so the instance array
            // length stays equal to the position count.
            for (int i = 0; i < invicibleUpPositions.Count; i++)
            {
                // XNA uses row vectors, so the factors apply left to right: a 45 degree roll, a
                // uniform scale of 5, the shared spin about Y, then the move to the item's
                // position.
                if (!invicibleUpHit[i])
                { invicibleUpModelTransforms[i] = Matrix.CreateFromYawPitchRoll(0, 0, MathHelper.ToRadians(45))
                                                * Matrix.CreateScale(5)
                                                * Matrix.CreateFromYawPitchRoll(powerUpRotation, 0, 0)
                                                * Matrix.CreateTranslation(invicibleUpPositions[i]); }
                else { invicibleUpModelTransforms[i] = Matrix.CreateScale(0); }
            }
            invicibleUpModel.DrawInstances(invicibleUpModelTransforms, viewMatrix, projectionMatrix);

            Array.Resize(ref lifeUpModelTransforms, lifeUpPositions.Count);
            for (int i = 0; i < lifeUpPositions.Count; i++)
            {
                if (!lifeUpHit[i])
                { lifeUpModelTransforms[i] = Matrix.CreateFromYawPitchRoll(0, 0, MathHelper.ToRadians(45))
                                                * Matrix.CreateScale(5)
                                                * Matrix.CreateFromYawPitchRoll(powerUpRotation, 0, 0)
                                                * Matrix.CreateTranslation(lifeUpPositions[i]); }
                else { lifeUpModelTransforms[i] = Matrix.CreateScale(0); }
            }
            lifeUpModel.DrawInstances(lifeUpModelTransforms, viewMatrix, projectionMatrix);

            Array.Resize(ref scoreUpModelTransforms, scoreUpPositions.Count);
            for (int i = 0; i < scoreUpPositions.Count; i++)
            {
                if (!scoreUpHit[i])
                { scoreUpModelTransforms[i] = Matrix.CreateFromYawPitchRoll(0, 0, MathHelper.ToRadians(45))
                                                * Matrix.CreateScale(5)
                                                * Matrix.CreateFromYawPitchRoll(powerUpRotation, 0, 0)
                                                * Matrix.CreateTranslation(scoreUpPositions[i]); }
                else { scoreUpModelTransforms[i] = Matrix.CreateScale(0); }
            }
            scoreUpModel.DrawInstances(scoreUpModelTransforms, viewMatrix, projectionMatrix);

            Array.Resize(ref speedUpModelTransforms, speedUpPositions.Count);
            for (int i = 0; i < speedUpPositions.Count; i++)
            {
                if (!speedUpHit[i])
                { speedUpModelTransforms[i] = Matrix.CreateFromYawPitchRoll(0, 0, MathHelper.ToRadians(45))
                                                * Matrix.CreateScale(5)
                                                * Matrix.CreateFromYawPitchRoll(powerUpRotation, 0, 0)
                                                * Matrix.CreateTranslation(speedUpPositions[i]); }
                else { speedUpModelTransforms[i] = Matrix.CreateScale(0); }
            }
            speedUpModel.DrawInstances(speedUpModelTransforms, viewMatrix, projectionMatrix);

            // draw start and finish lines
            Array.Resize(ref startLineModelTransform, 1);
            startLineModelTransform[0] = Matrix.CreateScale(9.8f)
                                       * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), 0, 0)
                                       * Matrix.CreateTranslation(startLinePosition);
            startLineModel.DrawInstances(startLineModelTransform, viewMatrix, projectionMatrix);                                              
            Array.Resize(ref finishLineModelTransform, 1);
            finishLineModelTransform[0] = Matrix.CreateScale(9.8f)
                                        * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), 0, 0)
                                        * Matrix.CreateTranslation(finishLinePosition);
            finishLineModel.DrawInstances(finishLineModelTransform, viewMatrix, projectionMatrix);
            
        }

        /// <summary>
        /// Draws the text overlays from state left by Update: a level started banner, the complete
        /// or game over banner, the distance readout and a spinning power-up label. It must run
        /// after Update in the same frame to see that frame's event flags.
        /// </summary>
        public void DrawOverlays(GraphicsDeviceManager graphics, SpriteBatch spriteBatch,
                                 float totalTime,
                                 SpriteFont fontVeryLarge, SpriteFont fontRegular, SpriteFont fontSmall)
        {
            // screen center
            Vector2 centerScreen = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.1f);

            // indicate if level is being started
            // draw a shadow offset in the center
            if ((totalTime - startTime > 1) && (totalTime - startTime < 3.5) && failed==false)
            {
                String messageStart = "Level  Started";
                Vector2 messageStartSize = fontVeryLarge.MeasureString(messageStart);
                Vector2 messageStartPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.5f) - messageStartSize / 2;
                // Each string is drawn twice, dark first and then bright offset by 2 pixels down
                // and right, so the dark copy reads as a shadow. Subtracting half the measured
                // size centres the text on the viewport.
                spriteBatch.DrawString(fontVeryLarge, messageStart, messageStartPosition, Color.DarkRed);
                messageStartPosition = new Vector2(messageStartPosition.X + 2, messageStartPosition.Y + 2);
                spriteBatch.DrawString(fontVeryLarge, messageStart, messageStartPosition, Color.Orange);
            }

            // indicate if level is over
            // draw a shadow offset in the center
            if ((completed == true) && (failed == false))
            {
                String messageOver = "Level  Complete";
                Vector2 messageOverSize = fontVeryLarge.MeasureString(messageOver);
                Vector2 messageOverPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.5f) - messageOverSize / 2;
                spriteBatch.DrawString(fontVeryLarge, messageOver, messageOverPosition, Color.DarkRed);
                messageOverPosition = new Vector2(messageOverPosition.X + 2, messageOverPosition.Y + 2);
                spriteBatch.DrawString(fontVeryLarge, messageOver, messageOverPosition, Color.Orange);
            }

            // indicate if player has failed the level
            // draw a shadow offset in the center
            if (failed == true)
            {
                String messageFail = "Game  Over";
                Vector2 messageFailSize = fontVeryLarge.MeasureString(messageFail);
                Vector2 messageFailPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.5f) - messageFailSize / 2;
                spriteBatch.DrawString(fontVeryLarge, messageFail, messageFailPosition, Color.Black);
                messageFailPosition = new Vector2(messageFailPosition.X + 2, messageFailPosition.Y + 2);
                spriteBatch.DrawString(fontVeryLarge, messageFail, messageFailPosition, Color.Red);
            }

            // indicate remaining distance to finsh line (disappear if completed)
            if (!completed)
            {
                // The leading space in the label helps it line up with the longer second line once
                // the block is centred.
                String messageDistance = " Distance\nRemaining";
                Vector2 messageDistanceSize = fontRegular.MeasureString(messageDistance);
                Vector2 messageDistancePosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.16f) - messageDistanceSize/2;
                spriteBatch.DrawString(fontRegular, messageDistance, messageDistancePosition, Color.DarkRed);
                messageDistancePosition = new Vector2(messageDistancePosition.X + 1, messageDistancePosition.Y + 1);
                spriteBatch.DrawString(fontRegular, messageDistance, messageDistancePosition, Color.Orange);

                String messageDistanceNumber = distanceRemaining.ToString()+"ft";
                Vector2 messageDistanceNumberSize = fontRegular.MeasureString(messageDistanceNumber);
                Vector2 messageDistanceNumberPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.5f, graphics.GraphicsDevice.Viewport.Height * 0.215f) - messageDistanceNumberSize / 2;
                spriteBatch.DrawString(fontRegular, messageDistanceNumber, messageDistanceNumberPosition, Color.DarkRed);
                messageDistanceNumberPosition = new Vector2(messageDistanceNumberPosition.X + 1, messageDistanceNumberPosition.Y + 1);
                spriteBatch.DrawString(fontRegular, messageDistanceNumber, messageDistanceNumberPosition, Color.Orange);
            }

            // indicate a power up has occured for 1500ms
            // draw a shadow offset and rotate
            //
            // must indicate AFTER actually starting the game as to not mask the level started message
            if (invicibleUpEvent || lifeUpEvent || scoreUpEvent || speedUpEvent)
            {
                // When several events fire in the same frame, the later checks overwrite the
                // message, so speed beats score, score beats life and life beats invincibility.
                powerUpTime = totalTime;
                if (invicibleUpEvent)
                { powerUpMessage = "Invincibility"; }
                if (lifeUpEvent)
                { powerUpMessage = "Life Up"; }
                if (scoreUpEvent)
                { powerUpMessage = "Score Up"; }
                if (speedUpEvent)
                { powerUpMessage = "Speed Up"; }

            }
            // The label shows for 1.5 seconds after powerUpTime, but not after completion or
            // failure or before 3.5 seconds from start. A pickup at 2.5 seconds therefore appears
            // only from 3.5 to 4.0 seconds.
            if ((totalTime < powerUpTime + 1.5) && (completed == false) && (failed == false) && (totalTime - startTime > 3.5)) // starting (1.0 sec) + big text (2.5 sec)
            {
                // This local shadows the field and spins the text at 240 degrees per second, one
                // full turn over the 1.5 second display.
                float powerUpRotation = MathHelper.ToRadians((totalTime - powerUpTime) * 240);
                // Scale falls linearly from 1 to 0 over 1.5 seconds, for example 0.5 at 0.75
                // seconds; Math.Max keeps it from going negative.
                float powerUpScale = Math.Max(0, (1.5f - (totalTime - powerUpTime)) / 1.5f);
                Vector2 messagePowerUpSize = fontVeryLarge.MeasureString(powerUpMessage);
                // The origin is the middle of the unscaled text and the position the anchor at 70%
                // width and 40% height, so the text spins and shrinks around that point.
                Vector2 messagePowerUpPosition = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.7f, graphics.GraphicsDevice.Viewport.Height * 0.4f);
                spriteBatch.DrawString(fontVeryLarge, powerUpMessage, messagePowerUpPosition, Color.Orange, powerUpRotation, messagePowerUpSize / 2, powerUpScale, SpriteEffects.None, 0);

            }
        }

    }
}

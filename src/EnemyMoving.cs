/*
 * Turns a colour-coded level map into a list of enemy objects, then animates and draws them each
 * frame. LoadData scans the map pixels into the parallel lists Positions and objectType and lifts
 * each object onto the terrain. It then builds the per-type animation lists (leg angles, rotor and
 * spin angles, starting heights) and one moving flag per object. Update runs once per frame with
 * the player's progress along Z and starts each object's motion once that progress passes a
 * distance set for its type. Draw rebuilds world matrices from the same lists and issues one
 * instanced draw per model. All three walk Positions in the same order, because each per-type list
 * is indexed by how many objects of that type came earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dodge
{
    public class EnemyMoving
    {
        //------------------------------------------------------------------
        // ENEMY INTERACTIONS
        //------------------------------------------------------------------

        // position of each of the enemy objects
        public List<Vector3> Positions;
        // a type of "enemy object" must be specified for each position
        public List<int> objectType;
        // tracks whether each object is within the enemy rendering area
        public List<bool> objectMoving;
        /// <summary>
        /// Copy of objectMoving taken at the start of each Update, so comparing the two lists shows
        /// which objects began moving during the latest frame; both lists hold one flag per entry
        /// in Positions.
        /// </summary>
        public List<bool> lastObjectMoving;

        // the originating cows have bodies, but no legs
        public Matrix[] ModelTransforms;
        /// <summary>
        /// Body model; Draw gives it one matrix per type-1 object, built from scale 5, a 180-degree
        /// yaw and the object's position.
        /// </summary>
        public InstancedModel bovineModel;
        /// <summary>
        /// Drawn four times per bovine, with matrices taken from bovineLegModelTransforms.
        /// </summary>
        public InstancedModel bovineLegModel;
        /// <summary>
        /// Four matrices per bovine, at 4 * (the bovine's rank among type-1 objects) + leg number;
        /// resized in every Draw.
        /// </summary>
        public Matrix[] bovineLegModelTransforms;
        /// <summary>
        /// Filled with zeros at load and overwritten in each Update from the body position plus a
        /// rotated offset, so legs only sit under their bodies once Update has run.
        /// </summary>
        public List<Vector3> bovineLegPositions; // positions of the bovine's four legs
        /// <summary>
        /// Angles are in radians and become the pitch of each leg in Draw; Update steps them by 6
        /// degrees per frame.
        /// </summary>
        public List<float> bovineLegRotations; // rotation values for each of the bovine's four legs
        /// <summary>
        /// false means the angle is increasing and true means it is decreasing; Update flips the
        /// flag once the angle passes 30 degrees either way.
        /// </summary>
        public List<bool> bovineLegDirections; // indicates whether a leg is sweeping forward or backward

        /// <summary>
        /// Draw also uses this model for the type-7 objects, at scale 15 with a 270-degree yaw.
        /// </summary>
        public InstancedModel missileModel; // used for the flying cow
        
        /// <summary>
        /// Drawn once per type-3 object at scale 6 with a 90-degree yaw.
        /// </summary>
        public InstancedModel chopperBodyModel;
        public InstancedModel chopperMainRotorModel;
        /// <summary>
        /// One matrix per chopper, built from that chopper's current rotor angle used as a yaw.
        /// </summary>
        public Matrix[] chopperMainRotorModelTransforms;
        /// <summary>
        /// One angle in radians per chopper, in the order choppers appear in Positions; it grows by
        /// 33 degrees per frame once the chopper is active and is never wrapped.
        /// </summary>
        public List<float> chopperMainRotorRotations;
        public InstancedModel chopperLegModel;
        /// <summary>
        /// Two matrices per chopper: the left leg at 2 * rank and the right leg at 2 * rank + 1.
        /// </summary>
        public Matrix[] chopperLegModelTransforms;

        public InstancedModel trunkModel;
        /// <summary>
        /// Pitch angle per type-4 object, lowered by 6 degrees on each frame the object is active.
        /// </summary>
        public List<float> trunkRotations;

        public InstancedModel barrelModel;
        /// <summary>
        /// Pitch angle per type-5 object, lowered by 4 degrees on each active frame.
        /// </summary>
        public List<float> barrelRotations;

        public InstancedModel colaModel;
        /// <summary>
        /// Y of each type-6 object right after terrain placement; Update measures the allowed fall
        /// from this value.
        /// </summary>
        public List<float> colaInitialHeights;

        public InstancedModel tonneModel;
        /// <summary>
        /// Same as colaInitialHeights, for type-8 objects.
        /// </summary>
        public List<float> tonneInitialHeights;

        public InstancedModel rockModel;
        /// <summary>
        /// Pitch angle per type-9 object, lowered by 2.5 degrees on each active frame.
        /// </summary>
        public List<float> rockRotations;

        
        // offsets for the enemy objects
        private Vector3 bovineFrontLeftLegOffset = new Vector3(4.0f, 12.0f, 5.0f);
        /// <summary>
        /// Leg offsets are in the body's local frame. Update turns them by the body's 180-degree
        /// yaw, which negates X and Z, so the front-left offset (4, 12, 5) lands at (-4, 12, -5)
        /// from the body's position.
        /// </summary>
        private Vector3 bovineFrontRightLegOffset = new Vector3(-4.0f, 12.0f, 5.0f);
        private Vector3 bovineRearLeftLegOffset = new Vector3(4.0f, 12.0f, -9.0f);
        private Vector3 bovineRearRightLegOffset = new Vector3(-4.0f, 12.0f, -9.0f);
        /// <summary>
        /// Draw rotates the rotor and leg offsets by the chopper's 90-degree yaw before adding them
        /// to its position.
        /// </summary>
        public Vector3 chopperMainRotorOffset = new Vector3(7.0f, 15.5f, -7.0f);
        /// <summary>
        /// The two leg offsets differ only in X, which places the pair side by side across the
        /// body.
        /// </summary>
        public Vector3 chopperLegLeftOffset = new Vector3(0.0f, 0.0f, 3.75f);
        public Vector3 chopperLegRightOffset = new Vector3(7.4f, 0.0f, 3.75f);


        //--------------------------------------------------------------------------------
        // LEVEL LOADING SECTION
        //--------------------------------------------------------------------------------

        // loads static elements, for which rotations and transforms are not required
        public void LoadData(Texture2D levelMap, HeightMapInfo heightMapInfo)
        {
            // Each pixel of levelMap is one map cell: its column becomes X, its row becomes Z, and
            // its exact colour picks the object type.
            int width = levelMap.Width;
            int length = levelMap.Height;
            // GetData fills the array row by row, so cell (i, j) sits at index i + j * width.
            Color[] enemyMap = new Color[width * length];
            levelMap.GetData(enemyMap);
           
            // the distance between objects
            int objectSize = 24;
            
            // creating a new array
            Positions = new List<Vector3>();
            // Positions and objectType are replaced rather than appended to, so a second LoadData
            // call discards the previous level's objects; the two lists grow together and always
            // have the same length.
            objectType = new List<int>();

            // determining the objects and their locations for the drawing of the objects
            for (int i = 0; i < width; i++)
            {
                // The outer loop runs over columns, so objects are ordered by column first and by
                // row within a column; every per-type list built later follows this order.
                for (int j = 0; j < length; j++)
                {
                    Color currentColor = enemyMap[i + j * width];
                    // Only exact colour matches count, so any other colour, near misses included,
                    // places nothing. The nine colours are all different, so a pixel yields at
                    // most one object.
                    if ((currentColor.R == (byte)255) && (currentColor.G == (byte)0) && (currentColor.B == (byte)0)) // bovine
                    {
                        objectType.Add(1);
                        // Example: a bovine pixel at column 3, row 5 gives X = 24 * 3 - 48 = 24
                        // and Z = 24 * 5 * 2 = 240, so rows are spaced twice as far apart as
                        // columns. Y starts at -250 until the terrain pass below.
                        Positions.Add(new Vector3(objectSize * i - 48, -250, objectSize * j*2));
                    }

                    if ((currentColor.R == (byte)128) && (currentColor.G == (byte)0) && (currentColor.B == (byte)0)) // missile
                    {
                        objectType.Add(2);
                        // Each type shifts X by its own amount: -60 here, -48 for bovines, -45 for
                        // choppers and -50 for the rest.
                        Positions.Add(new Vector3(objectSize * i - 60, -250, objectSize * j*2));                        
                    }

                    if ((currentColor.R == (byte)224) && (currentColor.G == (byte)128) && (currentColor.B == (byte)0)) // chopper
                    {
                        objectType.Add(3);
                        Positions.Add(new Vector3(objectSize * i - 45, -250, objectSize * j*2));
                    }

                    if ((currentColor.R == (byte)255) && (currentColor.G == (byte)255) && (currentColor.B == (byte)0)) // trunk
                    {
                        objectType.Add(4);
                        Positions.Add(new Vector3(objectSize * i - 50, -250, objectSize * j*2));
                    }

                    if ((currentColor.R == (byte)128) && (currentColor.G == (byte)64) && (currentColor.B == (byte)0)) // barrel
                    {
                        objectType.Add(5);
                        Positions.Add(new Vector3(objectSize * i - 50, -250, objectSize * j*2));
                    }

                    if ((currentColor.R == (byte)192) && (currentColor.G == (byte)64) && (currentColor.B == (byte)64)) // cola
                    {
                        objectType.Add(6);
                        Positions.Add(new Vector3(objectSize * i - 50, -250, objectSize * j*2));
                    }

                    if ((currentColor.R == (byte)224) && (currentColor.G == (byte)224) && (currentColor.B == (byte)128)) // pigu
                    {
                        objectType.Add(7);
                        Positions.Add(new Vector3(objectSize * i - 50, -250, objectSize * j*2));
                    }

                    if ((currentColor.R == (byte)96) && (currentColor.G == (byte)96) && (currentColor.B == (byte)0)) // tonne
                    {
                        objectType.Add(8);
                        Positions.Add(new Vector3(objectSize * i - 50, -250, objectSize * j * 2));
                    }
                    
                    if ((currentColor.R == (byte)64) && (currentColor.G == (byte)128) && (currentColor.B == (byte)128)) // rock
                    {
                        objectType.Add(9);
                        Positions.Add(new Vector3(objectSize * i - 50, -250, objectSize * j * 2));
                    }
                }
            }

            // cannot place enemy objects along the edges of the level due to matrix out-of-bounds errors
            // consequently we array cannot have an x-position and z-position equal to zero
            for (int i = 0; i < Positions.Count; i++)
            {
                // Objects whose position is off the height map keep Y = -250 and get none of the
                // per-type lifts below.
                if (heightMapInfo.IsOnHeightmap(Positions[i]))
                {
                    // Terrain height minus one, before each type adds its own lift. For example, a
                    // terrain height of 40 puts a bovine at 39 and a missile at 51.
                    float terrainHeight = heightMapInfo.GetHeight(Positions[i]) - 1f;
                    if (objectType[i] == 1)
                    {
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight, Positions[i].Z);
                    }

                    if (objectType[i] == 2)
                    {
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight + 12, Positions[i].Z);
                    }

                    if (objectType[i] == 3)
                    {
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight + 1, Positions[i].Z);
                    }

                    if (objectType[i] == 4)
                    {
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight + 10, Positions[i].Z);
                    }

                    if (objectType[i] == 5)
                    {
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight + 10, Positions[i].Z);
                    }

                    if (objectType[i] == 6)
                    {
                        // Types 6 and 8 start 1600 units above the ground and fall later in
                        // Update; LoadColas and LoadTonnes record these raised heights, so they
                        // must run after this pass.
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight + 1600, Positions[i].Z);
                    }

                    if (objectType[i] == 7)
                    {
                        // Types 7 and 9 both sit 35 units above the ground.
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight + 35, Positions[i].Z);
                    }

                    if (objectType[i] == 8)
                    {
                        Positions[i] = new Vector3(Positions[i].X, terrainHeight + 1600, Positions[i].Z);
                    }
                    
                    if (objectType[i] == 9)
                    {
                    Positions[i] = new Vector3(Positions[i].X, terrainHeight + 35, Positions[i].Z);
                    }
                }
            }
            // loading the dynamic elements
            LoadBovines();
            // These run after the terrain pass because LoadColas and LoadTonnes copy the adjusted
            // Y values; each of them counts its type by scanning objectType.
            LoadChoppers();
            LoadTrunks();
            LoadBarrels();
            LoadColas();
            LoadTonnes();
            LoadRocks();

            // One flag pair per object, all starting false. Update sets a flag to true when its
            // object activates, and nothing in this class sets it back.
            objectMoving = new List<bool>();
            lastObjectMoving = new List<bool>();

            for (int i = 0; i < Positions.Count; i++)
            {
                objectMoving.Add(false);
                lastObjectMoving.Add(false);
            }
        }

        // loads various parameters for each dynamic object
        // actual runtime initialization of the object's _movement_ is not done here, but in the Update() function
        public void LoadBovines()
        {
            // The leg lists are indexed from 4 * (the bovine's rank among type-1 objects), where
            // rank 0 is the first bovine in Positions order.
            bovineLegPositions = new List<Vector3>();
            bovineLegRotations = new List<float>();
            bovineLegDirections = new List<bool>();

            // Counts the type-1 entries; with no bovines, all three lists stay empty.
            int bovineTotal = 0;
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 1)
                {
                    bovineTotal = bovineTotal + 1;
                }
            }

            for (int i = 0; i < bovineTotal; i++)
            {
                for (int j = 0; j < 4; j++) // there are four legs
                {
                    bovineLegPositions.Add(new Vector3(0, 0, 0));
                    // The starting angles alternate +15, -15, +15, -15 degrees and the direction
                    // flags differ between legs, so the four legs do not swing in step.
                    bovineLegRotations.Add(MathHelper.ToRadians(15));
                    bovineLegDirections.Add(false);

                    bovineLegRotations.Add(MathHelper.ToRadians(-15));
                    bovineLegDirections.Add(true);

                    bovineLegRotations.Add(MathHelper.ToRadians(15));
                    bovineLegDirections.Add(true);

                    bovineLegRotations.Add(MathHelper.ToRadians(-15));
                    bovineLegDirections.Add(false);
                }
            }
        }

        /// <summary>
        /// Adds one rotor angle of zero per type-3 object in Positions order; Update and Draw reach
        /// each angle through the same running count.
        /// </summary>
        public void LoadChoppers()
        {
            chopperMainRotorRotations = new List<float>();
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 3)
                {
                    chopperMainRotorRotations.Add(0);
                }
            }
        }
        

        /// <summary>
        /// Adds one starting pitch of zero per type-4 object, in Positions order.
        /// </summary>
        public void LoadTrunks()
        {
            trunkRotations = new List<float>();
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 4)
                {
                    trunkRotations.Add(0);
                }
            }
        }
        
        
        /// <summary>
        /// Adds one starting pitch of zero per type-5 object, in Positions order.
        /// </summary>
        public void LoadBarrels()
        {
            barrelRotations = new List<float>();
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 5)
                {
                    barrelRotations.Add(0);
                }
            }
        }
        
        
        /// <summary>
        /// Reads Positions[i].Y, so it must run after LoadData's terrain pass; for a cola on the
        /// height map the stored value is terrain height - 1 + 1600.
        /// </summary>
        public void LoadColas()
        {
            colaInitialHeights = new List<float>();
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 6)
                {
                    colaInitialHeights.Add(Positions[i].Y); // to prevent everything going down to -1600 units, we save the initial heights
                }
            }
        }

        /// <summary>
        /// Same as LoadColas, for type-8 objects.
        /// </summary>
        public void LoadTonnes()
        {
            tonneInitialHeights = new List<float>();
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 8)
                {
                    tonneInitialHeights.Add(Positions[i].Y);
                }
            }
        }

        /// <summary>
        /// Adds one starting pitch of zero per type-9 object, in Positions order.
        /// </summary>
        public void LoadRocks()
        {
            rockRotations = new List<float>();
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 9)
                {
                    rockRotations.Add(0);
                }
            }
        }
        
        //---------------------------------------------------------------------
        // END ENEMY LOADING SECTION
        //---------------------------------------------------------------------

        //---------------------------------------------------------------------
        // BEGIN ENEMY UPDATING SECTION
        //---------------------------------------------------------------------
        
        // updates the motion and movement of enemies, and whether enemies are to be rendered in a particular frame
        public void Update(float levelPosition)
        {
            // bovineIndex is reused as the running count within each type below. It is reset to 0
            // before each type's loop and selects that object's entry in the per-type lists.
            int bovineIndex = 0; // index among the objects of the current type
            
            // save last frame's "object is moving" state
            for (int i = 0; i < objectMoving.Count; i++)
            {
                // Copied before any flag changes, so lastObjectMoving holds the previous frame's
                // state.
                lastObjectMoving[i] = objectMoving[i];
            }

            //---------------------------------------------------------------------
            // bovine movement
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 1)
                {
                    // Example: a bovine at Z = 240 starts once levelPosition exceeds -260. After
                    // that it moves 1 unit toward -Z per frame with no stop condition, and because
                    // its Z only shrinks, the test stays true as long as levelPosition does not
                    // drop.
                    if (levelPosition > Positions[i].Z - 500) // activates dynamic functions within 500 units of the object
                    {
                        Positions[i] = Positions[i] + new Vector3(0, 0, -1);
                        objectMoving[i] = true;
                    }
                    
                    // transformation of leg offset vectors
                    Matrix rotationMatrix = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), 0, 0);

                    // determining absolute positions of the bovine's legs
                    bovineLegPositions[4 * bovineIndex + 0] = Positions[i] + Vector3.Transform(bovineFrontLeftLegOffset, rotationMatrix);
                    bovineLegPositions[4 * bovineIndex + 1] = Positions[i] + Vector3.Transform(bovineFrontRightLegOffset, rotationMatrix);
                    bovineLegPositions[4 * bovineIndex + 2] = Positions[i] + Vector3.Transform(bovineRearLeftLegOffset, rotationMatrix);
                    bovineLegPositions[4 * bovineIndex + 3] = Positions[i] + Vector3.Transform(bovineRearRightLegOffset, rotationMatrix);

                    // updates whether a given element is sweeping forwards or backwards; block also reverses objects at 30-degree sweeping positions
                    for (int j = 0; j < 4; j++)
                    {
                        // Trace for a leg starting at 15 degrees and increasing: 21, 27, 33. Since
                        // 33 exceeds 30 the direction flips, and the angle falls 27, 21, and so on
                        // down to -33, where it flips again. The swing therefore runs between
                        // about -33 and +33 degrees in 6-degree steps.
                        if (bovineLegDirections[4 * bovineIndex + j] == false)
                        {
                            bovineLegRotations[4 * bovineIndex + j] = bovineLegRotations[4 * bovineIndex + j] + MathHelper.ToRadians(6);
                        }
                        else
                        {
                            bovineLegRotations[4 * bovineIndex + j] = bovineLegRotations[4 * bovineIndex + j] - MathHelper.ToRadians(6);
                        }
                        if (bovineLegRotations[4 * bovineIndex + j] > MathHelper.ToRadians(30))
                        {
                            bovineLegDirections[4 * bovineIndex + j] = true;
                        }
                        if (bovineLegRotations[4 * bovineIndex + j] < MathHelper.ToRadians(-30))
                        {
                            bovineLegDirections[4 * bovineIndex + j] = false;
                        }
                    }
                    // Counted for every bovine, active or not, so the rank stays tied to Positions
                    // order.
                    bovineIndex = bovineIndex + 1;
                }
            }

            //----------------------------------------------------------------------
            // missile movement
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 2)
                {
                    // Missiles activate 50 units before their Z and then slide 3 units along +X
                    // each frame; their Z never changes.
                    if (levelPosition > Positions[i].Z - 50)
                    {
                        Positions[i] = Positions[i] + new Vector3(3, 0, 0);
                        objectMoving[i] = true;
                    }
                }
            }

            //-------------------------------------------------------------------------
            // chopper movement; the models for the rotor blades and the bodies are the same size
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 3)
                {
                    // Choppers activate 62 units before their Z, then rise 1.5 units per frame
                    // while the rotor turns 33 degrees per frame; an inactive chopper's rotor
                    // stays still.
                    if (levelPosition > Positions[i].Z - 62)
                    {
                        Positions[i] = Positions[i] + new Vector3(0, 1.5f, 0);
                        chopperMainRotorRotations[bovineIndex] = chopperMainRotorRotations[bovineIndex] + MathHelper.ToRadians(33);
                        objectMoving[i] = true;
                    }
                    bovineIndex = bovineIndex + 1;
                }
            }
            
            //---------------------------------------------------------------------------------
            // vehicular mortars
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 4)
                {
                    // Type 4 activates 500 units ahead, then moves 5 units toward -Z and pitches 6
                    // degrees per frame, so a full turn takes 60 frames.
                    if (levelPosition > Positions[i].Z - 500)
                    {
                        Positions[i] = Positions[i] + new Vector3(0, 0, -5);
                        trunkRotations[bovineIndex] = trunkRotations[bovineIndex] - MathHelper.ToRadians(6);
                        objectMoving[i] = true;
                    }
                    bovineIndex = bovineIndex + 1;                    
                }
            }

            //---------------------------------------------------------------------------------
            // stationary mortars
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 5)
                {
                    // Type 5 activates 400 units ahead, then moves 3.5 units toward -Z and pitches
                    // 4 degrees per frame, so a full turn takes 90 frames.
                    if (levelPosition > Positions[i].Z - 400)
                    {
                        Positions[i] = Positions[i] + new Vector3(0, 0, -3.5f);
                        barrelRotations[bovineIndex] = barrelRotations[bovineIndex] - MathHelper.ToRadians(4);
                        objectMoving[i] = true;
                    }
                    bovineIndex = bovineIndex + 1;
                }
            }

            //---------------------------------------------------------------------------
            // exploding objects
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 6)
                {
                    // Type 6 activates 1150 units ahead and falls 5 units per frame while it is
                    // above its recorded start minus 1600. For an object on the height map that
                    // floor is terrain height - 1, reached after 1600 / 5 = 320 frames.
                    if (levelPosition > Positions[i].Z - 1150)
                    {
                        objectMoving[i] = true;
                        if (Positions[i].Y > colaInitialHeights[bovineIndex] - 1600) // prevents the objects from falling to infinity and overflowing the coordinates
                        {
                            Positions[i] = Positions[i] + new Vector3(0, -5, 0);
                        }
                    }
                    bovineIndex = bovineIndex + 1;
                }
            }

            //----------------------------------------------------------------------
            // rotating objects
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 7)
                {
                    // Type 7 activates 300 units ahead and moves 4 units toward -Z per frame; it
                    // uses no per-type list.
                    if (levelPosition > Positions[i].Z - 300)
                    {
                        Positions[i] = Positions[i] + new Vector3(0, 0, -4);
                        objectMoving[i] = true;
                    }
                }
            }

            //---------------------------------------------------------------------------
            // slow-moving falling objects
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 8)
                {
                    // Type 8 activates 850 units ahead and falls 8 units per frame, so it reaches
                    // its floor after 1600 / 8 = 200 frames.
                    if (levelPosition > Positions[i].Z - 850)
                    {
                        objectMoving[i] = true;
                        if (Positions[i].Y > tonneInitialHeights[bovineIndex] - 1600)
                        {
                            Positions[i] = Positions[i] + new Vector3(0, -8, 0);
                        }
                    }
                    bovineIndex = bovineIndex + 1;
                }
            }

            //--------------------------------------------------------------------------------
            // moving and rotating objects
            bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 9)
                {
                    // Type 9 activates 500 units ahead, then moves 2 units toward -Z and pitches
                    // 2.5 degrees per frame, so a full turn takes 144 frames.
                    if (levelPosition > Positions[i].Z - 500)
                    {
                        Positions[i] = Positions[i] + new Vector3(0, 0, -2);
                        rockRotations[bovineIndex] = rockRotations[bovineIndex] - MathHelper.ToRadians(2.5f);
                        objectMoving[i] = true;
                    }
                    bovineIndex = bovineIndex + 1;
                }
            }
            bovineIndex = 0;
        }
        //---------------------------------------------------------------------------------
        // END ENEMY UPDATING SECTION
        //--------------------------------------------------------------------------------
        
        //---------------------------------------------------------------------------------
        // BEGIN ENEMY RENDERING SECTION
        //--------------------------------------------------------------------------------

        public void Draw(Matrix viewMatrix, Matrix projectionMatrix)
        {
            // Each type is counted first so that every matrix array can be sized to exactly its
            // number of instances before being filled.
            int bovineCount = 0;
            int missileCount = 0;
            int chopperCount = 0;
            int trunkCount = 0;
            int barrelCount = 0;
            int colaCount = 0;
            int piguCount = 0;
            int tonneCount = 0;
            int rockCount = 0;

            for (int i = 0; i < objectType.Count; i ++)
            {
                if (objectType[i] == 1) // type 1: bovine
                {
                    bovineCount = bovineCount + 1;
                }
                if (objectType[i] == 2) // missile
                {
                    missileCount = missileCount + 1;
                }
                if (objectType[i] == 3) // chopper
                {
                    chopperCount = chopperCount + 1;
                }
                if (objectType[i] == 4) // turret
                {
                    trunkCount = trunkCount + 1;
                }
                if (objectType[i] == 5) // barrel
                {
                    barrelCount = barrelCount + 1;
                }
                if (objectType[i] == 6) // cola
                {
                    colaCount = colaCount + 1;
                }
                if (objectType[i] == 7) // pigu
                {
                    piguCount = piguCount + 1;
                }
                if (objectType[i] == 8) // tonne
                {
                    tonneCount = tonneCount + 1;
                }
                if (objectType[i] == 9) // rock
                {
                    rockCount = rockCount + 1;
                }
            }
            
            //---------------------------------------------------------------------
            // including quick summaries on the models used
            //
            // cow moos; cow body, four legs
            // bovineModel: transform about Z-axis, rotating to face player
            // bovineLegModel: pseudo-sinusoidal rotation in bursts of 60 degrees about x-axis
            //
            // ethereal flying cow (missile)
            // missileModel: move

            // array of matrices used for transformations of the enemy objects
            Array.Resize<Matrix>(ref ModelTransforms, bovineCount);
            // Array.Resize creates the array when it is null and otherwise copies what fits into
            // an array of the new length. ModelTransforms is shared by every type below, so each
            // type's matrices are drawn before the next resize and refill.
            Array.Resize<Matrix>(ref bovineLegModelTransforms, bovineCount * 4);
            int bovineIndex = 0;
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 1)
                {
                    // Matrices compose left to right for XNA row vectors: scale by 5, turn 180
                    // degrees about Y, then move to the body's position.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), 0, 0) * Matrix.CreateTranslation(Positions[i]);
                    // Each leg gets the same scale and yaw plus its swing angle as pitch, then
                    // moves to the position Update computed for it.
                    bovineLegModelTransforms[4 * bovineIndex + 0] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), bovineLegRotations[4 * bovineIndex + 0], 0) * Matrix.CreateTranslation(bovineLegPositions[4 * bovineIndex + 0]);
                    bovineLegModelTransforms[4 * bovineIndex + 1] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), bovineLegRotations[4 * bovineIndex + 1], 0) * Matrix.CreateTranslation(bovineLegPositions[4 * bovineIndex + 1]);
                    bovineLegModelTransforms[4 * bovineIndex + 2] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), bovineLegRotations[4 * bovineIndex + 2], 0) * Matrix.CreateTranslation(bovineLegPositions[4 * bovineIndex + 2]);
                    bovineLegModelTransforms[4 * bovineIndex + 3] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), bovineLegRotations[4 * bovineIndex + 3], 0) * Matrix.CreateTranslation(bovineLegPositions[4 * bovineIndex + 3]);
                    bovineIndex = bovineIndex + 1;
                }
            }
            
            bovineIndex = 0;
            bovineModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);
            bovineLegModel.DrawInstances(bovineLegModelTransforms, viewMatrix, projectionMatrix);
            
            // Missiles reuse ModelTransforms with the same scale and yaw as the bovine bodies.
            Array.Resize<Matrix>(ref ModelTransforms, missileCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 2)
                {
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), 0, 0) * Matrix.CreateTranslation(Positions[i]);
                    bovineIndex = bovineIndex + 1;
                }
            }

            bovineIndex = 0;
            missileModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);
            
            
            //-----------------------------------------------------------------------------
            // helicopters
            // chopper
            // chopperBodyModel: transform in a straight line, facing player
            // chopperMainRotorModel: 33-degree rotation about y-axis, associated with chopperBodyModel
            // chopperLegModel: transform to accompany chopperBodyModel
            Array.Resize<Matrix>(ref ModelTransforms, chopperCount);
            Array.Resize<Matrix>(ref chopperMainRotorModelTransforms, chopperCount);
            Array.Resize<Matrix>(ref chopperLegModelTransforms, 2 * chopperCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 3)
                {
                    // Bodies are scaled by 6 and turned 90 degrees about Y; the rotor and leg
                    // offsets are turned by the same yaw before being added, so they follow the
                    // body.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(6) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(90), 0, 0) * Matrix.CreateTranslation(Positions[i]);
                    Vector3 chopperMainRotorPosition = Positions[i] + Vector3.Transform(chopperMainRotorOffset, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(90), 0, 0));
                    // The rotor's spin is applied first, as a yaw about its own origin, followed
                    // by scale and placement; the body's 90-degree yaw is not part of this matrix.
                    chopperMainRotorModelTransforms[bovineIndex] = Matrix.CreateFromYawPitchRoll(chopperMainRotorRotations[bovineIndex], 0, 0) * Matrix.CreateScale(6) * Matrix.CreateTranslation(chopperMainRotorPosition);
                    Vector3 chopperLegLeftPosition = Positions[i] + Vector3.Transform(chopperLegLeftOffset, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(90), 0, 0));
                    Vector3 chopperLegRightPosition = Positions[i] + Vector3.Transform(chopperLegRightOffset, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(90), 0, 0));
                    // Leg matrices carry the 90-degree yaw but no spin.
                    chopperLegModelTransforms[2 * bovineIndex + 0] = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(90), 0, 0) * Matrix.CreateScale(6) * Matrix.CreateTranslation(chopperLegLeftPosition);
                    chopperLegModelTransforms[2 * bovineIndex + 1] = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(90), 0, 0) * Matrix.CreateScale(6) * Matrix.CreateTranslation(chopperLegRightPosition);                    
                    bovineIndex = bovineIndex + 1;
                }
            }
            bovineIndex = 0;
            chopperBodyModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);
            chopperMainRotorModel.DrawInstances(chopperMainRotorModelTransforms, viewMatrix, projectionMatrix);
            chopperLegModel.DrawInstances(chopperLegModelTransforms, viewMatrix, projectionMatrix);

            //---------------------------------------------------------------------------------
            // vehicular mortars [moved up to display above stuff]
            //
            // vehicular mortar (camo variants) -- nomenclature is not very standardized
            // trunkModel: 6-degree rotation per frame
            Array.Resize<Matrix>(ref ModelTransforms, trunkCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 4)
                {
                    // Type 4 uses its stored angle as pitch with no yaw.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(0, trunkRotations[bovineIndex], 0) * Matrix.CreateTranslation(Positions[i]);
                    bovineIndex = bovineIndex + 1;
                }
            }

            bovineIndex = 0;
            trunkModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            //---------------------------------------------------------------------------------
            // stationary mortars [moved up to display above stuff]
            //
            // stationary mortar 
            // barrelModel: 4-degree rotation per frame
            Array.Resize<Matrix>(ref ModelTransforms, barrelCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 5)
                {
                    // Type 5 likewise uses its stored angle as pitch with no yaw.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(5) * Matrix.CreateFromYawPitchRoll(0, barrelRotations[bovineIndex], 0) * Matrix.CreateTranslation(Positions[i]);
                    bovineIndex = bovineIndex + 1;
                }
            }

            bovineIndex = 0;
            barrelModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            //---------------------------------------------------------------------------
            // exploding objects [moved up to display above stuff]
            //
            // coke cannister
            // colaModel: movement along the y-axis
            Array.Resize<Matrix>(ref ModelTransforms, colaCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 6)
                {
                    // Type 6 is scaled by 4 and turned 210 degrees about Y; it has no spin.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(4) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(210), 0, 0) * Matrix.CreateTranslation(Positions[i]);
                    bovineIndex = bovineIndex + 1;
                }
            }

            bovineIndex = 0;
            colaModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            //----------------------------------------------------------------------
            // rotating objects [moved up to display above stuff]
            //
            // pigu
            // piguModel: movement along the z-axis
            Array.Resize<Matrix>(ref ModelTransforms, piguCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 7)
                {
                    // Type 7 instances use scale 15 and a 270-degree yaw, and the loop below draws
                    // them with missileModel.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(15) * Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(270), 0, 0) * Matrix.CreateTranslation(Positions[i]);
                    bovineIndex = bovineIndex + 1;
                }
            }

            bovineIndex = 0;
            missileModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            //---------------------------------------------------------------------------
            // slow monolithic objects [moved up to display above stuff]
            //
            // stainless tank
            // tonneModel: movement along the y-axis
            Array.Resize<Matrix>(ref ModelTransforms, tonneCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 8)
                {
                    // Type 8 has a zero rotation, so only the scale of 9 and the position apply.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(9) * Matrix.CreateFromYawPitchRoll(0, 0, 0) * Matrix.CreateTranslation(Positions[i]);
                    bovineIndex = bovineIndex + 1;
                }
            }

            bovineIndex = 0;
            tonneModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            //--------------------------------------------------------------------------------
            // moving and rotating objects [moved up to display above stuff]
            //
            // meteor
            // rockModel: combination of movement along the z-axis and rotation
            Array.Resize<Matrix>(ref ModelTransforms, rockCount);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 9)
                {
                    // Type 9 combines scale 9 with its stored angle as pitch, so it tumbles while
                    // it moves.
                    ModelTransforms[bovineIndex] = Matrix.CreateScale(9) * Matrix.CreateFromYawPitchRoll(0, rockRotations[bovineIndex], 0) * Matrix.CreateTranslation(Positions[i]);
                    bovineIndex = bovineIndex + 1;
                }
            }
            bovineIndex = 0;
            rockModel.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);
        }
    }
}

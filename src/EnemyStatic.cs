/*
 * Turns a level-map texture into static obstacles and draws them with instanced models. LoadData
 * scans the pixels and, for each pixel whose color exactly matches one of seven RGB values,
 * records a type code from 1 to 7 and a world position. It then lifts each position onto the
 * terrain using the height map. Draw groups the stored positions by type code, builds one world
 * matrix per object into the shared ModelTransforms array, and hands that array to a model's
 * DrawInstances. LoadData must run before Draw, and the caller must set the model fields first,
 * because nothing in this class assigns them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Dodge
{
    class EnemyStatic
    {
        /// <summary>
        /// None of these models is assigned in this class. Draw calls DrawInstances on them, so
        /// each must be set before the first Draw.
        /// </summary>
        public InstancedModel ModelHedge;
        public InstancedModel ModelBalloon;
        public InstancedModel ModelBench;
        public InstancedModel ModelTree;
        public InstancedModel ModelCrate;
        public InstancedModel ModelSpikes;
        /// <summary>
        /// Positions and objectType are parallel lists. Entry i of each describes the same object,
        /// and LoadData always appends to both together.
        /// </summary>
        public List<Vector3> Positions;
        public List<int> objectType;
        /// <summary>
        /// This is a scratch buffer that Draw resizes and refills once per object type, so its
        /// contents only reflect the type drawn most recently.
        /// </summary>
        public Matrix[] ModelTransforms;

        public EnemyStatic()
        {
        }

        public void LoadData(Texture2D levelMap, HeightMapInfo heightMapInfo)
        {
            int MAPSIZE_X = levelMap.Width;
            int MAPSIZE_Y = levelMap.Height;

            // GetData fills the array row by row, so the pixel in column c and row r sits at index
            // c + r * width.
            Color[] colorArray = new Color[MAPSIZE_X * MAPSIZE_Y];
            levelMap.GetData<Color>(colorArray);

            // Each pixel column is 24 world units apart along X. Each pixel row is 48 units apart
            // along Z, because Z is multiplied by an extra 2.
            int tilesize = 24;
            Positions = new List<Vector3>();
            objectType = new List<int>();

            for (int y = 0; y < MAPSIZE_X; y++)
            {
                for (int x = 0; x < MAPSIZE_Y; x++)
                {
                    // Here y is the pixel column and x the pixel row, so index y + x * MAPSIZE_X
                    // reads pixel (y, x). For example, with y = 3 and x = 5, the position is X =
                    // 24 * 3 - 48 = 24 and Z = 24 * 5 * 2 = 240.
                    Color pixel = colorArray[y + x * MAPSIZE_X];
                    // blue
                    if (pixel.R ==    0 && pixel.G == 0 && pixel.B ==  128)
                    {
                        // Colors are compared as exact R, G and B bytes, and alpha is ignored. Any
                        // pixel matching none of the seven colors adds nothing.
                        objectType.Add(1);
                        // A Y of -250 is only the starting height. The height pass below replaces
                        // it, but any object whose position lies off the height map keeps -250.
                        Positions.Add(new Vector3(tilesize * y - 48, -250f, tilesize * x * 2));
                    }
                    if (pixel.R == 0 && pixel.G == 0 && pixel.B == 255)
                    {
                        objectType.Add(2);
                        Positions.Add(new Vector3(tilesize * y - 48, -250f, tilesize * x * 2));
                    }
                    if (pixel.R == 128 && pixel.G == 0 && pixel.B == 128)
                    {
                        objectType.Add(3);
                        Positions.Add(new Vector3(tilesize * y - 48, -250f, tilesize * x * 2));
                    }
                    if (pixel.R == 64 && pixel.G == 0 && pixel.B == 192)
                    {
                        objectType.Add(4);
                        Positions.Add(new Vector3(tilesize * y - 48, -250f, tilesize * x * 2));
                    }
                    if (pixel.R == 224 && pixel.G == 128 && pixel.B == 192)
                    {
                        objectType.Add(5);
                        Positions.Add(new Vector3(tilesize * y - 48, -250f, tilesize * x * 2));
                    }
                    if (pixel.R == 224 && pixel.G == 64 && pixel.B == 192)
                    {
                        objectType.Add(6);
                        Positions.Add(new Vector3(tilesize * y - 48, -250f, tilesize * x * 2));
                    }
                    if (pixel.R == 0 && pixel.G == 255 && pixel.B == 255)
                    {
                        objectType.Add(7);
                        Positions.Add(new Vector3(tilesize * y - 48, -250f, tilesize * x * 2));
                    }
                }
            }

            // set y values
            for (int i = 0; i < Positions.Count; i++)
            {
                // Only objects over the height map get a terrain height, and an object's type code
                // decides its offset from the ground.
                if (heightMapInfo.IsOnHeightmap(Positions[i]))
                {
                    // Objects sit one unit below the terrain surface, which presumably hides gaps
                    // under uneven ground.
                    float floorHeight = heightMapInfo.GetHeight(Positions[i]) - 1.0f;

                    if (objectType[i] == 1)
                    {
                        Positions[i] = new Vector3(Positions[i].X, floorHeight, Positions[i].Z);
                    }
                    if (objectType[i] == 2)
                    {
                        // Type 2 (balloon in Draw) floats 40 units above the ground line instead
                        // of resting on it.
                        Positions[i] = new Vector3(Positions[i].X, floorHeight + 40, Positions[i].Z);
                    }
                    if (objectType[i] == 3)
                    {
                        Positions[i] = new Vector3(Positions[i].X, floorHeight, Positions[i].Z);
                    }
                    if (objectType[i] == 4)
                    {
                        Positions[i] = new Vector3(Positions[i].X, floorHeight, Positions[i].Z);
                    }
                    if (objectType[i] == 5)
                    {
                        Positions[i] = new Vector3(Positions[i].X, floorHeight, Positions[i].Z);
                    }
                    if (objectType[i] == 6)
                    {
                        Positions[i] = new Vector3(Positions[i].X, floorHeight, Positions[i].Z);
                    }
                    if (objectType[i] == 7)
                    {
                        Positions[i] = new Vector3(Positions[i].X, floorHeight, Positions[i].Z);
                    }
                }
            }
        }


        public void Draw(Matrix viewMatrix, Matrix projectionMatrix)
        {
            // offsets
            int offsetHedge = 0;
            int offsetBalloon = 0;
            int offsetBench = 0;
            int offsetTree = 0;
            int offsetCrate = 0;
            int offsetSpikes = 0;
            int offsetSphere = 0;

            // determine lengths
            int amountHedge = 0;
            int amountBalloon = 0;
            int amountBench = 0;
            int amountTree = 0;
            int amountCrate = 0;
            int amountSpikes = 0;
            int amountSphere = 0;

            // This first pass counts objects per type, so each type's matrix array can be sized
            // exactly before it is filled.
            for (int i = 0; i < objectType.Count; i++)
            {
                if (objectType[i] == 1) // hedge
                {
                    amountHedge++;
                }
                if (objectType[i] == 2) // balloon
                {
                    amountBalloon++;
                }
                if (objectType[i] == 3) // bench
                {
                    amountBench++;
                }
                if (objectType[i] == 4) // tree
                {
                    amountTree++;
                }
                if (objectType[i] == 5) // crate
                {
                    amountCrate++;
                }
                if (objectType[i] == 6) // spikes
                {
                    amountSpikes++;
                }
                if (objectType[i] == 7) // sphere
                {
                    amountSphere++;
                }
            }

            // Resizing to the hedge count makes the array length equal the number of instances
            // drawn. The fill loop writes indexes 0 through amountHedge - 1, in the same order as
            // Positions.
            Array.Resize(ref ModelTransforms, amountHedge);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 1) // hedge
                {
                    // XNA multiplies row vectors, so the leftmost matrix applies first. Each model
                    // is scaled about its own origin and then moved to its stored position.
                    ModelTransforms[offsetHedge] = Matrix.CreateScale(6) * Matrix.CreateTranslation(Positions[i]);
                    offsetHedge++;
                }
            }
            offsetHedge = 0;
            // The hedge instances are drawn now, before the array is resized and refilled for the
            // next type.
            ModelHedge.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            // The array is resized and refilled for balloons in the same way as for hedges.
            Array.Resize(ref ModelTransforms, amountBalloon);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 2) // balloon
                {
                    // Balloons use half the hedge scale. Their height offset was already added in
                    // LoadData.
                    ModelTransforms[offsetBalloon] = Matrix.CreateScale(3) * Matrix.CreateTranslation(Positions[i]);
                    offsetBalloon++;
                }
            }
            offsetBalloon = 0;
            ModelBalloon.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            Array.Resize(ref ModelTransforms, amountBench);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 3) // bench
                {
                    // Benches are scaled by 4 and yawed 180 degrees about the up axis, between
                    // scaling and translation, so each one faces the opposite way from the model's
                    // default.
                    ModelTransforms[offsetBench] = Matrix.CreateScale(4) *
                    Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(180), 0, 0) *
                    Matrix.CreateTranslation(Positions[i]);
                    offsetBench++;
                }
            }
            offsetBench = 0;
            ModelBench.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            Array.Resize(ref ModelTransforms, amountTree);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 4) // tree
                {
                    // Trees are scaled by 15. A yaw of 0 degrees yields the identity rotation, so
                    // only scale and translation matter here.
                    ModelTransforms[offsetTree] = Matrix.CreateScale(15) *
                    Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(0), 0, 0) *
                    Matrix.CreateTranslation(Positions[i]);
                    offsetTree++;
                }
            }
            offsetTree = 0;
            ModelTree.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            Array.Resize(ref ModelTransforms, amountCrate);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 5) // crate
                {
                    // Crates are scaled by 6, the same scale as hedges, and are not rotated.
                    ModelTransforms[offsetCrate] = Matrix.CreateScale(6) *
                    Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(0), 0, 0) *
                    Matrix.CreateTranslation(Positions[i]);
                    offsetCrate++;
                }
            }
            offsetCrate = 0;
            ModelCrate.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            Array.Resize(ref ModelTransforms, amountSpikes);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 6) // spikes
                {
                    // Spikes are also scaled by 6 and are not rotated.
                    ModelTransforms[offsetSpikes] = Matrix.CreateScale(6) *
                    Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(0), 0, 0) *
                    Matrix.CreateTranslation(Positions[i]);
                    offsetSpikes++;
                }
            }
            offsetSpikes = 0;
            ModelSpikes.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);

            // The last group covers type 7 entries, which are marked as sphere.
            Array.Resize(ref ModelTransforms, amountSphere);
            for (int i = 0; i < Positions.Count; i++)
            {
                if (objectType[i] == 7) // sphere
                {
                    // Type 7 objects get the largest scale after trees, at 10.
                    ModelTransforms[offsetSphere] = Matrix.CreateScale(10) *
                    Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(0), 0, 0) *
                    Matrix.CreateTranslation(Positions[i]);
                    offsetSphere++;
                }
            }
            offsetSphere = 0;
            ModelCrate.DrawInstances(ModelTransforms, viewMatrix, projectionMatrix);
        }

    }
}

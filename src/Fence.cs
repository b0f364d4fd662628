using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// Fence pieces along both edges of the track, drawn in one instanced call. The transforms
    /// are built once per heightmap.
    /// </summary>
    class Fence
    {
        public InstancedModel instancedModel;

        // Z distance between two fence pieces
        const float Spacing = 48f;

        Matrix[] instanceTransforms;
        HeightMapInfo transformsHeightMapInfo;

        public void Draw(Matrix view, Matrix projection, HeightMapInfo heightMapInfo)
        {
            // rebuild when the level's terrain changes
            if (instanceTransforms == null || !Object.ReferenceEquals(heightMapInfo, transformsHeightMapInfo))
            {
                BuildTransforms(heightMapInfo);
            }

            instancedModel.DrawInstances(instanceTransforms, view, projection);
        }

        // One piece every Spacing units of Z on each edge, standing on the terrain. Pieces off
        // the heightmap have no ground under them and are left out.
        void BuildTransforms(HeightMapInfo heightMapInfo)
        {
            List<Matrix> transforms = new List<Matrix>();
            float[] edges = { -Avatar.TrackHalfWidth, Avatar.TrackHalfWidth };
            int count = (int)((heightMapInfo.maxZ - heightMapInfo.minZ) / Spacing) + 1;

            foreach (float x in edges)
            {
                for (int i = 0; i < count; i++)
                {
                    Vector3 position = new Vector3(x, 0, heightMapInfo.minZ + i * Spacing);
                    if (heightMapInfo.IsOnHeightmap(position))
                    {
                        position.Y = heightMapInfo.GetHeight(position);
                        transforms.Add(Matrix.CreateScale(5) * Matrix.CreateTranslation(position));
                    }
                }
            }

            instanceTransforms = transforms.ToArray();
            transformsHeightMapInfo = heightMapInfo;
        }
    }
}

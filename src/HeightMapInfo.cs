using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using StbImageSharp;

namespace Dodge
{
    /// <summary>
    /// The terrain's heights on a square grid, centred on the world origin. The avatars, the
    /// camera, the fence, the pick-ups and the obstacles all stand on it.
    /// </summary>
    public class HeightMapInfo
    {
        // distance between grid points
        private float terrainScale;
        private float[,] heights;
        // world position of grid point [0,0]
        private Vector3 heightmapPosition;
        private float heightmapWidth;
        private float heightmapHeight;

        // extent of the grid along Z
        public float minZ;
        public float maxZ;

        public HeightMapInfo(float[,] heights, float terrainScale)
        {
            this.terrainScale = terrainScale;
            this.heights = heights;

            heightmapWidth = (heights.GetLength(0) - 1) * terrainScale;
            heightmapHeight = (heights.GetLength(1) - 1) * terrainScale;

            heightmapPosition = new Vector3(-heightmapWidth / 2, 0, -heightmapHeight / 2);
            minZ = heightmapPosition.Z;
            maxZ = heightmapPosition.Z + heightmapHeight;
        }

        /// <summary>
        /// True when the position's X and Z fall on the grid; its height does not matter.
        /// </summary>
        public bool IsOnHeightmap(Vector3 position)
        {
            Vector3 positionOnHeightmap = position - heightmapPosition;

            return (positionOnHeightmap.X >= 0 &&
                    positionOnHeightmap.X < heightmapWidth &&
                    positionOnHeightmap.Z >= 0 &&
                    positionOnHeightmap.Z < heightmapHeight);
        }

        /// <summary>
        /// The terrain height under the position, interpolated between the four grid points
        /// around it. The position must be on the heightmap.
        /// </summary>
        public float GetHeight(Vector3 position)
        {
            Vector3 positionOnHeightmap = position - heightmapPosition;

            int left = (int)positionOnHeightmap.X / (int)terrainScale;
            int top = (int)positionOnHeightmap.Z / (int)terrainScale;

            float xNormalized = (positionOnHeightmap.X % terrainScale) / terrainScale;
            float zNormalized = (positionOnHeightmap.Z % terrainScale) / terrainScale;

            float topHeight = MathHelper.Lerp(heights[left, top], heights[left + 1, top], xNormalized);
            float bottomHeight = MathHelper.Lerp(heights[left, top + 1], heights[left + 1, top + 1], xNormalized);

            return MathHelper.Lerp(topHeight, bottomHeight, zNormalized);
        }
    }

    /// <summary>
    /// Builds a terrain from a heightmap picture: each pixel's brightness is the height of one
    /// grid point. The Model's Tag holds the HeightMapInfo; its one mesh draws with a BasicEffect.
    /// </summary>
    class TerrainReader : ContentTypeReader<Model>
    {
        // world units between grid points, and the height of a white pixel
        const float terrainScale = 32;
        const float terrainHeightScale = 64;

        protected override Model Read(ContentReader input, Model existingInstance)
        {
            ImageResult image = ImageResult.FromStream(input.BaseStream, ColorComponents.Grey);

            float[,] heights = new float[image.Width, image.Height];
            for (int x = 0; x < image.Width; x++)
            {
                for (int z = 0; z < image.Height; z++)
                {
                    heights[x, z] = image.Data[x + z * image.Width] / 255f * terrainHeightScale;
                }
            }

            ModelBone root = new ModelBone(0, Matrix.Identity);
            ModelMesh mesh = new ModelMesh(root, new List<Effect> { new BasicEffect() });
            Model terrain = new Model(new List<ModelBone> { root }, new List<ModelMesh> { mesh });
            terrain.Tag = new HeightMapInfo(heights, terrainScale);
            return terrain;
        }
    }
}

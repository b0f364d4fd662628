using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge.Tests
{
    /// <summary>Level maps and terrains for the rule tests, one character a map cell.</summary>
    static class Maps
    {
        static readonly Dictionary<char, Color> colours = new Dictionary<char, Color>
        {
            { '.', new Color(0, 0, 0) }, { 'S', new Color(128, 128, 128) }, { 'F', new Color(255, 255, 255) },
            { 'I', new Color(0, 255, 0) }, { 'L', new Color(0, 192, 0) }, { 'C', new Color(0, 128, 0) }, { 'P', new Color(0, 64, 0) },
            { 'h', new Color(0, 0, 128) }, { 'b', new Color(0, 0, 255) }, { 'n', new Color(128, 0, 128) }, { 't', new Color(64, 0, 192) },
            { 'c', new Color(224, 128, 192) }, { 'k', new Color(224, 64, 192) }, { 'o', new Color(0, 255, 255) },
            { 'V', new Color(255, 0, 0) }, { 'M', new Color(128, 0, 0) }, { 'H', new Color(224, 128, 0) }, { 'T', new Color(255, 255, 0) },
            { 'B', new Color(128, 64, 0) }, { 'K', new Color(192, 64, 64) }, { 'G', new Color(224, 224, 128) }, { 'N', new Color(96, 96, 0) },
            { 'R', new Color(64, 128, 128) }
        };

        /// <summary>Rows top to bottom: row r lies at Z = 48 r, column c at X = 24 c minus the kind's shift.</summary>
        public static Texture2D Map(params string[] rows)
        {
            return new Texture2D("map", rows[0].Length, rows.Length, rows.SelectMany(r => r.Select(c => colours[c])).ToArray());
        }

        /// <summary>Flat ground at the given height, 32 units a cell, centred on the origin: X and Z from -1600 to 1600.</summary>
        public static HeightMapInfo Flat(float height)
        {
            float[,] heights = new float[101, 101];
            for (int x = 0; x < 101; x++)
                for (int z = 0; z < 101; z++)
                    heights[x, z] = height;
            return new HeightMapInfo(heights, 32);
        }
    }
}

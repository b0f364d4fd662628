using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// A model drawn many times in one go: each of its parts is drawn once for every instance
    /// transform, with the instancing technique the device supports.
    /// </summary>
    public class InstancedModel
    {
        List<InstancedModelPart> modelParts = new List<InstancedModelPart>();
        InstancingTechnique instancingTechnique;
        GraphicsDevice graphicsDevice;

        internal InstancedModel(ContentReader input)
        {
            while (input.BaseStream.Position < input.BaseStream.Length)
            {
                modelParts.Add(new InstancedModelPart(input));
            }
        }

        public void Initialize(GraphicsDevice device)
        {
            graphicsDevice = device;
            // The Xbox 360 fetches the instance transforms straight from a vertex stream
            instancingTechnique = InstancingTechnique.VFetchInstancing;
        }

        public void DrawInstances(Matrix[] instanceTransforms, Matrix view, Matrix projection)
        {
            if (instanceTransforms.Length == 0)
                return;

            foreach (InstancedModelPart modelPart in modelParts)
            {
                modelPart.Draw(graphicsDevice, instancingTechnique, instanceTransforms, view, projection);
            }
        }
    }

    /// <summary>
    /// One part of an instanced model: its effect and a list of triangles.
    /// </summary>
    class InstancedModelPart
    {
        Effect effect;
        Vector3[] vertices;

        /// <summary>
        /// Reads the part's effect asset name, its vertex count and the vertices' positions.
        /// </summary>
        public InstancedModelPart(ContentReader input)
        {
            effect = input.ContentManager.Load<Effect>(input.ReadString());
            vertices = new Vector3[input.ReadInt32()];
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i] = new Vector3(input.ReadSingle(), input.ReadSingle(), input.ReadSingle());
            }
        }

        public void Draw(GraphicsDevice device, InstancingTechnique instancingTechnique, Matrix[] instanceTransforms, Matrix view, Matrix projection)
        {
            effect.CurrentTechnique = effect.Techniques[instancingTechnique.ToString()];
            effect.Parameters["View"].SetValue(view);
            effect.Parameters["Projection"].SetValue(projection);
            effect.Parameters["InstanceTransforms"].SetValue(instanceTransforms);

            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                // Every instance repeats the part's triangles
                device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, vertices.Length / 3 * instanceTransforms.Length);
                pass.End();
            }
            effect.End();
        }
    }

    class InstancedModelReader : ContentTypeReader<InstancedModel>
    {
        protected override InstancedModel Read(ContentReader input, InstancedModel existingInstance)
        {
            return new InstancedModel(input);
        }
    }
}

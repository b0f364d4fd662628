using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// A large water plane under the track. Each frame the sky is rendered mirrored in the water
    /// (reflection) and as seen through it (refraction); the Water technique of the effect mixes
    /// the two with the bump map.
    /// </summary>
    class Water
    {
        public Effect effect;
        public RenderTarget2D refractionRenderTarget;
        public RenderTarget2D reflectionRenderTarget;
        public Texture2D waterBumpMap;

        // a vertex with a position and a texture coordinate
        struct WaterVertex
        {
            public Vector3 Position;
            public Vector2 TextureCoordinate;

            public WaterVertex(Vector3 position, Vector2 textureCoordinate)
            {
                Position = position;
                TextureCoordinate = textureCoordinate;
            }
        }

        // side of the water square, centred on x = 0, z = 0
        const float Size = 20000f;
        WaterVertex[] vertices;

        public void Draw(GraphicsDevice device, Matrix view, Matrix projection, Vector3 cameraPosition, Vector3 cameraTarget, Sky sky, float waterHeight)
        {
            // reflection: the camera mirrored in the plane y = waterHeight
            Vector3 reflectedPosition = new Vector3(cameraPosition.X, 2 * waterHeight - cameraPosition.Y, cameraPosition.Z);
            Vector3 reflectedTarget = new Vector3(cameraTarget.X, 2 * waterHeight - cameraTarget.Y, cameraTarget.Z);
            Matrix reflectionView = Matrix.CreateLookAt(reflectedPosition, reflectedTarget, Vector3.Up);

            device.SetRenderTarget(0, reflectionRenderTarget);
            device.Clear(Color.Black);
            sky.Draw(reflectionView, projection);
            device.SetRenderTarget(0, null);

            // refraction: what lies under the water, as far as is drawn here
            device.SetRenderTarget(0, refractionRenderTarget);
            device.Clear(Color.Black);
            sky.Draw(view, projection);
            device.SetRenderTarget(0, null);

            // two triangles, clockwise seen from above, built once
            if (vertices == null)
            {
                float half = Size / 2;
                vertices = new WaterVertex[6];
                vertices[0] = new WaterVertex(new Vector3(-half, 0, -half), new Vector2(0, 0));
                vertices[1] = new WaterVertex(new Vector3(half, 0, -half), new Vector2(1, 0));
                vertices[2] = new WaterVertex(new Vector3(half, 0, half), new Vector2(1, 1));
                vertices[3] = new WaterVertex(new Vector3(-half, 0, -half), new Vector2(0, 0));
                vertices[4] = new WaterVertex(new Vector3(half, 0, half), new Vector2(1, 1));
                vertices[5] = new WaterVertex(new Vector3(-half, 0, half), new Vector2(0, 1));
            }

            // the plane
            effect.CurrentTechnique = effect.Techniques["Water"];
            effect.Parameters["World"].SetValue(Matrix.CreateTranslation(new Vector3(0, waterHeight, 0)));
            effect.Parameters["View"].SetValue(view);
            effect.Parameters["Projection"].SetValue(projection);
            effect.Parameters["ReflectionView"].SetValue(reflectionView);
            effect.Parameters["ReflectionMap"].SetValue(reflectionRenderTarget.GetTexture());
            effect.Parameters["RefractionMap"].SetValue(refractionRenderTarget.GetTexture());
            effect.Parameters["WaterBumpMap"].SetValue(waterBumpMap);
            effect.Parameters["WaterHeight"].SetValue(waterHeight);

            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, 2);
                pass.End();
            }
            effect.End();
        }
    }
}

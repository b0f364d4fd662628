/*
 * Draws a sky model with a custom effect, setting its View, Projection and Texture parameters on
 * each mesh.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    public class Sky
    {
        public Model Model;
        public Texture Texture;

        public void Draw(Matrix view, Matrix projection)
        {
            foreach (ModelMesh mesh in Model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.Parameters["View"].SetValue(view);
                    effect.Parameters["Projection"].SetValue(projection);
                    effect.Parameters["Texture"].SetValue(Texture);
                }
                // SaveState restores device state after each mesh draws, so the sky's render
                // states do not carry over.
                mesh.Draw(SaveStateMode.SaveState);
            }
        }
    }
}

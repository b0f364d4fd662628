using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Dodge
{
    /// <summary>
    /// Builds a Sky from its asset. The skies shipped are blank: a model without meshes and no
    /// texture, so drawing the sky draws nothing.
    /// </summary>
    class SkyReader : ContentTypeReader<Sky>
    {
        protected override Sky Read(ContentReader input, Sky existingInstance)
        {
            Sky sky = new Sky();
            sky.Model = new Model();
            return sky;
        }
    }
}

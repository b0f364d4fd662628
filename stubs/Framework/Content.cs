// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Content). Asset "A\B" is the one file
// Content/A/B.<ext> beside the program: PNG textures (decoded by StbImageSharp), .spritefont font
// descriptions and .fx effect placeholders are read here; any other type goes through the
// ContentTypeReader<T> found in the loaded assemblies. Loaded assets are cached by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;
using StbImageSharp;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentReader : BinaryReader
    {
        internal ContentReader(Stream input, string assetName, ContentManager contentManager) : base(input)
        {
            AssetName = assetName;
            ContentManager = contentManager;
        }

        public string AssetName { get; private set; }
        public ContentManager ContentManager { get; private set; }
    }

    public abstract class ContentTypeReader<T>
    {
        protected internal abstract T Read(ContentReader input, T existingInstance);
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loadedAssets = new Dictionary<string, object>();

        /// <summary>
        /// The service provider is ignored here, even when it is null, unlike XNA, whose
        /// constructor throws ArgumentNullException for a null provider.
        /// </summary>
        public ContentManager(IServiceProvider serviceProvider)
        {
            RootDirectory = string.Empty;
        }

        public string RootDirectory { get; set; }

        public virtual T Load<T>(string assetName)
        {
            object asset;
            if (loadedAssets.TryGetValue(assetName, out asset))
            {
                // An asset cached under one type and asked for as another fails this cast with
                // InvalidCastException in this stub, where XNA throws ContentLoadException.
                return (T)asset;
            }

            string relative = assetName.Replace('\\', '/');
            string folder = Path.Combine(AppContext.BaseDirectory, RootDirectory, Path.GetDirectoryName(relative));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(relative) + ".*").FirstOrDefault()
                : null;
            if (file == null)
            {
                throw new ContentLoadException("File not found: " + Path.Combine(RootDirectory, relative));
            }

            if (typeof(T) == typeof(Texture2D))
            {
                ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
                Color[] pixels = new Color[image.Width * image.Height];
                for (int i = 0; i < pixels.Length; i++)
                {
                    pixels[i] = new Color(image.Data[4 * i], image.Data[4 * i + 1], image.Data[4 * i + 2], image.Data[4 * i + 3]);
                }
                asset = new Texture2D(assetName, image.Width, image.Height, pixels);
            }
            else if (typeof(T) == typeof(SpriteFont))
            {
                XElement description = XDocument.Load(file).Descendants("Asset").First();
                asset = new SpriteFont(float.Parse(description.Element("Size").Value, CultureInfo.InvariantCulture),
                                       float.Parse(description.Element("Spacing").Value, CultureInfo.InvariantCulture));
            }
            else if (typeof(T) == typeof(Effect))
            {
                asset = new Effect();
            }
            else
            {
                ContentTypeReader<T> reader = FindReader<T>();
                using (ContentReader input = new ContentReader(File.OpenRead(file), assetName, this))
                {
                    asset = reader.Read(input, default(T));
                }
            }
            loadedAssets.Add(assetName, asset);
            return (T)asset;
        }

        /// <summary>
        /// Takes the first non-abstract reader of T found in any loaded assembly, where XNA uses
        /// the reader named in the asset's .xnb header.
        /// </summary>
        static ContentTypeReader<T> FindReader<T>()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type type in types)
                {
                    if (!type.IsAbstract && typeof(ContentTypeReader<T>).IsAssignableFrom(type))
                    {
                        return (ContentTypeReader<T>)Activator.CreateInstance(type, true);
                    }
                }
            }
            throw new ContentLoadException("No ContentTypeReader for " + typeof(T).FullName);
        }
    }
}

// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics). Nothing is rendered: the device, its
// states, render targets, effects and meshes accept their work and drop it. SpriteBatch records
// what a person would see on the frame's screen line: texts and the names of sprites' textures.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Textures hold a named pixel array, fonts measure text from a fixed width per character,
    /// effects hand out parameters and techniques for any name, and models report their bone
    /// transforms as stored.
    /// </summary>
    public struct Color
    {
        public byte R, G, B, A;

        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }

        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color DarkRed { get { return new Color(139, 0, 0); } }
        public static Color Orange { get { return new Color(255, 165, 0); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
        public static Color Pink { get { return new Color(255, 192, 203); } }
    }

    public enum SurfaceFormat
    {
        Color
    }

    public enum TextureAddressMode
    {
        Wrap,
        Clamp
    }

    public enum SpriteEffects
    {
        None
    }

    public enum SpriteBlendMode
    {
        Additive
    }

    public enum SaveStateMode
    {
        None,
        SaveState
    }

    public enum PrimitiveType
    {
        TriangleList
    }

    public class RenderState
    {
        public bool DepthBufferEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public bool AlphaTestEnable { get; set; }
    }

    public class SamplerState
    {
        public TextureAddressMode AddressU { get; set; }
        public TextureAddressMode AddressV { get; set; }
    }

    public class SamplerStateCollection
    {
        readonly SamplerState[] states = { new SamplerState(), new SamplerState(), new SamplerState(), new SamplerState() };

        public SamplerState this[int index] { get { return states[index]; } }
    }

    public struct Viewport
    {
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Projects a point to the screen: X and Y in pixels, Z the depth, between 0 and 1 when
        /// the point lies in front of the camera and inside the view.
        /// </summary>
        public Vector3 Project(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix m = world * view * projection;
            Vector3 v = Vector3.Transform(source, m);
            float w = source.X * m.M14 + source.Y * m.M24 + source.Z * m.M34 + m.M44;
            v /= w;
            // Unlike XNA, no viewport offset is added and depth is not scaled into a depth range,
            // since this stub's viewport has only a size.
            return new Vector3((v.X + 1) * 0.5f * Width, (1 - v.Y) * 0.5f * Height, v.Z);
        }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
    }

    public class DisplayMode
    {
        public SurfaceFormat Format { get { return SurfaceFormat.Color; } }
    }

    public class GraphicsDevice
    {
        public GraphicsDevice(int width, int height)
        {
            Viewport viewport = new Viewport();
            viewport.Width = width;
            viewport.Height = height;
            Viewport = viewport;
            PresentationParameters = new PresentationParameters();
            PresentationParameters.BackBufferWidth = width;
            PresentationParameters.BackBufferHeight = height;
            DisplayMode = new DisplayMode();
            RenderState = new RenderState();
            SamplerStates = new SamplerStateCollection();
        }

        public Viewport Viewport { get; set; }
        public PresentationParameters PresentationParameters { get; private set; }
        public DisplayMode DisplayMode { get; private set; }
        public RenderState RenderState { get; private set; }
        public SamplerStateCollection SamplerStates { get; private set; }

        public void Clear(Color color) { }
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget) { }
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) { }
    }

    public abstract class Texture
    {
        public string Name { get; set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        /// <summary>A texture of the given size and colours, named as the asset it came from.</summary>
        public Texture2D(string name, int width, int height, Color[] pixels)
        {
            Name = name;
            Width = width;
            Height = height;
            this.pixels = pixels;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public void GetData<T>(T[] data) where T : struct
        {
            // The data array is cast to Color[], so this stub reads only into Color arrays; XNA
            // also accepts other element types that match the surface format.
            Array.Copy(pixels, (Color[])(object)data, Math.Min(pixels.Length, data.Length));
        }
    }

    public class RenderTarget2D
    {
        readonly Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
            // The texture stays blank because nothing is drawn into it; XNA's GetTexture gives
            // what was rendered to the target.
            texture = new Texture2D("RenderTarget", width, height, new Color[width * height]);
        }

        public Texture2D GetTexture() { return texture; }
    }

    public class SpriteFont
    {
        readonly float size;
        readonly float spacing;

        /// <summary>A font described by its size in points and the spacing between characters.</summary>
        public SpriteFont(float size, float spacing)
        {
            this.size = size;
            this.spacing = spacing;
        }

        public int LineSpacing { get { return (int)Math.Ceiling(size * 1.3f); } }

        /// <summary>Each character is about 0.6 of the size wide; each line LineSpacing tall.</summary>
        public Vector2 MeasureString(string text)
        {
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * (size * 0.6f + spacing), lines.Length * LineSpacing);
        }
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice graphicsDevice) { }

        public void Begin() { }
        public void Begin(SpriteBlendMode blendMode) { }
        public void End() { }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Host.AddToScreen("[" + texture.Name + "]");
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Host.AddToScreen("[" + texture.Name + "]");
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Host.AddToScreen("[" + texture.Name + "]");
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            Host.AddToScreen(text);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Host.AddToScreen(text);
        }
    }

    public class EffectParameter
    {
        public void SetValue(float value) { }
        public void SetValue(Matrix value) { }
        public void SetValue(Matrix[] value) { }
        public void SetValue(Texture value) { }
    }

    public class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        /// <summary>The placeholder effect takes a parameter of any name.</summary>
        public EffectParameter this[string name]
        {
            // A missing name is added and returned here, whereas XNA gives null for a parameter
            // the effect lacks.
            get
            {
                EffectParameter parameter;
                if (!parameters.TryGetValue(name, out parameter))
                {
                    parameter = new EffectParameter();
                    parameters.Add(name, parameter);
                }
                return parameter;
            }
        }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        public EffectTechnique(string name)
        {
            Name = name;
            Passes = new List<EffectPass> { new EffectPass() };
        }

        public string Name { get; private set; }
        public List<EffectPass> Passes { get; private set; }
    }

    public class EffectTechniqueCollection
    {
        /// <summary>The placeholder effect has a technique of any name.</summary>
        public EffectTechnique this[string name] { get { return new EffectTechnique(name); } }
    }

    public class Effect
    {
        public Effect()
        {
            Parameters = new EffectParameterCollection();
            Techniques = new EffectTechniqueCollection();
            CurrentTechnique = new EffectTechnique("Default");
        }

        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechniqueCollection Techniques { get; private set; }
        public EffectTechnique CurrentTechnique { get; set; }

        public void Begin() { }
        public void End() { }
    }

    public class BasicEffect : Effect
    {
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool PreferPerPixelLighting { get; set; }
        public bool TextureEnabled { get; set; }
        public bool FogEnabled { get; set; }
        public Vector3 FogColor { get; set; }
        public float FogStart { get; set; }
        public float FogEnd { get; set; }
    }

    public class ModelBone
    {
        public ModelBone(int index, Matrix transform)
        {
            Index = index;
            Transform = transform;
        }

        public int Index { get; private set; }
        public Matrix Transform { get; private set; }
    }

    public class ModelMesh
    {
        public ModelMesh(ModelBone parentBone, List<Effect> effects)
        {
            ParentBone = parentBone;
            Effects = effects;
        }

        public ModelBone ParentBone { get; private set; }
        public List<Effect> Effects { get; private set; }

        public void Draw() { }
        public void Draw(SaveStateMode saveStateMode) { }
    }

    public class Model
    {
        /// <summary>A model without bones or meshes.</summary>
        public Model() : this(new List<ModelBone>(), new List<ModelMesh>()) { }

        /// <summary>Bones are listed parents first, each bone's transform relative to the root.</summary>
        public Model(List<ModelBone> bones, List<ModelMesh> meshes)
        {
            Bones = bones;
            Meshes = meshes;
        }

        public List<ModelBone> Bones { get; private set; }
        public List<ModelMesh> Meshes { get; private set; }
        public object Tag { get; set; }

        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            for (int i = 0; i < Bones.Count; i++)
            {
                // Each stored transform is copied unchanged; XNA multiplies each bone's transform
                // by its parents' to make it absolute, so here the bones must already hold
                // absolute transforms.
                destinationBoneTransforms[i] = Bones[i].Transform;
            }
        }
    }
}

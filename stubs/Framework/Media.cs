// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Media). The game plays its music through XACT
// cues, so nothing here is called; this type only gives the namespace that its files import.
namespace Microsoft.Xna.Framework.Media
{
    public static class MediaPlayer
    {
    }
}

// Stand-in for Android.Content.Res.AssetManager. Android's asset store and MonoGame's
// TitleContainer are the same files (NOTES.md), so Open reads through TitleContainer, which on
// DesktopGL reads relative to the program's folder.
using System.IO;
using Microsoft.Xna.Framework;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal AssetManager()
        {
        }

        public Stream Open(string fileName)
        {
            return TitleContainer.OpenStream(fileName);
        }
    }
}

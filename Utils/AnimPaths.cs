using System.Drawing;
using System.IO;

namespace Utils
{
    /// <summary>The folder where the editor keeps the images and animations that a message refers to.</summary>
    public static class AnimPaths
    {
        /// <summary>
        /// The path ends in a separator, so callers join a file name by plain concatenation. The
        /// static constructor creates the folder on first use.
        /// </summary>
        public static readonly string tempFolderPath = Path.Combine(Path.GetTempPath(), "MidApp") + Path.DirectorySeparatorChar;

        static AnimPaths()
        {
            Directory.CreateDirectory(tempFolderPath);
        }

        /// <summary>The image (every frame of it) saved under name, read without keeping the file open.</summary>
        public static Bitmap loadBitmapFromTemp(string name)
        {
            return new Bitmap(new MemoryStream(File.ReadAllBytes(tempFolderPath + name)));
        }
    }
}

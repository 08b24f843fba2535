/*
 * Loads every top-level .png file in a folder as an ImageWrapper, keyed by the file name up to its
 * first dot, so tiles.png is stored under "tiles". Loading fails unless both the tiles and bitmaps
 * keys are present; energy and splash are named keys only. An image that does not load as a Bitmap
 * is skipped. Two files sharing the part before the first dot make Add throw, as does calling
 * Deserialize again on a filled library.
 */
namespace Pal
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    using Platform;

    internal class ImageLibrary : Dictionary<string, IImage>, IImageLibrary
    {
        internal static string TilesKey = "tiles";
        internal static string BitmapsKey = "bitmaps";
        internal static string EnergyKey = "energy";
        internal static string SplashKey = "splash";

        public ImageLibrary() : base()
        {
        }

        public void Deserialize(string folderpath)
        {
            if (!Directory.Exists(folderpath))
            {
                throw new ArgumentException("folderpath");
            }
            var root = new DirectoryInfo(folderpath);

            foreach (var file in root.EnumerateFiles("*.png", SearchOption.TopDirectoryOnly))
            {
                // Passing true applies any colour profile embedded in the file.
                var bitmap = Image.FromFile(file.FullName, true) as Bitmap;
                if (bitmap == null)
                {
                    continue;
                }
                var dots = file.Name.Split('.');
                if (dots?.Length <= 0)
                {
                    continue;
                }
                Add(dots[0], new ImageWrapper(bitmap));
            }

            if (!ContainsKey(TilesKey))
            {
                throw new NullReferenceException($"Resources must contain the file {TilesKey} for the tiles.");
            }

            if (!ContainsKey(BitmapsKey))
            {
                throw new NullReferenceException($"Resources must contain the file {BitmapsKey} for the tiles.");
            }
        }
    }
}

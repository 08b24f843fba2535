/*
 * Loads each top-level .wav file in a folder into a SoundPlayer, keyed by the file name up to its
 * first dot, so jump.wav is stored under "jump". Every sound is loaded up front, and duplicate
 * keys make Add throw.
 */
namespace Pal
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Media;

    using Platform;

    internal class SoundLibrary : Dictionary<string, ISound>, ISoundLibrary
    {
        public SoundLibrary() : base()
        {
        }

        public void Deserialize(string folderpath)
        {
            if (!Directory.Exists(folderpath))
            {
                throw new ArgumentException("folderpath");
            }
            var root = new DirectoryInfo(folderpath);
            
            foreach (var file in root.EnumerateFiles("*.wav", SearchOption.TopDirectoryOnly))
            {
                var player = new SoundPlayer(file.FullName);
                // Load reads the whole file now, so later Play calls do not wait on the disk.
                player.Load();
                var dots = file.Name.Split('.');
                if (dots?.Length <= 0)
                {
                    continue;
                }
                Add(dots[0], new SoundWrapper(player));
            }
        }
    }
}

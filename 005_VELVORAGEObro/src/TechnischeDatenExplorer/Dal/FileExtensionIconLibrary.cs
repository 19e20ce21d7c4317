/*
 * Keeps one bitmap per lower-cased file extension, taken from the first file seen with that
 * extension, so later files of the same type reuse it. Files ending in .exe or .lnk skip the cache
 * and have their icon read from the file itself on every call. If reading an icon fails, the
 * result is null, and for cached extensions that null is stored as well.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Dal
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    public class FileExtensionIconLibrary
    {
        /// <summary>
        /// Keys carry the leading dot in lower case, for example ".dwg"; values can be null.
        /// </summary>
        private readonly Dictionary<string, Bitmap> fileExtIcons = new Dictionary<string, Bitmap>();

        public Bitmap GetIcon(string filePath)
        {
            var extLower = GetFileExtensionLowerCase(filePath);

            if (FileHasCustomIcon(extLower))
            {
                return GetIconForFile(filePath);
            }

            if (!ExistsFileIconInLibrary(extLower))
            {
                AddFileIconToLibrary(filePath, extLower);
            }

            return GetIconFromLibrary(extLower);
        }

        private bool FileHasCustomIcon(string lowerExtension)
        {
            // Exact match after lower-casing, so ".EXE" also qualifies; a file with no extension
            // gives "" and goes through the cache.
            return lowerExtension.Equals(".exe") || lowerExtension.Equals(".lnk");
        }

        private Bitmap GetIconFromLibrary(string lowerExtension)
        {
            return fileExtIcons[lowerExtension];
        }

        private Bitmap GetIconForFile(string filePath)
        {
            try
            {
                return Icon.ExtractAssociatedIcon(filePath).ToBitmap();
            }
            catch
            {
                // Any exception from reading the icon turns into a null result instead of reaching
                // the caller.
                return null;
            }
        }

        private void AddFileIconToLibrary(string filePath, string lowerExtension)
        {
            var icon = GetIconForFile(filePath);
            // Add throws on an existing key, which is why GetIcon checks the cache first.
            fileExtIcons.Add(lowerExtension, icon);
        }

        private bool ExistsFileIconInLibrary(string lowerExtension)
        {
            return fileExtIcons.ContainsKey(lowerExtension);
        }

        private string GetFileExtensionLowerCase(string filePath)
        {
            var file = new FileInfo(filePath);
            // Extension includes the dot: "C:\Daten\Plan.DWG" gives ".dwg", and a name without an
            // extension gives "".
            return file.Extension.ToLower();
        }
    }
}

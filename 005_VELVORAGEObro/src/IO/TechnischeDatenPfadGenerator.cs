/*
 * Expands file specifications into a list of existing files for one order. Each specification is
 * converted by TechnischeDatenPfadBuilder. A rooted result is looked up directly, while a relative
 * one is looked up under every converted data path of the collection. The list is not
 * deduplicated, so a file reachable through several data paths appears several times.
 */
using System.Collections.Generic;
using System.IO;
using VELVORA.GEObüro.Collections;
using System;

namespace VELVORA.GEObüro.IO
{
    public class TechnischeDatenPfadGenerator
    {
        /// <summary>
        /// Read with .Value, so it must hold a value when GenerateFilePaths runs.
        /// </summary>
        private int? auftragsId;
        private readonly TechnischeDatenPfadCollection datenPfade;

        public TechnischeDatenPfadGenerator(int? auftragsId, TechnischeDatenPfadCollection datenPfade)
        {
            this.datenPfade = datenPfade;
            this.auftragsId = auftragsId;
        }

        public IEnumerable<string> GenerateFilePaths(string[] files, bool subDirectories = false)
        {
            var builder = new TechnischeDatenPfadBuilder();
            List<String> fileList = new List<string>();

            foreach (String file in files)
            {
                // Specifications are trimmed first, so surrounding blanks from a configured list
                // do not end up in the path.
                String p = builder.GetKonvertiertenPfad(file.Trim(), auftragsId.Value);

                if (Path.IsPathRooted(p))
                    AddFilesToList(p, fileList, subDirectories);
                else
                {
                    foreach (PfadInfo pi in datenPfade)
                    {
                        String suchPad = builder.GetKonvertiertenPfad(pi.Pfad.Trim(), auftragsId.Value);

                        AddFilesToList(Path.Combine(suchPad, p), fileList, subDirectories);
                    }
                }
            }

            return fileList;
        }

        private void AddFilesToList(String path, List<String> fileList, bool subDirectories = false)
        {
            if (HasWildcards(path))
            {
                // Splits at the last backslash into folder and pattern; without a backslash both
                // parts are the whole string.
                String directory = path.Contains(@"\") ? path.Substring(0, path.LastIndexOf(@"\")) : path;
                String fileWithWildcards = path.Contains(@"\") ? path.Substring(path.LastIndexOf(@"\")).Replace(@"\", "") : path;

                if (new DirectoryInfo(directory).Exists)
                {
                    SearchOption searchOption = subDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                    fileList.AddRange(Directory.GetFiles(directory, fileWithWildcards, searchOption));
                }
            }
            else if (File.Exists(path))
                fileList.Add(path);
        }

        /// <summary>
        /// Only "*" selects the pattern search; a name containing just "?" is checked with
        /// File.Exists as a literal name.
        /// </summary>
        private bool HasWildcards(String path)
        {
            return path.Contains(@"*");
        }
    }
}

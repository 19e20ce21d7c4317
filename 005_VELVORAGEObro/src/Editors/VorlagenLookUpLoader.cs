/*
 * Builds the search-path string of an RTF file list model from a semicolon-separated list of
 * subdirectories and the semicolon-separated template base paths in the settings. For each base
 * path, and for each subdirectory in order, it produces base plus subdirectory. The entry "."
 * instead yields a user-specific folder followed by the base itself. All results are joined with
 * semicolons and assigned once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Editors
{
	public class VorlagenLookUpLoader : RtfFileListLookUpLoader
    {
        private readonly string subDirectories;
        private string userNameWithoutSpace;
        private readonly IGEObüroEinstellungen einstellungen;

        public VorlagenLookUpLoader(string directories, IGEObüroEinstellungen einstellungen, IGEObüroParameter parameter, RtfFilelistModel filelistModel)
            : base(filelistModel)
        {
            subDirectories = directories;
            this.einstellungen = einstellungen;

            userNameWithoutSpace = parameter.UserName.Replace(" ", "");
            // The paths are computed only here, so later changes to the settings or the user are
            // not picked up.
            FilelistModel.SearchPaths = GetSearchPaths();
        }

        private string GetSearchPaths()
        {
            // Split keeps empty entries, so a trailing ";" gives an empty subdirectory, which
            // yields the bare base path.
            var subDirs = subDirectories.Split(";".ToCharArray());
            var vorlagenDirs = einstellungen.Vorlagenpfad.Split(";".ToCharArray());

            var paths = GeneratePfade(subDirs, vorlagenDirs);
            return string.Join(";", paths);
        }

        private IEnumerable<string> GeneratePfade(string[] subDirs, string[] vorlagenDirs)
        {
            var paths = new List<string>();

            foreach (var vorlagenDir in vorlagenDirs)
            {
                var generatedPaths = CreatePfade(subDirs, vorlagenDir);
                paths.AddRange(generatedPaths);
            }

            return paths;
        }

        private IEnumerable<string> CreatePfade(string[] subDirs, string vorlagenDir)
        {
            foreach (var subDir in subDirs)
            {
                // The lambdas defer building the path until CreatePath has chosen the branch.
                var path = CreatePath(subDir, () => GetUserAndVorlagenDirectory(vorlagenDir), () => GetSubDirectory(vorlagenDir, subDir));
                yield return path;
            }
        }

        private string CreatePath(string subDir, Func<string> onUserAndVorlagenDirectory, Func<string> onSubDirectory)
        {
            if (subDir == ".")
            {
                return onUserAndVorlagenDirectory();
            }
            else
            {
                return onSubDirectory();
            }
        }

        private string GetUserAndVorlagenDirectory(string vorlagenDir)
        {
            return vorlagenDir + userNameWithoutSpace + "\\;" + vorlagenDir;
        }

        private string GetSubDirectory(string vorlagenDir, string subDir)
        {
            return vorlagenDir + subDir;
        }
    }
}

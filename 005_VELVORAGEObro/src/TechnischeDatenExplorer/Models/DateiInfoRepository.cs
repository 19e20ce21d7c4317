/*
 * Lists files from the folders in FileSearchOptions as DateiInfo entries in a bindable DataSource.
 * Load clears the list; if any folders are configured, it gathers files from each existing folder,
 * either the top level only or all subfolders depending on Rekursiv. Unless AlleDateien is set, it
 * keeps only files with one of the listed extensions, then adds one entry per distinct Pfad. One
 * FileExtensionIconLibrary, created with the repository, is passed to every DateiInfo across all
 * loads.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Models
{
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.Data.Models;
    using VELVORA.GEObüro.TechnischeDatenExplorer.Dal;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;

    public class DateiInfoRepository
    {
        private readonly FileSearchOptions options;
        private readonly FileExtensionIconLibrary fileIconLibrary;
        private readonly IGEObüroParameter geobüroParameter;

        /// <summary>
        /// Entries are cleared and added in place, so bound controls keep the same list instance
        /// and see each change.
        /// </summary>
        public BindingList<DateiInfo> DataSource { get; } = new BindingList<DateiInfo>();

        public DateiInfoRepository(FileSearchOptions query, IGEObüroParameter geobüroParameter)
        {
            this.geobüroParameter = geobüroParameter;

            options = query;
            fileIconLibrary = new FileExtensionIconLibrary();
        }

        public void Load()
        {
            // The list is cleared even when no folders are set, so old results do not stay
            // visible.
            ClearDirectoryPaths();

            if (ExistOptionPaths())
            {
                FillDirectoryPaths();
            }
        }

        private void ClearDirectoryPaths()
        {
            DataSource.Clear();
        }

        private void FillDirectoryPaths()
        {
            ClearDirectoryPaths();
            var filePaths = GetDirectoryPaths();
            if (!options.AlleDateien)
            {
                filePaths = GetFilteredFilePaths(filePaths);
            }
            foreach (var filePath in filePaths)
            {
                AddToDataSource(filePath);
            }
        }

        private void AddToDataSource(string filePath)
        {
            var technischeProgrammDatei = new DateiInfo(filePath, fileIconLibrary, geobüroParameter.TempVerzeichnis);
            // Duplicates are found by a case-sensitive match on DateiInfo.Pfad. For example, a
            // recursive search over both "D:\A" and "D:\A\B" meets files in B twice, and only the
            // first is kept.
            var fileAlreadyExists = DataSource.Where(d => d.Pfad == technischeProgrammDatei.Pfad).Any();
            if (!fileAlreadyExists)
            {
                DataSource.Add(technischeProgrammDatei);
            }
        }

        private string[] GetDirectoryPaths()
        {
            var searchOption = GetSearchOption();
            return GetDirectoryPaths(searchOption);
        }

        private string[] GetDirectoryPaths(SearchOption searchOption)
        {
            var filePaths = new List<string>();
            AddFilePathsIntoList(searchOption, filePaths);
            return filePaths.ToArray();
        }

        private void AddFilePathsIntoList(SearchOption searchOption, List<string> filePaths)
        {
            var directories = options.Pfade;

            foreach (var directory in directories)
            {
                // Null, empty or missing folders are skipped without an error.
                if (ExistsDirectory(directory))
                {
                    var directoryFilePaths = GetFilePathsOfDirectory(searchOption, directory);
                    filePaths.AddRange(directoryFilePaths);
                }
            }
        }

        private string[] GetFilePathsOfDirectory(SearchOption searchOption, string pfad)
        {
            // The pattern "*" returns every file; an exception from GetFiles, for example on a
            // folder without access, passes out of Load.
            return Directory.GetFiles(pfad, "*", searchOption);
        }

        private bool ExistsDirectory(string pfad)
        {
            return !(string.IsNullOrEmpty(pfad)) && Directory.Exists(pfad);
        }

        private SearchOption GetSearchOption()
        {
            if (!options.Rekursiv)
            {
                return SearchOption.TopDirectoryOnly;
            }

            return SearchOption.AllDirectories;
        }

        private bool ExistOptionPaths()
        {
            // If options or Pfade is null, the lifted comparison null > 0 is false, so nothing is
            // loaded.
            return options?.Pfade?.Length > 0;
        }

        private string[] GetFilteredFilePaths(string[] filePaths)
        {
            return filePaths
                .Cast<string>()
                .Where(filePath => options.Dateiendungen.Any(dateiEndungen => filePath.EndsWith(dateiEndungen, System.StringComparison.OrdinalIgnoreCase))).ToArray();
        }
    }
}

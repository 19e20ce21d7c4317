/*
 * Lists RTF files for a lookup as rows of Name, the file name without its folder or extension, and
 * Pfad, the full file path. SearchPaths holds semicolon-separated folders; each entry is made
 * absolute with Path.GetFullPath, and missing folders are skipped. Table fills itself on access
 * while empty, so a search that finds nothing rescans on every access. ReloadData clears the table
 * and rescans.
 */
using VELVORA.Core.Data;
using System;
using System.Data;
using System.IO;

namespace VELVORA.GEObüro.Editors
{
    public class RtfFilelistModel : LoaderModel
    {
        const string nameColumn = "Name";
        const string pathColumn = "Pfad";

        readonly DataTable table = new DataTable();
        public string SearchPaths { get; set; } = "";
        /// <summary>
        /// The pattern passed to Directory.GetFiles for each folder.
        /// </summary>
        string fileFilter = "*.RTF";

        public RtfFilelistModel()
        {
            table.Columns.Add(nameColumn, typeof(string));
            // Pfad is typed object while Name is string; rows always store the path string.
            table.Columns.Add(pathColumn, typeof (object));
        }

        protected void ReadVorlagen()
        {
            if (!ExistPathAndFilter()) return;
            var paths = SearchPaths.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var path in paths)
            {
                // Relative entries resolve against the process's current directory.
                var fullPath = Path.GetFullPath(path);
                AddExistingPathToRow(fullPath);
            }
        }

        private void AddExistingPathToRow(string path)
        {
            if (Directory.Exists(path))
            {
                var files = Directory.GetFiles(path, fileFilter);
                AddRows(files);
            }
        }

        void AddRows(string[] files)
        {
            foreach (string file in files)
            {
                AddRow(file);
            }
        }

        void AddRow(string file)
        {
            // For example, "C:\T\a.rtf" first becomes "C:\T\a" and then "a".
            string name = RemoveExtension(file);
            name = RemovePath(name);
            // Skips files whose name starts with "~$".
            if (!name.StartsWith("~$"))
            {
                AddRow(name, file);
            }
        }

        bool ExistPathAndFilter()
        {
            return !string.IsNullOrEmpty(SearchPaths) && !string.IsNullOrEmpty(fileFilter);
        }

        string RemovePath(string name)
        {
            // Only backslashes count as separators; with none, LastIndexOf gives -1 and the whole
            // string is kept.
            return name.Substring(name.LastIndexOf("\\") + 1);
        }

        string RemoveExtension(string name)
        {
            return name.Substring(0, name.LastIndexOf("."));
        }


        public DataTable Table
        {
            get
            {
                if(table.Rows.Count==0)
                {
                    FillTable();
                }
                return table;
            }
        }

        protected override void ReloadData()
        {
            table.Clear();
            FillTable();
        }

        private void FillTable()
        {
            ReadVorlagen();
        }

        protected void AddRow(string name, string path)
        {
            DataRow row = table.NewRow();
            row[nameColumn] = name;
            row[pathColumn] = path;
            table.Rows.Add(row);
        }
    }
}

/*
 * Takes a snapshot of one file's full path, folder, name, extension, creation and last-write times
 * and formatted size when it is constructed, then tries to get an icon for the file's extension.
 * The icon comes from an empty placeholder file named "Icon" plus the extension, written into the
 * given temp folder and passed to the icon library. ExtensionIcon is the only property that can
 * change later, and it stays null if there is no usable extension or the lookup fails.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.TechnischeDatenExplorer.Dal;
using System;
using System.Drawing;
using System.IO;

namespace VELVORA.GEObüro.Data
{
	public class DateiInfo : IDateiInfo
	{
		public DateiInfo(string path, FileExtensionIconLibrary fileIconLibrary, string tempPath)
		{
			var fileInfo = new FileInfo(path);
			Pfad = fileInfo.FullName;
			Ordnerpfad = fileInfo.DirectoryName;
			DateiName = fileInfo.Name;
			DateiEndung = fileInfo.Extension;
			Erstelldatum = fileInfo.CreationTime;
			Änderungsdatum = fileInfo.LastWriteTime;
			Größe = VELVORA.Core.ByteUnit.ToString(fileInfo.Length);

			// Must run after DateiEndung is set, because the icon lookup reads it.
			LoadIconFromLocalTempPath(fileIconLibrary, tempPath);
		}

		public string Pfad { get; }
		public string Ordnerpfad { get; }
		public Image ExtensionIcon { get; private set; }
		public string DateiName { get; }
		public DateTime Erstelldatum { get; }
		public DateTime Änderungsdatum { get; }
		public string DateiEndung { get; }
		public string Größe { get; }

		private void LoadIconFromLocalTempPath(FileExtensionIconLibrary fileIconLibrary, string tempPath)
		{
			if (string.IsNullOrEmpty(DateiEndung))
				return;

			if (DateiEndung == ".")
				return;

			try
			{
				// For ".pdf" this gives tempPath\Icon.pdf; the file is empty and exists only so
				// the icon library has a real path with that extension.
				var localFileName = Path.Combine(tempPath, "Icon" + DateiEndung);
				File.WriteAllText(localFileName, "");
				ExtensionIcon = fileIconLibrary.GetIcon(localFileName);
			}
			catch
			{
			}
		}
	}
}

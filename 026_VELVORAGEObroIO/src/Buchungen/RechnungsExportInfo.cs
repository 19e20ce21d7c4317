/*
 * Supplies the target text file for an invoice export, written in the system's default encoding.
 * It also opens that file afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

using VELVORA.GEObüro.Contracts.Buchungen;


namespace VELVORA.GEObüro.IO.Buchungen
{
	[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.IO.Directory.CreateDirectory(System.String)")]
	public class RechnungsExportInfo : DefaultExportInfo
	{
		public RechnungsExportInfo(IBuchungsExport export, bool deleteExistingDestFile) :
			base(export, Encoding.Default, deleteExistingDestFile)
		{
		}

		public override string GetFileName()
		{
			// The base name is the Fibu path, then the export identifier, then the Bis date as
			// yyMMdd.
			string result = GetFibupfad() + export.Kennung + export.Bis.ToString("yyMMdd");
			int iPathlength = result.Length;
			// If the file exists it is deleted when deleteExistingDestFile is set; otherwise _1,
			// _2 and so on are tried until a free name is found. Cutting back to the base length
			// keeps suffixes from piling up.
			for (var i = 1; i != 0; i++)
			{
				// bestehende Datei löschen oder indexieren
				if (!File.Exists(result + ".txt"))
				{
					break;
				}
				if (deleteExistingDestFile)
				{
					File.Delete(result + ".txt");
					break;
				}
				// sonst Datei indexieren
				result = string.Format("{0}_{1}", result.Substring(0, iPathlength), i);
			}
			return string.Format("{0}.txt", result);
		}

		public override void Open()
		{
			if (File.Exists(FileName))
			{
				// Hands the file to the shell, which opens it with the program associated with
				// .txt.
				System.Diagnostics.Process.Start(FileName);
			}
		}
	}
}

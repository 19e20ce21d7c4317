/*
 * Read-only settings for a booking export: Fibu format and Verfahren, paths, FirmaId, Datev
 * options, account handling and the Leistungsdatum source.
 */
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
	public interface IBuchungsExportParameter
	{
        string LeistungsdatumAuftragsdatenfeld { get; }
        int? LeistungdatumVorgangsartId { get; }
		LeistungsdatumSource Leistungsdatum { get; }
		FibuFormat FibuFormat { get; }
		FibuVerfahren FibuVerfahren { get; }
		string TempVerzeichnis { get; }
		string FibuPfad { get; }
		string Vorlagenpfad { get; }
		int? FirmaId { get; }
		IDatev DatevOptions { get; }

		bool KontenTauschen { get; }
		bool BruttoBuchungen { get; }
		string KontoOffset { get; }
		string Umnummerierung { get; }

		/// <summary>
		/// ExportArt is the only member with a setter, so callers can change the export kind on an
		/// existing parameter object.
		/// </summary>
		ExportArt ExportArt { get; set;  }
	}
}

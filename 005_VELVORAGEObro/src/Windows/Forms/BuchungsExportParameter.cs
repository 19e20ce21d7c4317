/*
 * Supplies booking-export settings through IBuchungsExportParameter by reading them from the
 * application-wide state on GEObüroMain each time a member is accessed, so callers always see the
 * current settings rather than a snapshot. ExportArt is the only value stored on the instance, and
 * the caller must set it.
 */
using System;

using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.Windows.Forms
{
	internal class BuchungsExportParameter : IBuchungsExportParameter
	{
		public LeistungsdatumSource Leistungsdatum => GEObüroMain.GBEinstellungen.Leistungsdatum;
		public int? LeistungdatumVorgangsartId => GEObüroMain.GBEinstellungen.LeistungsdatumVorgangsart?.ID;
		public string LeistungsdatumAuftragsdatenfeld => GEObüroMain.GBEinstellungen.LeistungsdatumAuftragsdatenfeld;
		public Contracts.Buchungen.FibuFormat FibuFormat => GEObüroMain.GBEinstellungen.FibuFormat;
		public Contracts.SFibu.IO.SFIBUFormat SFibuFormat => GEObüroMain.GBEinstellungen.SFibuFormat;
		public Contracts.Buchungen.FibuVerfahren FibuVerfahren => GEObüroMain.GBEinstellungen.FibuVerfahren;
		public String TempVerzeichnis => GEObüroMain.TempVerzeichnis;
		public String FibuPfad => GEObüroMain.GBEinstellungen.Fibupfad;
		public string Vorlagenpfad => GEObüroMain.GBEinstellungen.Vorlagenpfad;
		/// <summary>
		/// Yields null when the firm filter combobox is missing or its selected value is not a
		/// boxed int, for example when nothing is selected. Otherwise it yields the selected firm
		/// id.
		/// </summary>
		public int? FirmaId => GEObüroMain.gbform.FirmaFilterCombobox?.SelectedValue is int val ? val : (int?)null;
		public IDatev DatevOptions => GEObüroMain.GBEinstellungen.DatevOptions;
		public bool KontenTauschen => GEObüroMain.GBEinstellungen.KontenTauschen;
		public bool BruttoBuchungen => GEObüroMain.GBEinstellungen.BruttoBuchungen;
		public String KontoOffset => GEObüroMain.GBEinstellungen.KontoOffset;
		public String Umnummerierung => GEObüroMain.GBEinstellungen.Umnummerierung;

		/// <summary>
		/// Starts at the enum's default value until the caller assigns it.
		/// </summary>
		public ExportArt ExportArt { get; set; }
	}
}

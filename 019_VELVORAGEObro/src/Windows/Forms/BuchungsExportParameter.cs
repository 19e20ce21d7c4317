/*
 * Hands a booking export its settings. Each property except ExportArt reads the shared
 * GBEinstellungen or main-form state at the moment it is queried, so later settings changes show
 * through without a new instance.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.Windows.Forms
{
    internal class BuchungsExportParameter : IBuchungsExportParameter
    {
        public LeistungsdatumSource Leistungsdatum { get => GEObüroMain.GBEinstellungen.Leistungsdatum; }

        /// <summary>
        /// Yields null when no Vorgangsart is configured for the Leistungsdatum, instead of
        /// throwing.
        /// </summary>
        public int? LeistungdatumVorgangsartId { get => GEObüroMain.GBEinstellungen.LeistungsdatumVorgangsart?.ID; }

        public string LeistungsdatumAuftragsdatenfeld { get => GEObüroMain.GBEinstellungen.LeistungsdatumAuftragsdatenfeld; }

        public FibuFormat FibuFormat { get => GEObüroMain.GBEinstellungen.FibuFormat; }

        public SFIBUFormat SFibuFormat { get => GEObüroMain.GBEinstellungen.SFibuFormat; }

        public FibuVerfahren FibuVerfahren { get => GEObüroMain.GBEinstellungen.FibuVerfahren; }

        public string TempVerzeichnis => GEObüroMain.TempVerzeichnis;

        public string FibuPfad => GEObüroMain.GBEinstellungen.Fibupfad;
        public string Vorlagenpfad => GEObüroMain.GBEinstellungen.Vorlagenpfad;
        /// <summary>
        /// Reads the main form's firm filter combo box. A missing combo box, or a selected value
        /// that is not an int (such as no selection), gives null.
        /// </summary>
        public int? FirmaId { get => GEObüroMain.gbform.FirmaFilterCombobox?.SelectedValue is int id ? (int?)id : null; }
        public IDatev DatevOptions { get => GEObüroMain.GBEinstellungen.DatevOptions; }

        public bool KontenTauschen => GEObüroMain.GBEinstellungen.KontenTauschen;
        public bool BruttoBuchungen => GEObüroMain.GBEinstellungen.BruttoBuchungen;
    
        /// <summary>
        /// Has no initializer, so it holds the enum's default until assigned.
        /// </summary>
        public ExportArt ExportArt { get; set; }
        public string KontoOffset => GEObüroMain.GBEinstellungen.KontoOffset;
        public string Umnummerierung => GEObüroMain.GBEinstellungen.Umnummerierung;
    }

}

/*
 * Holds the settings an accounting export reads. They cover the target format and method, temp,
 * FIBU and template paths, an optional firm id, DATEV options, account swapping, gross bookings,
 * account offset and renumbering. ExportArt picks the export kind and is the only member that can
 * be set.
 */
using System.ComponentModel;
using MultiLang;
using VELVORA.GEObüro.Contracts.IO;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
    /// <summary>
    /// ExportArt has explicit values 0 to 2, each with a Description text used through
    /// GenericEnumConverter.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
    public enum ExportArt
    {
        [System.ComponentModel.Description("Rechnungen")]
        Rechnungen = 0,
        [System.ComponentModel.Description("Eingangsrechnungen")]
        Eingangsrechnungen = 1,
        [System.ComponentModel.Description("Kontoauszüge")]
        Kontoauszüge = 2
    }

    public interface IBuchungsExportParameter
    {
        /// <summary>
        /// The Leistungsdatum member picks where the service date comes from. The data field name
        /// and the nullable Vorgangsart id beside it are read together with that choice.
        /// </summary>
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

        ExportArt ExportArt { get; set; }
    }
}

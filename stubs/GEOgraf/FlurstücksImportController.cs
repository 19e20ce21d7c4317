// Stands in for VELVORA.GEOgraf.FlurstücksImportController: reading parcel and owner data that GEOgraf exported (a GBU
// file) needs GEOgraf, which is not started here, so the controller cannot be created.
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEOgraf.Data;

namespace VELVORA.GEOgraf
{
    public class FlurstücksImportController
    {
        /// <summary>
        /// gbuDaten: the texts of the exported files.
        /// </summary>
        public FlurstücksImportController(IDbConnector connector, string[] gbuDaten, IAdressenImport adressenImport, IAdressWortIndexCreator wortIndexCreator)
        {
            throw GEOgrafNichtGestartet.Fehler();
        }

        /// <summary>
        /// The parcels and owners read, with the ids of the addresses and districts they match.
        /// </summary>
        public FlurstücksDataSet DataSet { get; } = new FlurstücksDataSet();

        /// <summary>
        /// Chosen in the import dialog: leading zeros of Flur and Flurstück are dropped.
        /// </summary>
        public bool FührendeNullenEntfernen { get; set; }
    }
}

// Stands in for VELVORA.GEOgraf.Data.AuftragsFlurstücksdatenWriter, which writes addresses and districts read from
// GEOgraf's data into the database: without GEOgraf there are no such rows, and it reports that GEOgraf is not started.
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEOgraf.Data
{
    public class AuftragsFlurstücksdatenWriter
    {
        public AuftragsFlurstücksdatenWriter(IDbConnector connector, IAdressWortIndexCreator wortIndexCreator)
        {
        }

        /// <summary>
        /// Inserts the districts of the parcel rows and gives the rows their ids.
        /// </summary>
        public void InsertGemarkungen(FlurstücksDataSet.FlurstückRow[] rows)
        {
            throw GEOgrafNichtGestartet.Fehler();
        }

        /// <summary>
        /// Inserts the address rows (of FlurstücksDataSet.Adressen) for the user and gives them their ids.
        /// </summary>
        public void InsertAdressen(DataRow[] rows, int benutzerId)
        {
            throw GEOgrafNichtGestartet.Fehler();
        }
    }
}

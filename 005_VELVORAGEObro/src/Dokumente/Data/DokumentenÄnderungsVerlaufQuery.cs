using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Dokumente.Data
{
    /// <summary>
    /// <see cref="ISelectQuery"/> for <see cref="DokumentenÄnderungsVerlaufRepository"/>
    /// </summary>
    public class DokumentenÄnderungsVerlaufQuery : ISelectQuery
    {
        #region Properties

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public string Select => @"
SELECT TOP 1000
	GBDokumentInfo.ID,
	GBDokumentInfo.#Dokument,
	GBDokumentInfo.Datum,
	GBDokumentInfo.#Benutzer,
	GBDokumentInfo.#Status,
	ISNULL(GBVorgang.#Auftrag,GBDruckliste .#Auftrag) #Auftrag,
	IsNULL(GBVorgang.#Adresse,GBDruckliste.#Adresse) #Adresse,
	GBVorgang.#Vorgangsart,
	GBDokumentInfo.Bemerkung,
	[GBDokumentMonitor].Datum In_Bearbeitung_seit,
	[GBDokumentMonitor].#Benutzer#Bearbeiter,
	[GBDokumentMonitor].Computer
FROM GBDokumentInfo
LEFT JOIN [GBDokumentMonitor] ON GBDokumentMonitor.#DokumentInfo=GBDokumentInfo.ID
LEFT JOIN GBVorgang ON GBVorgang.#Dokument=GBDokumentInfo.#Dokument
LEFT JOIN GBDruckliste ON GBDruckliste.#Dokument=GBDokumentInfo.#Dokument
order by GBDokumentInfo.ID desc
";

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public string TableSelect => $@"
SELECT *
FROM GBDokumentInfo
";

        #endregion
    }
}

/*
 * Builds the SQL text that loads the document monitor. Each monitored document appears once with
 * its editor, machine and a local flag, plus order, address and process data merged from the print
 * list and process tables. The filter is worked out each time Select is read, from onlyLocal and
 * the current rights configuration. All values are written into the text, so Parameters stays
 * null.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Rechtegruppe.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Dokumente.Data
{
    /// <summary>
    /// <see cref="ISelectQuery"/> for <see cref="DokumentMonitorRepository"/>
    /// </summary>
    public class DokumentMonitorQuery : ISelectQuery
    {
        #region Fields

        private readonly IGEObüroParameter geobüroParameter;
        private readonly Func<Rechtekonfiguration> rechtekonfiguration;
        private readonly bool onlyLocal;
        private string noLock;

        #endregion

        #region Properties

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// <inheritdoc />
        /// </summary>

        public string Select
        {
            get
            {
                string whereRessource = string.Empty;
                string whereComputer = string.Empty;
                // Single quotes are doubled so that the machine name stays a single SQL string
                // literal in both the filter and the Lokal column.
                string machineName = Environment.MachineName.Replace("'", "''");

                // Local mode limits rows to the current user on this machine. Otherwise rows are
                // limited to entries the user edits or has on a print list, unless the rights
                // configuration exists and allows showing all documents. A null
                // rechtekonfiguration therefore gives the restricted view.
                if(onlyLocal)
                {
                    whereComputer = $"([GBDokumentMonitor].#Benutzer#Bearbeiter={geobüroParameter.UserID} AND Computer = '{machineName}')";
                }
                else if (rechtekonfiguration?.Invoke().ShowAllDokumenteImMonitor != true)
                {
                    whereRessource = $"([GBDokumentMonitor].#Benutzer#Bearbeiter={geobüroParameter.UserID} OR [GBDruckliste].#Benutzer={geobüroParameter.UserID})";
                }

                string w = string.Empty;

                // The WHERE clause joins whichever conditions are set with AND. When neither is
                // set, w stays empty and every monitor entry is returned.
                if (!string.IsNullOrWhiteSpace(whereRessource) || !string.IsNullOrWhiteSpace(whereComputer))
                {
                    w = "WHERE " + whereRessource;

                    if(!string.IsNullOrWhiteSpace(whereRessource) && !string.IsNullOrWhiteSpace(whereComputer))
                    {
                        w += " AND ";
                    }

                    w += whereComputer;
                }

                // A monitor entry with several print-list or process rows would appear several
                // times. The MAX ... OVER windows give each repeat the same value per monitor ID,
                // and DISTINCT then merges the repeats. Example: print-list rows with #Auftrag 5
                // and 7 both yield #Auftrag 7, which leaves one row. Because of the inner join,
                // entries with no print-list row are not listed.
                return $@"
SELECT distinct
	CAST(1 as bit) Vorhanden,
	GBDokument.ID #Dokument,
	[GBDokumentMonitor].*,
	cast(CASE WHEN Computer='{machineName}' THEN 1 ELSE 0 END as bit) AS Lokal,
	MAX(GBDruckliste.#Auftrag)  OVER(PARTITION BY GBDokumentMonitor.ID) AS #Auftrag,
	MAX(GBDruckliste.#Adresse) OVER(PARTITION BY GBDokumentMonitor.ID) AS #Adresse,
	MAX(GBVorgang.#Vorgangsart) OVER(PARTITION BY GBDokumentMonitor.ID) AS #Vorgangsart,
	MAX(GBVorgang.Korrespondenznr) OVER(PARTITION BY GBDokumentMonitor.ID) AS Korrespondenznr,
	MAX(GBVorgang.Frist) OVER(PARTITION BY GBDokumentMonitor.ID) AS Frist,
	GBDokument.Name + GBDokument.dokumenttyp Name
from [GBDokumentMonitor]{noLock}
join GBDokumentInfo{noLock} on GBDokumentInfo.ID = [GBDokumentMonitor].#DokumentInfo
join GBDokument{noLock} on GBDokument.ID = GBDokumentInfo.#Dokument
join GBDruckliste{noLock} ON GBDruckliste.#Dokument= GBDokument.ID
left join GBVorgang{noLock} on GBVorgang.#Dokument = GBDokument.ID
{w}";
            }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public string TableSelect => $@"
SELECT *
from [GBDokumentMonitor];
";

        #endregion

        #region Constructors
        /// <summary>
        /// Creates new <see cref="DokumentMonitorQuery"/>
        /// </summary>
        /// <param name="geobüroParameter"></param>
        /// <param name="onlyLocal">Show only dokuments from this computer</param>
        public DokumentMonitorQuery(IGEObüroParameter geobüroParameter, bool onlyLocal, Func<Rechtekonfiguration> rechtekonfiguration = null, bool setNoLock = true)
        {
            this.onlyLocal = onlyLocal;
            this.rechtekonfiguration = rechtekonfiguration;
            this.geobüroParameter = geobüroParameter;

            // The hint text is inserted after each table name in Select; TableSelect does not use
            // it.
            noLock = setNoLock ? " WITH (NOLOCK) " : string.Empty;
        }
        #endregion
    }
}

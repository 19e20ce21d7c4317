/*
 * Selects the billing rows of the order in AuftragId, each with a display label and one value from
 * its XML Konfig.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.DAL.Queries
{
    public class AnsatzQuery : ISelectQuery
    {
        public int AuftragId { get; set; }

        public IEnumerable<object> Parameters { get; }

        /// <summary>
        /// A NULL Ansatzname counts as empty in the label, geändert_am uses style 104 (dd.mm.yyyy),
        /// and the XML value is the first text node at that path, or NULL.
        /// </summary>
        public string Select => $@"select cast(0 as bit) as auswahl,
GBRechnungsdaten.ID,
GBRechnungsdaten.#Auftrag,
CAST(GBRechnungsdaten.Ansatznr as varchar) + '. ' + CONVERT(varchar, GBRechnungsdaten.geändert_am, 104) + ' ' + ISNULL(GBRechnungsdaten.Ansatzname, '') as Ansatzname,
GBRechnungsdaten.Konfig.value('(/AnsatzKonfigurationen/ÜbernahmegebührenAutomatik/text())[1]', 'nvarchar(50)') as ÜbernahmegebührenAutomatik
from GBRechnungsdaten
where [#Auftrag]={AuftragId}";

        public string TableSelect { get; }
    }
}

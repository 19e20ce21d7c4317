/*
 * Produces the SQL for the rows of one Auftragsliste in GBAuftragAuftragsliste. The list ID is
 * written into the statement text rather than bound, so Parameters is null. AuftragslisteId starts
 * at -1 and can be changed through the repository's SetIdToQuery.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragAuftragslisteQuery : ISelectQuery
    {
        public int AuftragslisteId { get; set; } = -1;
        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                var selectStatement = "SELECT * FROM GBAuftragAuftragsliste";

                var bedingungen = new ConditionBuilder(null);
                bedingungen.AddBedingung($"#Auftragsliste = {AuftragslisteId}");

                if (bedingungen.ToConditionWithAND().Length > 0)
                {
                    selectStatement += " WHERE " + bedingungen.ToConditionWithAND();
                }

                return selectStatement;
            }
        }
        public string TableSelect => null;
    }
}

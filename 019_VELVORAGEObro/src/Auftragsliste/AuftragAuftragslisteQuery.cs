/*
 * Builds the SELECT for the order-list links of one list. It is rebuilt on each read from
 * AuftragslisteId, and no bindings are passed.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;
using 		System.Data.Common;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragAuftragslisteQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                var query = "SELECT * FROM GBAuftragAuftragsliste";

                var statement = new ConditionBuilder();
                // The id is an int and goes straight into the SQL text, which is why Parameters
                // can stay null.
                statement.AddBedingung($"#Auftragsliste = {AuftragslisteId}");
                if (statement.ToConditionWithAND().Length > 0)
                {
                    query += " WHERE " + statement.ToConditionWithAND();
                }
                return query;
            }
        }

        public string TableSelect => null;

        /// <summary>
        /// The value stays -1 until set, so an early read filters on #Auftragsliste = -1.
        /// </summary>
        public int AuftragslisteId { get; set; } = -1;
    }
}

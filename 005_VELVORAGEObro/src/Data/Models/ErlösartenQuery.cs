/*
 * Builds the SQL that reads the gberlösart rows of one Kapitel. It left-joins gbkonto so that each
 * row carries the matched account ID as "#Konto", or NULL when no account matches. The Kapitel
 * value is inlined into the SQL text instead of passed as a parameter, which is why Parameters
 * returns null.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.Models
{
    class ErlösartenQuery : ISelectQuery
    {
        const string select = @"
SELECT gberlösart.ID,Kapitel,geoKonto,Buchungstyp,[Text],Farbe,gbkonto.ID as #Konto
FROM gberlösart
LEFT JOIN gbkonto ON gbkonto.id=gberlösart.#Konto
WHERE Kapitel='{0}'";

        public IEnumerable<object> Parameters
        {
            get { return null; }
        }

        public string Select { get; private set; }

        public string TableSelect
        {
            get
            {
                return @"
SELECT *
FROM gberlösart";
            }
        }

        public ErlösartenQuery(string kapitel)
        {
            // Single quotes are doubled before the value is inserted, so O'Neil becomes O''Neil
            // inside the literal. A null kapitel formats as empty, which gives Kapitel=''.
            Select = string.Format(select, kapitel?.Replace("'", "''"));
        }
    }
}

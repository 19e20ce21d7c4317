/*
 * Provides the storage-location list as a recursive common table expression over GBLagerort that
 * turns the location tree into path names, and hands the full select to the FilteredQueryBuilder
 * base. The three constants repeat one recursion: bare, wrapped as the CTE Lagerort, and that CTE
 * followed by a final select.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class LagerortFilteredQueryBuilder : FilteredQueryBuilder
    {
        /// <summary>
        /// Roots are rows without a parent; each step appends a child to an already built row, so
        /// root 'Halle' with child 'Regal' gives 'Halle/Regal'. Both parts cast to varchar(max)
        /// because SQL Server requires the anchor and the recursive part to have matching types.
        /// </summary>
        public const string WithSelectLagerorte = @"
select cast (gblagerort.ID as int) AS ID, CAST (gblagerort.Name as VARCHAR(max)) Name
from gblagerort
WHERE gblagerort.#Lagerort#übergeordnet IS NULL

UNION ALL

select cast(a.ID as int), cast(Lagerort.Name + '/' + a.Name as varchar(max)) as Name
FROM GBLagerort a
join Lagerort ON Lagerort.ID=a.#Lagerort#übergeordnet
";

        public const string WithLagerorte = @"
;with Lagerort(ID, Name) AS (
select cast (gblagerort.ID as int) AS ID, CAST (gblagerort.Name as VARCHAR(max)) Name
from gblagerort
WHERE gblagerort.#Lagerort#übergeordnet IS NULL

UNION ALL

select cast(a.ID as int), cast(Lagerort.Name + '/' + a.Name as varchar(max)) as Name
FROM GBLagerort a
join Lagerort ON Lagerort.ID=a.#Lagerort#übergeordnet
)";

        /// <summary>
        /// The leading semicolon ends any preceding statement, since WITH must start one; the extra
        /// row with NULL ID and '&lt;undefiniert&gt;' gives callers a choice for no location.
        /// </summary>
        public const string SelectLagerorte = @"
;with Lagerort(ID, Name) AS (
select cast (gblagerort.ID as int) AS ID, CAST (gblagerort.Name as VARCHAR(max)) Name
from gblagerort
WHERE gblagerort.#Lagerort#übergeordnet IS NULL

UNION ALL

select cast(a.ID as int), cast(Lagerort.Name + '/' + a.Name as varchar(max)) as Name
FROM GBLagerort a
join Lagerort ON Lagerort.ID=a.#Lagerort#übergeordnet
)
SELECT NULL ID,'<undefiniert>' Name
UNION ALL
SELECT ID, Name 
FROM Lagerort
";

        public LagerortFilteredQueryBuilder(ILoaderQuery query)
            : base(query)
        {

        }

        protected override string GetSelectCommandText()
        {
            return SelectLagerorte;
        }
    }
}

/*
 * Supplies recursive SQL that names each storage location by its full path. Top-level locations
 * keep their own name, and a child gets the parent path, a "/" and its own name; for example,
 * "Halle" and "Regal" give "Halle/Regal".
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class LagerortFilteredQueryBuilder: FilteredQueryBuilder
    {
        /// <summary>
        /// Holds only the body of the recursive query, for callers that write their own WITH
        /// header.
        /// </summary>
        public const string WithSelectLagerorte =
@"
select cast (gblagerort.ID as int) AS ID, CAST (gblagerort.Name as VARCHAR(max)) Name
from gblagerort
WHERE gblagerort.#Lagerort#übergeordnet IS NULL

UNION ALL

select cast(a.ID as int), cast(Lagerort.Name + '/' + a.Name as varchar(max)) as Name
FROM GBLagerort a
join Lagerort ON Lagerort.ID=a.#Lagerort#übergeordnet
";
        /// <summary>
        /// Holds only the WITH clause. The leading semicolon ends any preceding statement, which
        /// T-SQL requires before WITH.
        /// </summary>
        public const string WithLagerorte =
@"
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
        /// The complete select command, which lists a row with NULL ID named '&lt;undefiniert&gt;'
        /// ahead of all locations.
        /// </summary>
        public const string SelectLagerorte =
@"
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
        public LagerortFilteredQueryBuilder(ILoaderQuery query) : base(query)
        {
        }

        protected override string GetSelectCommandText() => SelectLagerorte;
    }
}

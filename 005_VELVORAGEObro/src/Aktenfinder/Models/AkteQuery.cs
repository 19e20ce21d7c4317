/*
 * Builds the SQL that lists orders together with their latest storage history entry and first
 * cadastral parcel. The storage-location condition inserts the WHERE clause, and the descending
 * order-ID sort is appended last. TableSelect reads the history table directly.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Aktenfinder.Conditions;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Aktenfinder.Models
{
    public class AkteQuery : ISelectQuery
    {
        private readonly LagerortCondition condition;
        /// <summary>
        /// This instance field initializer interpolates MaxAuftragsCount when each AkteQuery is
        /// constructed. A change to the static therefore affects only queries built afterwards. The
        /// first join keeps only the newest history row per order (highest ID), and only when its
        /// location equals the order's current one or both are null. The second join keeps each
        /// order's lowest-ID parcel row.
        /// </summary>
        private readonly string coreSelect = $@"
select TOP {MaxAuftragsCount}
	lh1.ID
	, GBAuftrag.#Lagerort
	, GBAuftrag.ID as #Auftrag
	, #Projekt
	, #Auftragsart
	, Objekt
	, Lage
	, lh1.Datum
	, lh1.Bemerkung
	, gemarkungen.#Gemarkung
	, gemarkungen.Flur
	, gemarkungen.Flurstück
								
from GBAuftrag
left join 
(
	SELECT *
	FROM (
		select ROW_NUMBER() over(PArtition by #Auftrag order by ID desc) Nr, * 
		from GBLagerortHistorie
	) temp_lh
	where Nr = 1
) lh1 on lh1.#Auftrag=GBAuftrag.ID and ((GBAuftrag.#Lagerort is null AND lh1.#Lagerort is null) 
		OR (GBAuftrag.#Lagerort IS NOT NULL AND lh1.#Lagerort=GBAuftrag.#Lagerort))
left outer join 
(
	select #Auftrag, #Gemarkung, Flur, Flurstück 
	from (
		select ROW_NUMBER() over(PArtition by #Auftrag order by ID) Nr, #Auftrag, #Gemarkung, Flur, Flurstück 
		from GBAuftragGemarkung WITH (NOLOCK)
	) a
	where a.Nr =1
) gemarkungen on gemarkungen.#Auftrag = GBAuftrag.ID
";
        private const string order = " order by GBAuftrag.ID desc";
        /// <summary>
        /// Caps the number of returned rows through TOP.
        /// </summary>
        public static int MaxAuftragsCount = 100000;

        public AkteQuery(LagerortCondition condition)
        {
            this.condition = condition;
        }

        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// The ORDER BY is appended after AddWhereTo, because it has to follow any WHERE clause the
        /// condition inserts.
        /// </summary>
        public string Select => condition.AddWhereTo(coreSelect) + order;

        public string TableSelect
        {
            get
            {
                return $@"
select ID,
			#Lagerort,
			Datum,
			Bemerkung 
from GBLagerortHistorie";
            }
        }
    }
}

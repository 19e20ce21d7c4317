/*
 * Builds the SQL that lists Vorgänge whose Vorgangsart has VorOrtTermin = 1. Each row carries a
 * computed Status, its first Gemarkung and the Auftrag's on-site Mitarbeiter. The query is limited
 * by company and by the Vorgangsart counted as Ladung, both read each time Select is built. An
 * optional date range is passed as positional "?" parameters. GetParameters and GetDatumFilter use
 * the same conditions, so the number and order of values always match the placeholders.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.VorOrtTermin.DAL
{
    public class GrenztermineQuery : ISelectQuery
    {
		/// <summary>
		/// Read each time Select is built, so a changed company selection takes effect on the next
		/// load.
		/// </summary>
		private readonly IFirmaSelection firma;
		/// <summary>
		/// A negative result means the Ladungen count is not limited to one Vorgangsart.
		/// </summary>
		private readonly Func<int> getVorgangsartLadungId;

		public GrenztermineQuery(IFirmaSelection firma, Func<int> getVorgangsartLadungId)
		{
            this.firma = firma;
            this.getVorgangsartLadungId = getVorgangsartLadungId;
        }

        public IEnumerable<object> Parameters
		{
			get
			{
				return GetParameters();
			}
		}

        public bool DatumFilterAktiv { get; set; }

        /// <summary>
        /// A Vorgang with this id is listed even when it already has an Ende. Null becomes -1 in
        /// the SQL.
        /// </summary>
        public int? VorgangsId { get; set; }

		public DateTime? Von { get; set; }

		public DateTime? Bis { get; set; }

        /// <summary>
        /// Von is added before Bis, in the same order GetDatumFilter writes their placeholders.
        /// Neither is added when DatumFilterAktiv is false, matching the empty filter in that case.
        /// </summary>
        private IEnumerable<object> GetParameters()
		{
			var parameters = new List<object>();
            
			if (DatumFilterAktiv && Von != null)
			{
				parameters.Add(Von.Value);
			}

			if (DatumFilterAktiv && Bis != null)
			{
				parameters.Add(Bis.Value);
			}
            
			return parameters;
		}

		public string Select
        {
            get
            {
                var firmaId = firma.FirmaId;
                var vorgangsartId = getVorgangsartLadungId();
                string sqlVorgang = vorgangsartId >= 0
                    ? $" where #Vorgangsart={vorgangsartId} "
                    : string.Empty;

                // A null or negative FirmaId adds no company condition.
                string sqlFirma = firma.FirmaId != null && firma.FirmaId >= 0 ? " and #firma=" + firma.FirmaId : string.Empty;
                string datumFilter = GetDatumFilter();
                return
$@"
select
	v.ID,
	case
		when ende is not null then 4
		when datediff(day,v.Datum,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) > 0 and n.Anzahl is not null and ende is null then 3
		when datediff(day,v.Datum,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) = 0 and ladungsvorgänge.AnzahlLadungen is not null and ende is null then 2
		when datediff(day,v.Datum,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) < 0 and ladungsvorgänge.AnzahlLadungen is not null and ende is null then 1
		when ladungsvorgänge.AnzahlLadungen is null then 0
		else null
	end Status,
	v.#Vorgangsart,
	v.Datum,
	v.Frist,
	v.Ende,
	v.#Auftrag,
	coalesce(beauftragtesFlstck.#Gemarkung,g.#Gemarkung) #Gemarkung,
	Bemerkung as Ort,
	a.#Mitarbeiter#VorOrtTermin,
	v.#Benutzer#Bearbeiter
from GBVorgang v WITH (NOLOCK)
join GBVorgangsart va WITH (NOLOCK) on v.#Vorgangsart = va.ID
join GBAuftrag a WITH (NOLOCK) on v.#Auftrag=a.ID
left join (
	select
		#Vorgang#Übergeordnet,
		count(ID) Anzahl
	from GBVorgang  WITH (NOLOCK)
	group by #Vorgang#Übergeordnet
) n on n.#Vorgang#Übergeordnet=v.ID
left join (
	select
		#Vorgang#Übergeordnet,
		count(ID) AnzahlLadungen
	from GBVorgang  WITH (NOLOCK) {sqlVorgang}
	group by #Vorgang#Übergeordnet
) ladungsvorgänge on ladungsvorgänge.#Vorgang#Übergeordnet=v.ID

left join(
	select #Auftrag,#Gemarkung,
		ROW_NUMBER() OVER (PARTITION BY #Auftrag ORDER BY ID) AS rownr 
	from GBAuftragGemarkung  WITH (NOLOCK)
	where #flurstücksinfo=3 
) beauftragtesFlstck on beauftragtesFlstck.#Auftrag=a.ID AND beauftragtesFlstck.rownr=1

left join (
	select
		#Auftrag,
		#Gemarkung,
		ROW_NUMBER() OVER (PARTITION BY #Auftrag ORDER BY ID) AS rownr 
	from GBAuftragGemarkung  WITH (NOLOCK)
) g on g.#Auftrag=a.ID AND g.rownr=1
where v.Datum IS NOT NULL AND (
v.Ende IS NULL OR v.ID={VorgangsId ?? -1} {datumFilter})
and va.VorOrtTermin = 1 
{sqlFirma}
";
            }
        }

        /// <summary>
        /// Example: with only Von set the result is " OR (v.Datum &gt;= ?)". With both set it is "
        /// OR (v.Datum &gt;= ? AND v.Datum &lt;= ?)". It is empty when the filter is off or neither
        /// bound is set. The leading OR widens the "Ende IS NULL" condition, so ended rows in the
        /// range are listed too.
        /// </summary>
        private string GetDatumFilter()
        {
            string datumFilter = string.Empty;

            if (!DatumFilterAktiv)
            {
                return datumFilter;
            }
			
			if (Von != null)
			{
				datumFilter +="v.Datum >= ?";
			}

			if (Von != null)
			{
				if (Bis != null)
				{
					datumFilter +=" AND ";
				}
			}

			if (Bis != null)
			{
				datumFilter +="v.Datum <= ?";
			}

			if (string.IsNullOrEmpty(datumFilter))
			{
				return datumFilter;
			}
			return " OR (" + datumFilter + ")";
		}

		public string TableSelect
        {
            get
            {
                return "select ID, Datum, Frist, Ende, #Vorgangsart, #Auftrag, Bemerkung as Ort, #Benutzer#Bearbeiter from GBVorgang";
            }
        }
    }
}

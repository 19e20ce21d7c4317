/*
 * Builds the SQL for the booking rows of one incoming invoice. Each row is left-joined with its
 * Nebenkosten record, whose columns are renamed to the names the position class reads. The Id
 * comes from the IIdSupporting given to the constructor, so the positions follow that object's Id,
 * and setting Id here does nothing.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Domain;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
	public class EingangsrechnungsPositionsQuery : ISelectQuery, IIdSupporting
	{
		private readonly IIdSupporting idSupport;

		public object Id { get => idSupport.Id; set { } }

		public IEnumerable<object> Parameters => null;

		public string Select
		{
			get
			{
				// A null Id becomes -1.
				string id = Id?.ToString() ?? "-1";
				return
@"
SELECT GBBuchung.*, 
	GBNebenkosten.ID as GBNebenkostenID, GBNebenkosten.#Auftrag, GBNebenkosten.#Nebenkostenart, 
	GBNebenkosten.#Abrechnungsart ,
	GBNebenkosten.Betrag AS NebenkostenBetrag, cast(0 as money) Ust,
	GBNebenkosten.Text AS NebenkostenText,
	Cast(NULL as bit) Unverändert
FROM GBBuchung
left join GBNebenkosten ON GBNebenkosten.ID = GBBuchung.#Nebenkosten
WHERE #Eingangsrechnung = " +id;
			}
		}

		public string TableSelect => "SELECT * FROM GBBuchung";

		public EingangsrechnungsPositionsQuery(IIdSupporting idSupport)
		{
			this.idSupport = idSupport;
		}

	}
}

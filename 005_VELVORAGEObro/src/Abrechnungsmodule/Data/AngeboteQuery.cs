/*
 * Supplies the SQL select for all offers of one order, highest ID first. The order ID is written
 * into the SQL text as a number, so Parameters and TableSelect stay null.
 */
using System.Collections.Generic;
using System.Linq;

using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	public class AngeboteQuery : ISelectQuery
	{

    public int AuftragId { get; set; }

    public AngeboteQuery(int auftragId)
		{
      AuftragId = auftragId;
		}

    public IEnumerable<object> Parameters => null;

    public string Select => $@"
	select GBAngebot.ID
				, GBAngebot.#Vorgang
				, GBAngebot.#Auftrag
				, GBAngebot.Nummer
				, GBAngebot.#Rechnungsdaten
			from GBAngebot
			where GBAngebot.#Auftrag = {AuftragId}
			order by ID desc
";

		public string TableSelect => null;
	}
}

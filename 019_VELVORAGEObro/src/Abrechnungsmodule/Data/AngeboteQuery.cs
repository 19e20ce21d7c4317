/*
 * Supplies a select over the offers of one order, newest ID first, with AuftragId written straight
 * into the SQL text; Parameters and TableSelect return null.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	public class AngeboteQuery : ISelectQuery
	{
		public int AuftragId { get; set; }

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

		public AngeboteQuery(int auftragId)
		{
			AuftragId = auftragId;
		}

		public string TableSelect => null;
	}
}

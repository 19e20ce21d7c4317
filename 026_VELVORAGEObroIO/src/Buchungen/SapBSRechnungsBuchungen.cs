/*
 * Passes GetSelect, GetWhere and Process through to the wrapped booking source. Only
 * SetBuchungenGebucht is replaced, so the buchen flag is cleared just for orders in the group
 * chosen by isCo.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Buchungen;


namespace VELVORA.GEObüro.IO.Buchungen
{
	public class SapBSRechnungsBuchungen : IRechnungsBuchungen
	{
		private readonly IDbConnector connector;
		private readonly bool isCo;
		private readonly IRechnungsBuchungen rechnungsBuchungen;

		public string GetSelect()
		{
			return rechnungsBuchungen.GetSelect();
		}

		public string GetWhere()
		{
			return rechnungsBuchungen.GetWhere();
		}

		public void Process(IExportWriter writer)
		{
			rechnungsBuchungen.Process(writer);
		}

		public void SetBuchungenGebucht()
		{
			var update = @"
update GBBuchung set buchen=0 
from GBBuchung 
join GBRechnung on #Rechnung=GBRechnung.ID 
join GBAuftrag on #Auftrag=GBAuftrag.ID 
join GBAuftragsart on #Auftragsart=GBAuftragsart.ID
inner join GBAuftragUserdaten on GBAuftragUserdaten._#Auftrag = GBAuftrag.ID";
			// When isCo is set, orders whose Extern flag is 0 or missing are cleared; otherwise
			// only orders with Extern = 1 are cleared. The inner join leaves orders without a
			// GBAuftragUserdaten row untouched.
			var extraFilter = isCo
				? " AND ISNULL(GBAuftragUserdaten.Extern, 0) = 0"
				: " AND ISNULL(GBAuftragUserdaten.Extern, 0) = 1";
			// The wrapped filter is appended right after the joins, so it must begin with "where";
			// the extra condition is then ANDed onto it.
			update = string.Join(string.Empty, update, GetWhere(), extraFilter);
			connector.ExecuteNonQuery(update);
		}


		public SapBSRechnungsBuchungen(IRechnungsBuchungen rechnungsBuchungen, IDbConnector connector, bool isCo)
		{
			this.connector = connector;
			this.isCo = isCo;
			this.rechnungsBuchungen = rechnungsBuchungen;
		}
	}
}

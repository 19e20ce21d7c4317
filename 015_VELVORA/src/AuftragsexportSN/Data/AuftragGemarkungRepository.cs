/*
 * Loads the order's parcel rows through AuftragGemarkungQuery without reading the schema, then
 * clears ReadOnly on the first column (the constant auswahl flag) so it can be ticked.
 */
using VELVORA.AuftragsexportSN.Model;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using IAuftragGemarkung = VELVORA.AuftragsexportSN.Contracts.IAuftragGemarkung;

namespace VELVORA.AuftragsexportSN.Data
{
	public class AuftragGemarkungRepository : DataRowItemRepository<AuftragGemarkung, IAuftragGemarkung>
	{
		public AuftragGemarkungRepository(IDbConnector connector, AuftragGemarkungQuery query) : base(connector, query)
		{
			LoadWithSchema = false;
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
			DataTable.Columns[0].ReadOnly = false;
		}
	}
}

/*
 * Loads AuftragGemarkung rows through the base repository with LoadWithSchema switched off, then
 * makes the first column writable.
 */
using System.Data;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model;
using VELVORA.AuftragsexportSNExport.DAL.Models;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
	public class AuftragGemarkungRepository : DataRowItemRepository<AuftragGemarkung, IAuftragGemarkung>
	{
		public AuftragGemarkungRepository(IDbConnector connector, AuftragGemarkungQuery query)
			: base(connector, query)
		{
			LoadWithSchema = false;
		}


		protected override void OnLoaded()
		{
			base.OnLoaded();
			// Clears the read-only flag on the first column after the base load.
			DataTable.Columns[0].ReadOnly = false;
		}
	}
}

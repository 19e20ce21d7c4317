/*
 * Loads AuftragAdresseInfo rows through the base repository and makes the first column writable
 * once loading finishes.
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
	public class AuftragAdresseInfoRepository : DataRowItemRepository<AuftragAdresseInfo, IAuftragAdresseInfo>
	{
		public AuftragAdresseInfoRepository(IDbConnector connector, AuftragAdresseInfoQuery query)
			: base(connector, query)
		{
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
			// Lets values in the first column be written after the base load.
			DataTable.Columns[0].ReadOnly = false;
		}
	}
}

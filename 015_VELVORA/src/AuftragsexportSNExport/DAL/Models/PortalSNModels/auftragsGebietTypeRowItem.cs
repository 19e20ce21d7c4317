/*
 * Reads the wkt text from the data-row column named by a Parameter setting, which is looked up on
 * every access.
 */
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Models.PortalSNModels
{
	public class auftragsGebietTypeRowItem : DataRowItem
	{
		private readonly Parameter parameter;

		public auftragsGebietTypeRowItem(DataRow row, Parameter parameter) : base(row)
		{
			this.parameter = parameter;
		}

		public string wkt
		{
			get
			{
				// A blank setting means no column is configured, so null is returned without
				// touching the row.
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt))
				{
					return null;
				}

				return GetValue<string>(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt);
			}
		}
	}
}

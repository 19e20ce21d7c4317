/*
 * Reads the wkt value of the auftragsGebiet data from the column the parameter names, and returns
 * null without touching the row when that name is blank.
 */
using System.Data;
using VELVORA.AuftragsexportSN;
using VELVORA.Core.Data;
using VELVORA.PortalSnExport.Model.PortalSn;

namespace PortalSNExport.Model.PortalSn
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
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt))
				{
					return null;
				}

				return GetValue<string>(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, (DataRow)null, "wkt");
			}
		}
	}
}

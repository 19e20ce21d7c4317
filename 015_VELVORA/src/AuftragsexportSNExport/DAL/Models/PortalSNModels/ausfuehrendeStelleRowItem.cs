/*
 * Wraps a data row together with the given Parameter, adding no properties of its own to
 * DataRowItem.
 */
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Models.PortalSNModels
{
	public class ausfuehrendeStelleRowItem : DataRowItem
	{
		private readonly Parameter parameter;

		public ausfuehrendeStelleRowItem(DataRow row, Parameter parameter) : base(row)
		{
			this.parameter = parameter;
		}
	}
}

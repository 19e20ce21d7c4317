/*
 * Wraps a data row through its base class and keeps the given parameter in a field, adding no
 * properties.
 */
using System.Data;
using VELVORA.AuftragsexportSN;
using VELVORA.Core.Data;

namespace PortalSNExport.Model.PortalSn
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

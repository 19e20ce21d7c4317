/*
 * Supplies a two-column table of VAT rates for a lookup. On reload it clears the table and adds
 * one row per distinct rate among zero and four configured rates, with the name showing the rate
 * to two decimals followed by a percent sign. DataSource returns the same table instance each
 * time.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Editors
{
	public class UmsatzsteuerModel : LoaderModel
	{
	    private DataTable table = new DataTable();

	    public UmsatzsteuerModel()
	    {
	        table.Columns.Add("ID", typeof(float));
	        table.Columns.Add("Name", typeof(string));
	    }

	    public object DataSource
	    {
	        get { return table; }
	    }

	    protected override void ReloadData()
	    {
	        table.Clear();

	        // Distinct drops repeated rates, so if the current and old rates are both 19, only one
	        // 19 row is added.
	        new List<float> { 0, GEObüroMain.GBEinstellungen.Umsatzsteuer, GEObüroMain.GBEinstellungen.UmsatzsteuerAlt,
                GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigt, GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigtAlt}
	        .Distinct()
	        .Select(ust =>
	        {
	            var row = table.NewRow();

	            row["ID"] = ust;
	            // Formatting follows the current culture, so 7 becomes "7.00 %" or "7,00 %".
	            row["Name"] = string.Format("{0:0.00} %", ust);
	            return row;
	        })
	        .ToList()
	        .ForEach(row => table.Rows.Add(row));
	    }
	}
}

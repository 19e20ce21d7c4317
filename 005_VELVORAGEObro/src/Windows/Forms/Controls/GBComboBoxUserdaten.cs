/*
 * Lists the distinct non-empty values of one column of table GB<typ>. The constructor sets the
 * query parts and a GotFocus handler. On first focus, LoadData removes that handler and loads the
 * rows, switching sqlActive on for that call only.
 */
using System.Data.OleDb;
using System.Windows.Forms;

using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls;
public class GBComboBoxUserdaten : GBComboBox
{
	public GBComboBoxUserdaten(string column, string typ)
	{
		if(DesignMode)
			return;

		from = "(select distinct [" + column + "] as name from GB" + typ + ") a";
		comboItemClass = typeof(UserdatenItem);
		autocompleteEnabled = false;
		autoHScroll = true;
		what = "*";
		where = "Name is not null and Name <> ''";
		_order = "Name";
		COUNT = int.MaxValue;

		if(!DesignMode)
		{
			AutoCompleteSource = AutoCompleteSource.ListItems;
			AutoCompleteMode = AutoCompleteMode.Append;
		}

		sqlActive = false;
		InvalidateData();
	}
	private void InvalidateData()
	{
		// Removing first ensures the handler is attached at most once.
		GotFocus -= new System.EventHandler(LoadData);
		GotFocus += new System.EventHandler(LoadData);
	}
	private void LoadData(object sender, System.EventArgs e)
	{
		GotFocus -= new System.EventHandler(LoadData);
		sqlActive = true;
		GetNextItems();
		sqlActive = false;
	}

	protected override void OnDropDown(System.EventArgs e)
	{
		search = string.Empty;
		base.OnDropDown(e);
	}

	protected override void OnSelectedIndexChanged(System.EventArgs e)
	{
		base.OnSelectedIndexChanged(e);
		// TextChanged is raised after each selection change, so text listeners also see picks from
		// the list.
		this.OnTextChanged(e);
	}

	public class UserdatenItem : GEObüroComboBox.SQLComboItem
	{
		public UserdatenItem(OleDbDataReader dr)
			: base("", 0)
		{
			// The column value serves as both text and value; a DBNull row keeps "" and 0.
			if(!dr.IsDBNull(0))
			{
				name = dr[0].ToString();
				wert = name;
			}
		}
	}
}

/*
 * CheckedListBox that loads its items from a database table chosen by the Typ property and reports
 * the checked rows as ID values. Setting Typ clears the binding, then fills a DataTable from "GB"
 * plus the name and binds Name for display and ID as value. SelectedIDS maps list positions to
 * DataTable row positions in both directions, so it relies on the bound table's row order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Controls;

public class TypCheckedListBox : CheckedListBox
{
    private string _typ;

    [DefaultValue(null)]
    public string Typ
    {
        get => _typ;
        set
        {
            _typ = value;
            // Without a connection the name is stored, but the current DataSource is kept as it
            // is.
            if (DataBase.Connection == null)
            {
                return;
            }
            DataSource = null;
            // The name is joined into the SQL text, so only letters, digits and underscores are
            // accepted. A null, empty or rejected name leaves the list unbound.
            if (_typ == null || _typ == "" || !Regex.IsMatch(_typ, "^[A-Za-z0-9_]+$"))
            {
                return;
            }

            var dataTable = new DataTable();
            using (var adapter = DataBase.CreateDataAdapter("SELECT ID,Name FROM GB" + _typ))
            {
                adapter.Fill(dataTable);
            }

            DataSource       = dataTable;
            DisplayMember    = "Name";
            ValueMember      = "ID";
        }
    }

    [DefaultValue(null)]
    public int[] SelectedIDS
    {
        get
        {
            if (DataSource == null)
            {
                return null;
            }

            var dataTable  = (DataTable)DataSource;
            var returnvals = new int[CheckedIndices.Count];
            var i          = 0;
            foreach (int element in CheckedIndices)
            {
                returnvals[i] = (int)dataTable.Rows[element]["ID"];
                i++;
            }

            return returnvals;
        }
        set
        {
            if (DataSource == null)
            {
                return;
            }

            var dataTable  = (DataTable)DataSource;
            var valuesList = new ArrayList(value);
            var i          = 0;
            foreach (DataRow row in dataTable.Rows)
            {
                // ArrayList.Contains compares with Equals on boxed values, so a row matches only
                // when its ID column holds Int32 values equal to an entry of the array.
                var found = valuesList.Contains(row["ID"]);
                SetItemChecked(i, found);
                i++;
            }
        }
    }

    public TypCheckedListBox()
    {
        CheckOnClick = true;
    }
}

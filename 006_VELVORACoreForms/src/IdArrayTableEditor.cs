/*
 * Edits an int array of row IDs through a checkbox dialog. EditValue loads a table through the
 * given query and, once loading finishes, marks the rows whose ID is in the current value. It then
 * shows the dialog and, on OK, returns the IDs of the checked rows; on cancel the original value
 * comes back unchanged.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;

namespace VELVORA.Core.Forms
{
    public class IdArrayTableEditor : FontEditor
    {
        readonly IDbConnector connector;
        ILoaderQuery query;
        readonly string title;

        /// <summary>
        /// The default query reads the ID key and Name from the table plus a Checked column that
        /// the SQL cast fixes to false.
        /// </summary>
        public IdArrayTableEditor(IDbConnector connector, string tableName, string title)
            : this(connector, new DefaultLoaderQuery(tableName, "ID", new OrderedDictionary<string, string> { { "Name", null }, { "[Checked]", "CAST(0 as bit)" } }, null), title)
        { }

        public IdArrayTableEditor(IDbConnector connector, ILoaderQuery query, string title)
        {
            this.title = title;
            this.connector = connector;
            this.query = query;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var model = new DataTableModel(connector, new FilteredQueryBuilder(query));
            var loader = new DataTableLoader(model);
            // The marking runs in the Loaded handler, so it applies to the data actually loaded. A
            // Checked column from the query may be read-only and is unlocked; otherwise one is
            // added.
            loader.Model.Loaded += (_, __) =>
            {
                if (loader.Table.Columns.Contains("Checked"))
                {
                    loader.Table.Columns["Checked"].ReadOnly = false;
                }
                else
                {
                    loader.Table.Columns.Add("Checked", typeof(bool));
                }

                foreach (DataRow row in loader.Table.Rows)
                {
                    row["Checked"] = false;
                }

                if (value is int[] ids)
                {
                    DataTable table = loader.Table;
                    foreach (int id in ids)
                    {
                        DataRow[] rows = table.Select("ID=" + id);
                        if (rows != null && rows.Length > 0)
                        {
                            rows[0]["Checked"] = true;
                        }
                    }
                }
            };
            using (TableCheckIdForm dialog = new TableCheckIdForm(new TableCheckIdController(loader)))
            {
                dialog.Text = title;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Example: with rows whose IDs are 3, 5 and 7 and a value of {3, 7}, if the
                    // user also checks 5 and presses OK, the result holds 3, 5 and 7.
                    DataRow[] rows = loader.Table.Select("CHECKED=true");
                    var ids = new List<int>();
                    foreach (DataRow row in rows)
                    {
                        ids.Add((int)row["ID"]);
                    }
                    return ids.ToArray();
                }
            }

            return value;
        }
    }
}

/*
 * Fills the find box of a search lookup from the focused row of another grid when the lookup opens
 * with no value. GetFindText reads that row as a DataRowView and joins the values of the selected
 * columns. ColumnNames and ColumnNamesExceptions, which callers fill, decide which columns are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Initializer
{
    public class RepositoryItemSearchLookUpEditFindTextInitializer
    {
        private GridControl gridControl;

        public List<string> ColumnNames { get { return columnNames; } }
        public List<string> ColumnNamesExceptions { get { return columnNamesExceptions; } }

        readonly List<string> columnNames = new List<string>();
        List<string> columnNamesExceptions = new List<string>();

        public RepositoryItemSearchLookUpEditFindTextInitializer(RepositoryItemSearchLookUpEdit edit,GridControl gridControl)
        {
            this.gridControl = gridControl;

            edit.Popup += (object sender, EventArgs e) =>
            {
                var sle = (SearchLookUpEdit)sender;

                if (sle.EditValue is DBNull || sle.EditValue == null)
                {
                    GetFindEdit(sle).Text = GetFindText();
                }
            };
        }

        /// <summary>
        /// Finds the find text box inside the popup form. The popup must be a
        /// PopupSearchLookUpEditForm that contains a SearchEditLookUpPopup.
        /// </summary>
        TextEdit GetFindEdit(SearchLookUpEdit searchLookUp)            
        {
            return ((DevExpress.XtraEditors.Popup.PopupSearchLookUpEditForm)searchLookUp.PopupWindow).Controls.OfType<SearchEditLookUpPopup>().FirstOrDefault().FindTextBox;
        }

        /// <summary>
        /// Columns whose name starts with '#' or ends with 'ID' are skipped, and so are empty
        /// values. A column is used if ColumnNames lists it, or if ColumnNamesExceptions is not
        /// empty and does not list it; when both lists are empty the text is empty. Values are
        /// joined by spaces and every space becomes ' +', so the values 'abc' and 'def' give 'abc
        /// +def'.
        /// </summary>
        string GetFindText()
        {
            var view = (GridView)gridControl.FocusedView;
            var row = view.GetRow(view.FocusedRowHandle);
            DataRow record = ((DataRowView)row).Row;

            var result = new StringBuilder();

            foreach (DataColumn col in record.Table.Columns)
            {
                if (!col.ColumnName.StartsWith("#") && !col.ColumnName.EndsWith("ID") && record[col].ToString() != "")
                {
                    if ((ColumnNamesExceptions.Contains(col.ColumnName) == false && ColumnNamesExceptions.Count != 0) || (ColumnNames.Contains(col.ColumnName) == true))
                    {
                        result.Append(record[col]);
                        result.Append(" ");
                    }
                }
            }

            return result.ToString().Trim().Replace(" ", " +");
        }
    }
}

/*
 * Presents a DevExpress GridView through the ISelectableRows contract by passing selection queries
 * and commands to the view. Selected rows come back as data objects rather than as row handles.
 * MultiSelect is only stored here and is not applied to the view.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Data;
using System.Collections;

namespace VELVORA.Core.Forms
{
    public class GridViewSelectableRows : ISelectableRows
    {
        private readonly GridView gridView;

        public GridViewSelectableRows(GridView gridView) {
            this.gridView = gridView;
        }

        public bool MultiSelect { get; set; }

        public object[] SelectedRows => GetSelectedRows();

        public bool ExistSelectedRows()
        {
            return gridView.SelectedRowsCount > 0;
        }

        public object GetFocusedRow()
        {
            return gridView.FocusedRowObject;
        }

        public object[] GetSelectedRows()
        {
            // The view returns row handles. GetRow maps each handle to its bound data object, and
            // the handles' order is kept in the result.
            var selectedRows = gridView.GetSelectedRows();
            var rows = new ArrayList();
            foreach (var selectedRow in selectedRows)
            {
                var row = gridView.GetRow(selectedRow);
                rows.Add(row);
            }
            return rows.ToArray();
        }

        public void ResetSelection_()
        {
            gridView.ClearSelection();
        }

        public void SelectAll()
        {
            gridView.SelectAll();
        }
    }
}

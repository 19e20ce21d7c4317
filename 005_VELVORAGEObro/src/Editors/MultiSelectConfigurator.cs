/*
 * Makes a popup-container editor hold an int[] of row IDs, where the popup's first control is a
 * GridControl bound to a DataView with ID and Name columns, as built by MultiSelectEdit and
 * MultiSelectLoader. Configure attaches three handlers. Popup marks the grid rows whose ID is in
 * the current value. QueryResultValue turns the grid's selected rows back into an int[].
 * CustomDisplayText shows the matching names. All three find the grid again through the popup
 * control, so they share no state with this object.
 */
using DevExpress.XtraGrid;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.GEObüro.Editors
{
    public class MultiSelectConfigurator : IRepositoryItemConfigurator
    {
        #region IRepositoryItemConfigurator Members

        public IColumnCaption ColumnCaption { get; set; }

        public System.Collections.Generic.List<string> HiddenFields
        {
            get;
        }

        public bool IdVisible
        {
            get;
            set;
        }

        public IFindFilter FindFilter
        {
            get;
            set;
        }

        /// <summary>
        /// The cast throws for any other repository item type, and each call adds another set of
        /// handlers.
        /// </summary>
        public void Configure(DevExpress.XtraEditors.Repository.RepositoryItem repositoryItem)
        {
            var ri = (DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit)repositoryItem;
            ri.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(ri_QueryResultValue);
            ri.Popup += new EventHandler(ri_Popup);
            ri.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(Ri_CustomDisplayText);
        }

        /// <summary>
        /// The sender may be the repository item or a live editor; both paths reach the same grid
        /// and DataView.
        /// </summary>
        private void Ri_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if(e.Value is int[] selection)
            {
                DataView dataView;
                if(sender is RepositoryItemPopupContainerEdit ri)
                {
                    dataView = GetDataView( ri);
                }
                else
                {
                    PopupContainerEdit pce = (PopupContainerEdit)sender;
                    dataView = GetDataView(pce);
                }

                List<string> names = new List<string>();
                foreach (int val in selection)
                {
                    // Looks up each ID with a DataTable filter expression; IDs with no row are
                    // skipped silently.
                    DataRow? dataRow=dataView.Table.Select($"ID={val}")?.FirstOrDefault();
                    if (dataRow != null)
                    {
                        names.Add(dataRow["Name"].ToString());
                    }
                }
                // Names follow the order of the int[]; for example, {7, 3} with rows 3 "A" and 7
                // "B" shows "B A".
                e.DisplayText = string.Join(" ", names);
            }
        }

        private DataView GetDataView(DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit edit)
        {
            return (DataView)GetGridControl(edit).DataSource;
        }

        private DataView GetDataView(PopupContainerEdit edit)
        {
            return (DataView)GetGridControl(edit).DataSource;
        }

        /// <summary>
        /// Depends on the grid being the first child of the popup control.
        /// </summary>
        private DevExpress.XtraGrid.GridControl? GetGridControl(RepositoryItemPopupContainerEdit edit)
        {
            return (DevExpress.XtraGrid.GridControl)edit.PopupControl.Controls[0];
        }

        private DevExpress.XtraGrid.GridControl? GetGridControl(PopupContainerEdit edit)
        {
            return (DevExpress.XtraGrid.GridControl)edit.Properties.PopupControl.Controls[0];
        }

        /// <summary>
        /// Runs each time the popup opens, so the check marks always mirror the edit's current
        /// value.
        /// </summary>
        void ri_Popup(object sender, EventArgs e)
        {
            PopupContainerEdit edit = sender as PopupContainerEdit;
            UpdateSelection(edit);
        }


        GridView GetGridView(PopupContainerEdit edit)
        {
            return (GridView)GetGridControl(edit).MainView;
        }

        /// <summary>
        /// Replaces the result with the ID column of every selected row in the order the view
        /// reports them; with no selection the result is an empty array, not null.
        /// </summary>
        void ri_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            PopupContainerEdit edit = (PopupContainerEdit)sender;
            var view = GetGridView(edit);
            int[] rows = view.GetSelectedRows();
            var selection = new List<int>();

            foreach (int row in rows)
            {
                DataRowView dataRow = (DataRowView)view.GetRow(row);
                selection.Add((int)dataRow["ID"]);
            }
            e.Value = selection.ToArray();
        }


        /// <summary>
        /// If EditValue is null or not an int[], the grid keeps whatever selection it had before.
        /// </summary>
        void UpdateSelection(PopupContainerEdit edit)
        {
            if (edit != null && edit.EditValue != null && edit.EditValue is int[])
            {
                var view = GetGridView(edit);
                var dataView = GetDataView(edit);
                var dataTable = dataView.Table;
                // Batching the clear and re-select between Begin/EndSelection keeps the view from
                // reacting to each single change.
                view.BeginSelection();
                view.ClearSelection();
                var selection = GetSelection((int[])edit.EditValue,view, dataTable);
                foreach (int row in selection)
                    view.SelectRow(row);
                view.EndSelection();
            }
        }

        /// <summary>
        /// Relies on a row's position in the DataTable matching its index in the grid's data
        /// source, which holds for the unsorted, unfiltered DataView that MultiSelectLoader
        /// creates; GetRowHandle then maps that index to the view's row handle.
        /// </summary>
        private List<int> GetSelection(int[] values, GridView view, DataTable dataTable)
        {
            var list = new List<int>();
            int rowId = 0;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var id = (int)dataRow["ID"];
                if (values.Contains(id))
                {
                    list.Add(view.GetRowHandle(rowId));
                }

                rowId++;
            }

            return list;
        }

        public void SetAppearanceByValue(DevExpress.XtraEditors.Repository.RepositoryItem item,
            AppearanceObject appearance, object value)
        {
        }

        public void ConfigureFilter()
        {
        }

        public void ConfigureForEditorWrapperControl()
        {
        }

        #endregion
    }
}

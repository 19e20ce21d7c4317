/*
 * Links a GridView's columns to order master data through AuftragDataAdapter. Columns are matched
 * by field name against a fixed map. Editors of matched columns get a context menu to load or save
 * the value, new rows load their values from the adapter, and a new row left unchanged from its
 * defaults is deleted after update. The adapter receives this provider as an argument, and
 * GetValueFromControl and SetValueToControl act on the column and row handle stored in fields just
 * before each adapter call. Values written through SetValueToControl are recorded as defaults, so
 * a new row holding only loaded values counts as unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using f = System.Windows.Forms;
using static VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GridViewAuftragDataProvider : Component, IAuftragDataProvider
    {
        /// <summary>
        /// Five field names map onto three adapter fields. Baukosten shares Gebäudewert, and
        /// Bodenrichtwert shares Bodenwert.
        /// </summary>
        private Dictionary<string, AuftragDataAdapter.ValidFields> fieldNameColumnNameMapper = new Dictionary<string, AuftragDataAdapter.ValidFields>();
        /// <summary>
        /// Target of the next value read or write, set by the click handlers and by view_InitNewRow
        /// before calling the adapter.
        /// </summary>
        private GridColumn column;
        private int rowHandle;
        private GridView view;
        /// <summary>
        /// Field name to last value written by SetValueToControl. It takes precedence over column
        /// and attribute defaults in the change checks.
        /// </summary>
        private Dictionary<string, object> defaultDict = new Dictionary<string, object>();

        public GridViewAuftragDataProvider()
        {
            fieldNameColumnNameMapper.Add("Gebäudewert", AuftragDataAdapter.ValidFields.Gebäudewert);
            fieldNameColumnNameMapper.Add("Bodenwert", AuftragDataAdapter.ValidFields.Bodenwert);
            fieldNameColumnNameMapper.Add("Baukosten", AuftragDataAdapter.ValidFields.Gebäudewert);
            fieldNameColumnNameMapper.Add("Bodenrichtwert", AuftragDataAdapter.ValidFields.Bodenwert);
            fieldNameColumnNameMapper.Add("Normalherstellungskosten", AuftragDataAdapter.ValidFields.Normalherstellungskosten);
        }

        public AuftragDataAdapter Adapter { get; set; }

        public GridView View
        {
            get => view;

            set
            {
                // Outside designer mode, handlers move from the old view to the new one, and
                // context menus are applied right away to the new view's columns.
                if (!f.Designer.DesignMode)
                {
                    if (view != null)
                    {
                        RemoveGridViewEvents();
                    }
                }

                view = value;

                if (!f.Designer.DesignMode)
                {
                    if (view != null)
                    {
                        AddGridViewEvents();

                        SetColumnEditContextMenus();
                    }
                }
            }
        }

        private void AddGridViewEvents()
        {
            view.InitNewRow += view_InitNewRow;
            view.DataSourceChanged += view_DataSourceChanged;
            view.RowUpdated += gridView1_RowUpdated;
        }

        private void RemoveGridViewEvents()
        {
            view.InitNewRow -= view_InitNewRow;
            view.DataSourceChanged -= view_DataSourceChanged;
            view.RowUpdated -= gridView1_RowUpdated;
        }

        private bool IsNullOrEmpty(object val)
        {
            return val == DBNull.Value || val == null || string.Empty.Equals(val);
        }

        public f.ContextMenuStrip CreateContextMenuStrip(AuftragDataAdapter.ValidFields field)
        {
            // Both items carry the adapter field in Tag. The click handlers read it back to know
            // which field to load or save.
            return new f.ContextMenuStrip
            {
                Items =
                {
                    new f.ToolStripMenuItem(ml.ml_string(4520,"Aus Auftragsstammdaten laden"), null,  laden_Click)
                    {
                        Tag = field
                    },
                    new f.ToolStripMenuItem(ml.ml_string(4521,"In Auftragsstammdaten speichern"), null, speichern_Click)
                    {
                        Tag = field
                    }
                }
            };
        }

        private void laden_Click(object sender, EventArgs e)
        {
            var item = sender as f.ToolStripItem;
            SetColumn();
            Adapter.Laden(this, (AuftragDataAdapter.ValidFields)item.Tag, BerechnungsInfo.AuftragsID);
        }

        private void SetColumn()
        {
            column = View.FocusedColumn;
        }

        private void speichern_Click(object sender, EventArgs e)
        {
            var item = sender as f.ToolStripItem;
            SetColumn();
            // The save path also records the focused row handle, which GetValueFromControl uses
            // when no editor is open.
            rowHandle = View.FocusedRowHandle;
            Adapter.Speichern(this, (AuftragDataAdapter.ValidFields)item.Tag, BerechnungsInfo.AuftragsID);
        }

        private void view_DataSourceChanged(object sender, EventArgs e)
        {
            SetColumnEditContextMenus();
        }

        private void SetColumnEditContextMenus()
        {
            CustomGridControl grid = View.GridControl as CustomGridControl;

            if (grid != null)
            {
                // Nothing is changed while the CustomGridControl is applying settings.
                if (grid.IsSetting)
                {
                    return;
                }
            }

            foreach (GridColumn column in view.Columns)
            {
                if (fieldNameColumnNameMapper.ContainsKey(column.FieldName))
                {
                    // A mapped column without an editor gets a plain text editor so it has
                    // somewhere to hold the context menu. A new menu is created on each run,
                    // including each DataSourceChanged.
                    if (column.ColumnEdit == null)
                    {
                        column.ColumnEdit = new RepositoryItemTextEdit();
                    }

                    column.ColumnEdit.ContextMenuStrip = CreateContextMenuStrip(fieldNameColumnNameMapper[column.FieldName]);
                }
            }
        }

        private void view_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // The adapter is called once per mapped column, each time with that column and the
            // focused row stored first.
            foreach (GridColumn column in ((GridView)sender).Columns)
            {
                if (fieldNameColumnNameMapper.ContainsKey(column.FieldName))
                {
                    this.column = column;
                    rowHandle = View.FocusedRowHandle;

                    Adapter.Laden(this, fieldNameColumnNameMapper[column.FieldName], BerechnungsInfo.AuftragsID);
                }
            }
        }

        private void gridView1_RowUpdated(object sender, RowObjectEventArgs e)
        {
            GridView row = sender as GridView;

            // Only updates of the new-item row are checked. A DataRowView, a DataRow and any other
            // object each go to their own comparison.
            if (e.RowHandle == GridControl.NewItemRowHandle)
            {
                var isChanged = false;

                if (e.Row is System.Data.DataRowView rowView)
                {
                    isChanged = IsChanged(rowView.Row);
                }
                else if (e.Row is System.Data.DataRow dataRow)
                {
                    isChanged = IsChanged(dataRow);
                }
                else
                {
                    isChanged = IsChangedObject(e.Row);
                }
                if (!isChanged)
                {
                    // Hier Zeile wirklich löschen, weil keine Änderung.
                    var handle = row.GetRowHandle(row.DataController.ListSourceRowCount - 1);
                    row.DeleteRow(handle);
                }
            }
        }

        /// <summary>
        /// Only columns that also appear in the grid and are not auto-increment are compared. For
        /// example, if Gebäudewert was loaded as 1000 and still holds 1000, it matches its recorded
        /// default, and with no other differences the row counts as unchanged.
        /// </summary>
        private bool IsChanged(System.Data.DataRow row)
        {
            foreach (System.Data.DataColumn column in row.Table.Columns)
            {
                var defaultValue = GetDefaultValue(column);
                if (View.Columns[column.ColumnName] != null && !column.AutoIncrement && !row[column].Equals(defaultValue))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsChangedObject(object o)
        {
            // Every public property is compared, including ones not shown as grid columns.
            foreach (System.Reflection.PropertyInfo propertyInfo in o.GetType().GetProperties())
            {
                var defaultValue = GetDefaultValue(propertyInfo);
                var value = propertyInfo.GetValue(o, null);

                if (!IsEqual(defaultValue, value))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsEqual(object o1, object o2)
        {
            // Reference equality covers two nulls. Otherwise the first value's Equals decides, and
            // a null first value against a non-null second counts as different.
            return o1 == o2 || o1?.Equals(o2) == true;
        }

        private object GetDefaultValue(System.Data.DataColumn column)
        {
            object defaultValue = null;

            if (!defaultDict.TryGetValue(column.ColumnName, out defaultValue))
            {
                defaultValue = column.DefaultValue;
            }
            return defaultValue;
        }

        private object GetDefaultValue(System.Reflection.PropertyInfo propertyInfo)
        {
            object defaultValue = null;
            if (!defaultDict.TryGetValue(propertyInfo.Name, out defaultValue))
            {
                // Order of precedence: the recorded value, then a DefaultValueAttribute, then
                // default(T) for value types. Reference types without the attribute default to
                // null.
                object[] attributes = propertyInfo.GetCustomAttributes(typeof(DefaultValueAttribute), true);
                if (attributes != null && attributes.Length > 0)
                {
                    defaultValue = ((DefaultValueAttribute)attributes[0]).Value;
                }
                else if (propertyInfo.PropertyType.IsValueType)
                {
                    defaultValue = Activator.CreateInstance(propertyInfo.PropertyType);
                }
            }
            return defaultValue;
        }

        public object GetValueFromControl()
        {
            var gridView = (GridView)column.View;
            // An open editor is read first because its value may not yet be posted to the row.
            if (gridView.ActiveEditor != null)
            {
                return gridView.ActiveEditor.EditValue;
            }
            return gridView.GetRowCellValue(rowHandle, column);
        }

        public void SetValueToControl(AuftragDataAdapter.ValidFields feld, object value)
        {
            var gridView = (GridView)column.View;

            // The editor is written only when it is open on this same column. Otherwise the cell
            // in the focused row is set, not the stored rowHandle.
            if (gridView.FocusedColumn == column && gridView.ActiveEditor != null)
            {
                gridView.ActiveEditor.EditValue = value;
            }
            else
            {
                gridView.SetRowCellValue(gridView.FocusedRowHandle, column, value);
            }

            // Recording the value as this field's default lets a new row that holds only loaded
            // values be deleted as unchanged.
            defaultDict[column.FieldName] = value;
        }
    }
}

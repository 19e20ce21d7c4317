/*
 * Links grid columns that hold valuation figures to order master data through an
 * AuftragDataAdapter. Assigning View hooks the new-row, data-source-change and row-update events
 * and gives each mapped column an editor context menu for loading from or saving to the order
 * master data. The adapter calls back GetValueFromControl and SetValueToControl, which work on the
 * column and row handle captured before the adapter call. Values written through SetValueToControl
 * are remembered per field as defaults, so a new row that still matches its defaults after
 * updating is deleted again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Drawing = System.Drawing;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GridViewAuftragDataProvider : Component, IAuftragDataProvider
    {
        #region Member
        /// <summary>
        /// The column is the target of the next adapter callback; menu clicks and InitNewRow set it
        /// before calling the adapter.
        /// </summary>
        private GridColumn column;

        /// <summary>
        /// Row read by GetValueFromControl when no editor is open; it is captured on save and on
        /// new-row initialization.
        /// </summary>
        private int rowHandle;
        private GridView view;

        /// <summary>
        /// Five field names map to three adapter fields: Baukosten shares Gebäudewert and
        /// Bodenrichtwert shares Bodenwert. Lookups use the dictionary's default comparer, so
        /// column field names must match exactly, including case.
        /// </summary>
        private Dictionary<string, AuftragDataAdapter.ValidFields> fieldNameColumnNameMapper =
            new Dictionary<string, AuftragDataAdapter.ValidFields>();
        /// <summary>
        /// Keyed by column field name and filled by SetValueToControl. The change checks use it, so
        /// a value loaded from master data counts as unchanged.
        /// </summary>
        private Dictionary<string, object> defaultDict = new Dictionary<string, object>();
        #endregion

        #region Constructors

        public GridViewAuftragDataProvider()
        {
            this.fieldNameColumnNameMapper.Add("Gebäudewert", AuftragDataAdapter.ValidFields.Gebäudewert);
            this.fieldNameColumnNameMapper.Add("Bodenwert", AuftragDataAdapter.ValidFields.Bodenwert);
            this.fieldNameColumnNameMapper.Add("Baukosten", AuftragDataAdapter.ValidFields.Gebäudewert);
            this.fieldNameColumnNameMapper.Add("Bodenrichtwert", AuftragDataAdapter.ValidFields.Bodenwert);
            this.fieldNameColumnNameMapper.Add("Normalherstellungskosten", AuftragDataAdapter.ValidFields.Normalherstellungskosten);
        }

        #endregion

        #region Implementation of IAuftragDataProvider

        /// <summary>
        ///     Gibt die GridView an welche die Events der Spalten überwacht.
        /// </summary>
        public GridView View
        {
            get { return view; }
            set
            {
                // The previous view is unhooked before replacement, so assigning the same view
                // again does not double the handlers. In the designer no events are touched.
                if(Designer.DesignMode == false && view != null)
                {
                    RemoveGridViewEvents();
                }

                view = value;
                if(Designer.DesignMode == false && view != null)
                {
                    AddGridViewEvents();
                    SetColumnEditContextMenus();
                }
            }
        }

        private void AddGridViewEvents()
        {
            view.InitNewRow += new InitNewRowEventHandler(view_InitNewRow);
            view.DataSourceChanged += new EventHandler(view_DataSourceChanged);
            view.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(gridView1_RowUpdated);

        }

        private void RemoveGridViewEvents()
        {
            // Removing through new delegate instances works because delegates compare equal when
            // their target and method match.
            view.InitNewRow -= new InitNewRowEventHandler(view_InitNewRow);
            view.DataSourceChanged -= new EventHandler(view_DataSourceChanged);
            view.RowUpdated -= new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(gridView1_RowUpdated);

        }

        public AuftragDataAdapter Adapter { get; set; }

        #endregion

        /// <summary>
        ///     überprüft den übergebenen Parameter, ob dieser null ist oder leer.
        /// </summary>
        /// <param name="val">zu prüfendes Object</param>
        /// <returns>true wenn val null ist oder der string.Empty entspricht</returns>
        private bool IsNullOrEmpty(object val)
        {
            // A string counts as empty only when it is exactly "". Whitespace-only strings and
            // non-string values other than null and DBNull return false.
            return val == DBNull.Value || val == null || string.Empty.Equals(val);
        }

        /// <summary>
        ///     erzeugt das ContextMenu (Kontextmenü)
        /// </summary>
        /// <param name="field">Feld, das geladen oder gespeichert wird</param>
        /// <returns>neues erzeugtes ContextMenu (Kontextmenü)</returns>
        public ContextMenuStrip CreateContextMenuStrip(AuftragDataAdapter.ValidFields field)
        {
            // Both items carry the field in Tag, which the click handlers cast back to choose what
            // to load or save.
            var ret = new ContextMenuStrip
                      {
                          Items =
                          {
                              new ToolStripMenuItem(ml.ml_string(4520, "Aus Auftragsstammdaten laden"), null, laden_Click)
                              {
                                  Tag = field
                              },
                              new ToolStripMenuItem(ml.ml_string(4521, "In Auftragsstammdaten speichern"), null, speichern_Click)
                              {
                                  Tag = field
                              }
                          }
                      };
            return ret;
        }

        private void laden_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripItem;
            // Loading captures only the column: SetValueToControl writes to the focused row, not
            // to the stored row handle.
            SetColumn();
            Adapter.Laden(this, (AuftragDataAdapter.ValidFields)menuItem.Tag, AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
        }

        private void SetColumn()
        {
            column = View.FocusedColumn;
        }

        private void speichern_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripItem;
            SetColumn();
            // Saving also captures the focused row, because GetValueFromControl reads that row's
            // cell when no editor is open.
            rowHandle = View.FocusedRowHandle;
            Adapter.Speichern(this, (AuftragDataAdapter.ValidFields)menuItem.Tag, AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
        }

        private void view_DataSourceChanged(object sender, EventArgs e)
        {
            SetColumnEditContextMenus();
        }

        private void SetColumnEditContextMenus()
        {
            var gridControl = View.GridControl as CustomGridControl;
            if(gridControl != null)
            {
                // Skipped while the CustomGridControl is applying settings; the menus are set
                // again on the next data-source change or View assignment.
                if(gridControl.IsSetting)
                {
                    return;
                }
            }
            ;
            foreach(GridColumn col in view.Columns)
            {
                if(fieldNameColumnNameMapper.ContainsKey(col.FieldName))
                {
                    // A mapped column without an editor gets a plain text editor so that a context
                    // menu can be attached. Existing menus are replaced each time.
                    if(col.ColumnEdit == null)
                    {
                        col.ColumnEdit = new RepositoryItemTextEdit();
                    }
                    col.ColumnEdit.ContextMenuStrip = CreateContextMenuStrip(fieldNameColumnNameMapper[col.FieldName]);
                }
            }
        }

        private void view_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // Every mapped column present in the view is loaded in turn for the focused new row,
            // so column and rowHandle end up pointing at the last mapped column.
            foreach(GridColumn column in ((GridView)sender).Columns)
            {
                if(fieldNameColumnNameMapper.ContainsKey(column.FieldName))
                {
                    this.column = column;
                    rowHandle = View.FocusedRowHandle;

                    Adapter.Laden(this, fieldNameColumnNameMapper[column.FieldName], AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
                }
            }
        }

        private void gridView1_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            GridView gridView = sender as GridView;
            // Only the new-item row is checked; updates to existing rows are ignored.
            if(e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
            {
                bool isChanged = false;
                if(e.Row is DataRowView)
                {
                    DataRowView drv = e.Row as DataRowView;
                    isChanged = IsChanged(drv.Row);
                }
                else if(e.Row is DataRow)
                {
                    DataRow row = e.Row as DataRow;
                    isChanged = IsChanged(row);
                }
                else
                {
                    isChanged = IsChangedObject(e.Row);
                }

                // Unchanged means every compared value equals its default or its remembered
                // master-data value, so an untouched new row is removed instead of kept.
                if(!isChanged)
                {
                    // Takes the last row of the data source as the just-added row, assuming new
                    // rows sit at the end.
                    int rowHandleNew = gridView.GetRowHandle(gridView.DataController.ListSourceRowCount - 1);

                    gridView.DeleteRow(rowHandleNew);
                }
            }
        }

        private bool IsChanged(DataRow row)
        {
            foreach(DataColumn col in row.Table.Columns)
            {
                object defaultVal = GetDefaultValue(col);

                // Only columns shown in the grid and not auto-incremented are compared. Equals
                // treats DBNull as equal to a DBNull default. For example, if 120 was loaded into
                // Bodenwert, defaultDict holds 120, and a row value of 120 counts as unchanged.
                if(view.Columns[col.ColumnName] != null && !col.AutoIncrement && !row[col].Equals(defaultVal))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsChangedObject(object o)
        {
            // All public instance properties are compared, including those without a grid column.
            foreach(PropertyInfo prop in o.GetType().GetProperties())
            {
                // A master data value in defaultDict wins over the property's DefaultValue
                // attribute; with neither, the default of the property type is used.
                object defaultVal = GetDefaultValue(prop);
                object value = prop.GetValue(o, null);

                if(!IsEqual(defaultVal, value))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsEqual(object o1, object o2)
        {
            // Reference equality covers two nulls; otherwise the first value's Equals is used, so
            // two separately boxed zeros count as equal.
            return o1 == o2 || (o1 != null && o1.Equals(o2));
        }

        private object GetDefaultValue(DataColumn column)
        {
            object objValue;

            if(!defaultDict.TryGetValue(column.ColumnName, out objValue))
            {
                objValue = column.DefaultValue;
            }

            return objValue;
        }

        /// <summary>
        /// A value-type property with no stored value and no attribute defaults to its zero value,
        /// such as 0 for int; a reference-type property defaults to null.
        /// </summary>
        private object GetDefaultValue(PropertyInfo propertyInfo)
        {
            object objValue;

            if(!defaultDict.TryGetValue(propertyInfo.Name, out objValue))
            {
                object[] attributes = propertyInfo.GetCustomAttributes(typeof(DefaultValueAttribute), true);

                if(attributes != null && attributes.Length > 0)
                {
                    objValue = ((DefaultValueAttribute)attributes[0]).Value;
                }
                else if(propertyInfo.PropertyType.IsValueType)
                {
                    objValue = Activator.CreateInstance(propertyInfo.PropertyType);
                }
            }

            return objValue;
        }

        public object GetValueFromControl()
        {
            object retObj;
            // Requires a column captured beforehand whose view is a GridView. An open editor's
            // uncommitted EditValue wins over the stored cell value.
            GridView column_View = (GridView)this.column.View;
            if(column_View.ActiveEditor != null)
            {
                retObj = column_View.ActiveEditor.EditValue;
            }
            else
            {
                retObj = column_View.GetRowCellValue(rowHandle, this.column);
            }
            return retObj;
        }

        public void SetValueToControl(AuftragDataAdapter.ValidFields feld, object value)
        {
            GridView column_View = (GridView)this.column.View;
            // The open editor is written only when it belongs to the captured column; otherwise
            // the cell in the focused row is set.
            if(column_View.FocusedColumn == column && column_View.ActiveEditor != null)
            {
                column_View.ActiveEditor.EditValue = value;
            }
            else
            {
                column_View.SetRowCellValue(column_View.FocusedRowHandle, column, value);
            }

            // The written value becomes this field's default for later checks on whether a new row
            // has changed.
            this.defaultDict[column.FieldName] = value;
        }
    }
}

/*
 * Runs the grid's configured executor on the value of a clicked cell. The trigger is a double
 * click, or a single left click into a cell that cannot be edited, depending on the executor's
 * ExecuteOnDoubleClick. Mouse events already marked handled are ignored. The click position is
 * captured at once and the work is posted with BeginInvoke, where the hit info is computed again
 * and checked. Table name and value then come either from a DataRow, preferring an "_"-prefixed id
 * column, or from a readable property of the row object. The executor runs only if
 * CanExecuteByValue agrees.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.XtraGrid
{
    internal class GridViewRepositoryItemExecute
    {
        /// <summary>
        /// Supplies the Executor, the field name mapping and the CanExecuteByValue check. A null
        /// Executor turns off all execution.
        /// </summary>
        private readonly AutoGridColumnManager autoGridColumnManager;

        public GridViewRepositoryItemExecute(AutoGridColumnManager autoGridColumnManager)
        {
            this.autoGridColumnManager = autoGridColumnManager;
        }

        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            // Detaching before attaching keeps one handler per event when Subscribe runs
            // repeatedly.
            view.DoubleClick -= View_DoubleClick_AusführenDesWertes;
            view.DoubleClick += View_DoubleClick_AusführenDesWertes;

            view.MouseDown -= View_Click_AusführenWennReadonly;
            view.MouseDown += View_Click_AusführenWennReadonly;
        }

        [ExcludeFromCodeCoverage]
        private void View_DoubleClick_AusführenDesWertes(object sender, EventArgs e)
        {
            // Clicks that another handler has already marked handled are not executed.
            if (DXMouseEventArgs.GetMouseArgs((MouseEventArgs)e).Handled) //Bereits an anderer Stelle behandelt.
            {
                return;
            }

            ExecuteByClick((GridView)sender, doubleClick: true);
        }

        [ExcludeFromCodeCoverage]
        private void View_Click_AusführenWennReadonly(object sender, MouseEventArgs e)
        {
            if (DXMouseEventArgs.GetMouseArgs(e).Handled)
            {
                return;
            }

            DXMouseEventArgs dxArgs = (DXMouseEventArgs)e;
            GridView view = (GridView)sender;
            // Uses the current cursor position rather than e.Location, converted to grid control
            // coordinates.
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);

            if (info == null || info.HitTest == GridHitTest.Footer)
            {
                return;
            }

            // Only a left click on a cell of a column goes on. canExecute is evaluated later,
            // inside the posted action, so it sees the read-only state at that time.
            if (dxArgs.Button == MouseButtons.Left && info.Column != null && info.InRowCell)
            {
                ExecuteByClick(view, doubleClick: false, canExecute: () => info.Column.ReadOnly || !view.CanShowEditor || view.OptionsBehavior.ReadOnly);
            }
        }

        [ExcludeFromCodeCoverage]
        private void ExecuteByClick(GridView view, bool doubleClick, Func<bool> canExecute = null)
        {
            if (autoGridColumnManager.Executor == null)
            {
                return;
            }

            // Each executor responds to exactly one trigger: a double click when
            // ExecuteOnDoubleClick is true, a single click otherwise.
            if (!autoGridColumnManager.Executor.ExecuteOnDoubleClick.Equals(doubleClick))
            {
                return;
            }


            Point pt = view.GridControl.PointToClient(Control.MousePosition);

            Action ef = () =>
            {
                if (canExecute?.Invoke() ?? true)
                {
                    Execute(view, pt);
                }
            };

            // Posting defers the work until the current mouse event has finished. The point
            // captured above is used, not the cursor position at that later time.
            view.GridControl.BeginInvoke(ef);
        }

        [ExcludeFromCodeCoverage]
        private void Execute(GridView view, Point pt)
        {
            // Checked again because the executor can be cleared between posting and running.
            if (autoGridColumnManager.Executor == null)
            {
                return;
            }

            GridHitInfo info = view.CalcHitInfo(pt);
            ExecuteByHitInfo(view, info);
        }

        private void ExecuteByHitInfo(GridView view, GridHitInfo info)
            {
                if (info == null)
                {
                    return;
                };

                if (info.HitTest == GridHitTest.Footer)
                {
                    return;
                }

                // On the new item row, execution happens only while an editor is active there.
                if (info.RowHandle == GridControl.NewItemRowHandle && view.ActiveEditor == null)
                {
                    return;
                }

                // Requires a hit inside a row or row cell, and a column.
                if (!(info.InRow || info.InRowCell) || info.Column == null)
                {
                    return;
                }

                // The executor decides by the field name the column manager maps this column to.
                string fieldName = autoGridColumnManager.GetFieldNameFor(info.Column);

                if (autoGridColumnManager.Executor.CanExecute(fieldName))
                {
                    Execute(view, info);
                }
            }

        private void Execute(GridView view, GridHitInfo info)
        {
            DataRow row = view.GetDataRow(info.RowHandle);
            object rowObject = view.GetRow(info.RowHandle);

            // A DataRow takes precedence. Other row objects are read through a readable property
            // whose name equals the column's FieldName.
            if (row != null)
            {
                string tableName = GetTableNameFrom(info.Column.ColumnEditName, info.Column.FieldName);
                string idFieldname = GetIdFieldName(info.Column.FieldName, row);
                object value = row[idFieldname];
                Execute(tableName, value);
            }
            else if (rowObject != null)
            {
                IEnumerable<PropertyInfo> readablePropertyInfos = rowObject.GetType().GetProperties().Where(o => o.CanRead && o.Name == info.Column.FieldName);

                if (readablePropertyInfos.Count() > 0)
                {
                    PropertyInfo readablePropertyInfo = readablePropertyInfos.First();
                    object value = readablePropertyInfo.GetValue(rowObject, null);
                    string tableName = GetTableNameFrom(info.Column.ColumnEditName, info.Column.FieldName);
                    Execute(tableName, value);
                }
            }
        }

        private void Execute(string tableName, object value)
        {
            // CanExecuteByValue is a delegate on the manager that can refuse execution for a given
            // table and value.
            if (autoGridColumnManager.CanExecuteByValue.Invoke(tableName, value))
            {
                autoGridColumnManager.Executor.Execute(tableName, value);   
            }
        }

        private string GetIdFieldName(string fieldName, DataRow row)
        {
            // Names starting with "#" are used as they are; otherwise an "_"-prefixed sibling
            // column is preferred. Example: field "Kunde" with a column "_Kunde" in the table
            // reads "_Kunde"; without that column it reads "Kunde".
            if (!fieldName.StartsWith("#"))
            {
                string idFName = "_" + fieldName;

                if (row.Table.Columns.Contains(idFName))
                {
                    fieldName = idFName;
                }
            }

            return fieldName;
        }

        private string GetTableNameFrom(string tableName, string fieldName)
        {
            // Without a column editor name, the table name is the field name up to its first "#".
            // Example: "Artikel#Bez" gives "Artikel", while "#Bez" stays "#Bez" because index 0 is
            // not greater than 0.
            if (string.IsNullOrEmpty(tableName))
            {
                tableName = fieldName;
                int index = tableName.IndexOf("#");

                if (index > 0)
                {
                    tableName = tableName.Substring(0, index);
                }
            }

            return tableName;
        }
    }
}

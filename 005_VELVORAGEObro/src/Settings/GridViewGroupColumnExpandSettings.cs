/*
 * Saves and restores which group rows of a DevExpress GridView are expanded. Saving records each
 * expanded group row as its level plus the grouped column's value, read from a data row of that
 * group. Restoring locates a data row with that value and expands its ancestor at the recorded
 * level. Levels index into GroupedColumns, so a saved list fits only the same grouping.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;

namespace VELVORA.GEObüro.Settings
{
    public class GridViewGroupColumnExpandSettings
    {
        private GridView view;

        public GridViewGroupColumnExpandSettings(GridView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Starts at the data row's parent and climbs parent handles until the row level equals the
        /// recorded level.
        /// </summary>
        protected int FindParentRowHandle(RowInfo rowInfo, int rowHandle)
        {
            int current = view.GetParentRowHandle(rowHandle);

            while (view.GetRowLevel(current) != rowInfo.level)
            {
                current = view.GetParentRowHandle(current);
            }

            return current;
        }

        protected void ExpandRowByRowInfo(RowInfo rowInfo)
        {
            var col = view.GroupedColumns[rowInfo.level];

            // Searches from row 0 and takes the first data row whose cell matches. Equal values
            // under different groups therefore resolve to the first match.
            var rowHandle = view.LocateByValue(0, col, rowInfo.Id);

            if (rowHandle != GridControl.InvalidRowHandle)
            {
                var currentParent = FindParentRowHandle(rowInfo, rowHandle);
                view.SetRowExpanded(currentParent, true, expandAllChildren: false);
            }
        }

        public void SaveExpansionStateTo(ArrayList list)
        {
            RowInfo key;
            if (view.GroupedColumns.Count > 0)
            {
                // The list is cleared only when grouping exists. Without grouped columns it keeps
                // its previous contents.
                list.Clear();

                // Group rows have negative handles starting at -1. The loop walks -1, -2 and so
                // on, and stops at the first invalid handle.
                for (var rowHandle = -1; rowHandle > Int32.MinValue; rowHandle--)
                {
                    if (!view.IsValidRowHandle(rowHandle))
                    {
                        break;
                    }

                    if (view.GetRowExpanded(rowHandle))
                    {
                        var sourceRowHandle = view.GetDataRowHandleByGroupRowHandle(rowHandle);
                        key.level = view.GetRowLevel(rowHandle);
                        var column = view.GroupedColumns[key.level];
                        key.Id = view.GetRowCellValue(sourceRowHandle, column);
                        list.Add(key);
                    }
                }
            }
        }

        public void CollapseGroups()
        {
            view.BeginUpdate();
            view.CollapseAllGroups();
            view.EndUpdate();
        }

        public void ExpandGroupsFrom(ArrayList list)
        {
            if (view.GroupedColumns.Count > 0)
            {
                // EndUpdate sits in finally so that the view resumes updating even if an expansion
                // or an item cast throws.
                view.BeginUpdate();
                try
                {
                    foreach (RowInfo info in list)
                    {
                        ExpandRowByRowInfo(info);
                    }
                }
                finally
                {
                    view.EndUpdate();
                }
            }
        }

        [Serializable]
        public struct RowInfo
        {
            public object Id;
            public int level;
        }
    }
}

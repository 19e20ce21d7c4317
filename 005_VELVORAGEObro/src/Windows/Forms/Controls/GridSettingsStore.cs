/*
 * Keeps serialized DevExpress grid view layouts in GridSettings.ViewLayouts, keyed by view name.
 * ViewToSettings writes a view's layout XML into the dictionary. SettingsToView restores it, and
 * it keeps the column summary items and footer visibility that the view had before the restore.
 * Between Begin and End, ViewToSettings does nothing.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GridSettingsStore
    {
        private bool showFooter;
        /// <summary>
        /// Scratch state shared by storeFixedProperties and restoreFixedProperties. It is only
        /// meaningful between those two calls inside SettingsToView.
        /// </summary>
        private List<GridSummaryItem> summaryItems = new List<GridSummaryItem>();
        private XtraSerializationHelper gridViewSerializationHelper = new XtraSerializationHelper();

        public GridSettingsStore()
        {
            IsSetting = false;

            Settings = new CustomGridControl.GridSettings()
            {
                ViewLayouts = new Dictionary<string, string>()
            };
        }

        public CustomGridControl.GridSettings Settings { get; set; }

        public bool IsSetting { get; private set; }

        public void Begin()
        {
            IsSetting = true;
        }

        public void End()
        {
            IsSetting = false;
        }


        public void ViewToSettings(GridView view)
        {
            if (IsSetting)
            {
                return;
            }

            // A view without a data source or without columns leaves any stored layout untouched.
            // Otherwise the entry for view.Name is overwritten, and views with the same name share
            // one entry.
            if (view.DataSource == null)
            {
                return;
            }

            if (view.Columns.Count == 0)
            {
                return;
            }

            Settings.ViewLayouts[view.Name] = gridViewSerializationHelper.GetXMLFromLayout(view);
        }

        public void SettingsToView(GridView view)
        {
            if (view == null)
            {
                return;
            }

            string layout;

            // A view with no stored layout is left exactly as it is.
            if (Settings.ViewLayouts.TryGetValue(view.Name, out layout))
            {
                // Summaries and footer visibility are captured before the restore and put back
                // afterwards, so the stored XML cannot change them.
                storeFixedProperties(view);

                gridViewSerializationHelper.RestoreLayout(view, layout);

                restoreFixedProperties(view);
            }
        }

        private void storeFixedProperties(GridView view)
        {
            summaryItems.Clear();

            foreach (GridColumn column in view.Columns)
            {
                summaryItems.Add(new GridSummaryItem(column.SummaryItem.SummaryType, column.FieldName, column.SummaryItem.DisplayFormat, column.SummaryItem.Tag));
            }

            showFooter = view.OptionsView.ShowFooter;
        }

        private void restoreFixedProperties(GridView view)
        {
            // Group summaries are cleared. Only the per-column summaries are put back, and columns
            // no longer found by field name are skipped.
            view.GroupSummary.Clear();

            foreach (GridSummaryItem item in summaryItems)
            {
                GridColumn column = view.Columns.ColumnByFieldName(item.FieldName);

                if (column != null)
                {
                    column.SummaryItem.DisplayFormat = item.DisplayFormat;
                    column.SummaryItem.SummaryType = item.SummaryType;
                    column.SummaryItem.Tag = item.Tag;
                }
            }

            view.OptionsView.ShowFooter = showFooter;
        }
    }
}

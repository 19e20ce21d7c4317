/*
 * Keeps grid view layouts as XML strings in a GridSettings object, keyed by view name.
 * ViewToSettings captures a view's layout unless a Begin/End bracket is open or the view has no
 * data source or no columns. SettingsToView restores a stored layout but keeps the view's current
 * column summaries and footer visibility: it snapshots them before the restore and reapplies them
 * afterwards.
 */
using System.Collections.Generic;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Commands;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using VELVORA.Core.EventArgs;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Forms;
using VELVORA.Core.Forms.Settings;
using System.Linq.Expressions;
using VELVORA.Core.Converter;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GridSettingsStore
    {
        /// <summary>
        /// Snapshot filled by storeFixedProperties and consumed by restoreFixedProperties; each
        /// SettingsToView call overwrites it.
        /// </summary>
        private bool showFooter;
        private List<GridSummaryItem> summaryItems = new List<GridSummaryItem>();
        private XtraSerializationHelper gridViewSerializationHelper = new XtraSerializationHelper();

        public GridSettingsStore()
        {
            this.IsSetting = false;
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

            // Callers bracket the application of settings with Begin/End, so layout changes made
            // during that time are not written back.
            if(IsSetting)
            {
                return;
            }
            if(view.DataSource == null)
            {
                return;
            }
            if(view.Columns.Count == 0)
            {
                return;
            }

            // A later capture replaces the earlier entry, and views sharing a name share one
            // entry.
            Settings.ViewLayouts[view.Name] = this.gridViewSerializationHelper.GetXMLFromLayout(view);
        }

        public void SettingsToView(GridView view)
        {
            string layout;
            // Without a stored layout for this view name, the view is left unchanged.
            if(this.Settings.ViewLayouts.TryGetValue(view.Name, out layout))
            {
                storeFixedProperties(view);
                this.gridViewSerializationHelper.RestoreLayout(view, layout);
                restoreFixedProperties(view);
            }
        }

        private void storeFixedProperties(GridView view)
        {
            this.summaryItems.Clear();
            foreach(GridColumn column in view.Columns)
            {
                this.summaryItems.Add(new GridSummaryItem(column.SummaryItem.SummaryType, column.FieldName, column.SummaryItem.DisplayFormat, column.SummaryItem.Tag));
            }
            this.showFooter = view.OptionsView.ShowFooter;
        }

        private void restoreFixedProperties(GridView view)
        {
            // Group summaries are cleared and not restored; only per-column summary settings are
            // carried across. Columns missing after the restore are skipped.
            view.GroupSummary.Clear();

            foreach(GridSummaryItem summaryItem in summaryItems)
            {
                var column = view.Columns.ColumnByFieldName(summaryItem.FieldName);
                if(column != null)
                {
                    column.SummaryItem.DisplayFormat = summaryItem.DisplayFormat;
                    column.SummaryItem.SummaryType = summaryItem.SummaryType;
                    column.SummaryItem.Tag = summaryItem.Tag;
                }
            }

            view.OptionsView.ShowFooter = showFooter;

        }
    }
}

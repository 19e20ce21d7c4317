/*
 * Sorts grid columns that hold foreign-key ids by the text the lookup editor shows for each id,
 * not by the raw id. It hooks the view's CustomColumnSort and looks up both compared values in one
 * shared id-to-text cache. On a miss it rebuilds that cache from the lookup's data source for the
 * column. The cache holds one column at a time, so sorting by another foreign-key column clears
 * and refills it.
 */
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Aktenfinder.Initializer
{
    internal class CachedSortLookUpForSpeed
    {
        private readonly AutoGridColumnInitializer autoGridColumnInitializer;

        /// <summary>
        /// Keys are raw id values from whichever foreign-key column filled the cache last.
        /// </summary>
        private readonly Dictionary<object, string> displayTextCache = new Dictionary<object, string>();

        public CachedSortLookUpForSpeed(GridView gridView, AutoGridColumnInitializer autoGridColumnInitializer)
        {
            this.autoGridColumnInitializer = autoGridColumnInitializer;
            gridView.CustomColumnSort += gridView_CustomColumnSort;
        }


        private void gridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Columns not registered as foreign keys are left to the grid's normal comparison.
            if (!autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames.ContainsKey(e.Column.FieldName))
            {
                return;
            }

            if (!TryGetDisplayTextFromIds(e, out var value1, out var value2))
            {
                // A miss on either value rebuilds the cache once and retries. If a value is still
                // missing, its text stays null and SetSorting leaves that pair unhandled.
                RebuildSortingCacheFor(e.Column.FieldName);
                TryGetDisplayTextFromIds(e, out value1, out value2);
            }

            SetSorting(e, value1, value2);
        }

        private bool TryGetDisplayTextFromIds(CustomColumnSortEventArgs e, out string displayText1, out string displayText2)
        {
            displayText1 = null;
            displayText2 = null;
            // The && short-circuits, so when the first value is missing the second is not looked
            // up and displayText2 stays null.
            return displayTextCache.TryGetValue(e.Value1, out displayText1) && displayTextCache.TryGetValue(e.Value2, out displayText2);
        }

        private static void SetSorting(CustomColumnSortEventArgs e, string value1, string value2)
        {
            // When either text is null, Handled stays false and the grid orders that pair itself.
            if (value1 == null)
            {
                return;
            }

            if (value2 == null)
            {
                return;
            }

            // Comparer<string>.Default compares with the current culture, so display texts sort as
            // the user's locale orders them.
            e.Result = Comparer<string>.Default.Compare(value1, value2);
            e.Handled = true;
        }


        private void RebuildSortingCacheFor(string fieldName)
        {
            // Clearing first keeps ids from one column from mixing with texts from another.
            displayTextCache.Clear();
            string columnName = autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames[fieldName];
            var repositoryItemName = autoGridColumnInitializer.AutoGridColumnManager.GetRepositoryItemName(columnName);
            var config = (LookUpEditConfigurator)autoGridColumnInitializer.AutoGridColumnManager.RepositoryItemAdapter.GetConfigurator(repositoryItemName);
            var repo = autoGridColumnInitializer.AutoGridColumnManager.GetRepositoryItem(repositoryItemName);

            CreateIdDisplayTextCache(config, repo);
        }


        private void CreateIdDisplayTextCache(LookUpEditConfigurator config, RepositoryItem repo)
        {
            // If there is no repository item, or the source is not a DataView, the cache stays
            // empty, so every later comparison misses and triggers another rebuild.
            if (repo == null)
            {
                return;
            }
            var dataView = config.GetDataSource(repo) as DataView;
            CreateIdDisplayTextCache(config, repo, dataView);
        }

        private void CreateIdDisplayTextCache(LookUpEditConfigurator config, RepositoryItem repo, DataView dataView)
        {
            if (dataView == null)
            {
                return;
            }
            foreach (DataRowView dataRow in dataView)
            {
                var id = dataRow[config.IdColumnName];
                string displayText = repo.GetDisplayText(id);
                // Dictionary.Add throws if the data view contains the same id twice.
                displayTextCache.Add(id, displayText);
            }
        }
    }
}

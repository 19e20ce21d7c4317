/*
 * Sorts foreign-key grid columns by their displayed lookup text instead of the stored id. On each
 * sort request it looks both ids up in a cache, and a miss rebuilds the cache from the column's
 * lookup data source and retries. The cache holds one column at a time, so sorting another column
 * clears and refills it.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using DevExpress.XtraEditors.Controls;
using System.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Aktenfinder.Initializer;
internal class CachedSortLookUpForSpeed
{
    private readonly AutoGridColumnInitializer autoGridColumnInitializer;
    /// <summary>
    /// Maps lookup ids to display text for the column that was rebuilt last.
    /// </summary>
    private readonly Dictionary<object, string> displayTextCache = [];

    public CachedSortLookUpForSpeed(GridView gridView, AutoGridColumnInitializer autoGridColumnInitializer)
    {
        this.autoGridColumnInitializer = autoGridColumnInitializer;
        gridView.CustomColumnSort += gridView_CustomColumnSort;
    }

    private void gridView_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
    {
        // nicht verarbeiten, wenn Spalte keine Fremdschlüsselspalte ist.
        if(autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames.ContainsKey(e.Column.FieldName) == false)
        {
            return;
        }

        if(!TryGetDisplayTextFromIds(e, out string displayText1, out string displayText2))
        {
            // Wenn Ids nicht vorhanden -> erneut Cache bilden ...
            RebuildSortingCacheFor(e.Column.FieldName);
            // If an id is still missing, the texts stay null and SetSorting leaves the grid's own
            // order.
            TryGetDisplayTextFromIds(e, out displayText1, out displayText2);
        }

        SetSorting(e, displayText1, displayText2);
    }

    private bool TryGetDisplayTextFromIds(DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e, out string displayText1, out string displayText2)
    {
        displayText1 = null;
        displayText2 = null;

        // The && short-circuits, so a miss on Value1 leaves displayText2 null.
        return displayTextCache.TryGetValue(e.Value1, out displayText1) &&
                displayTextCache.TryGetValue(e.Value2, out displayText2);
    }

    private void SetSorting(DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e, string value1, string value2)
    {
        if(value1 == null)
            return;

        if(value2 == null)
            return;

        // This is a culture-aware string comparison. For example, "Aachen" against "Bonn" gives a
        // negative result, so Aachen sorts first. Handled tells the grid to use this result.
        e.Result = Comparer<string>.Default.Compare(value1, value2);
        e.Handled = true;
    }

    private void RebuildSortingCacheFor(string fieldName)
    {
        // Clearing also drops the texts of the previously sorted column, whose ids could clash
        // with this column's ids.
        displayTextCache.Clear();

        // The resolve name of the referenced table locates the lookup configurator that holds the
        // data source and the id column.
        string resolveId = EditorName.CreateResolveNameFrom(autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames[fieldName], AutoGridColumnManager.TablePrefix);
        var config = (LookUpEditConfigurator)autoGridColumnInitializer.AutoGridColumnManager.RepositoryItemAdapter.GetConfigurator(resolveId);

        var repo = autoGridColumnInitializer.AutoGridColumnManager.GetRepositoryItem(fieldName);

        CreateIdDisplayTextCache(config, repo);
    }

    private void CreateIdDisplayTextCache(LookUpEditConfigurator config, RepositoryItem repo)
    {
        if(repo == null)
        {
            return;
        }

        var dataView = config.GetDataSource(repo) as DataView;
        CreateIdDisplayTextCache(config, repo, dataView);
    }

    private void CreateIdDisplayTextCache(LookUpEditConfigurator config, RepositoryItem repo, DataView dataView)
    {
        if(dataView == null)
        {
            return;
        }

        // Every lookup row adds its id together with the text the repository item would show for
        // it.
        foreach(DataRowView item in dataView)
        {
            var id = item[config.IdColumnName];
            var text = repo.GetDisplayText(id);

            displayTextCache.Add(id, text);
        }
    }
}

namespace VELVORA.Core.Forms.XtraGrid;

using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

/// <summary>
/// Reapply column visibility after columns are restored from layout.<br/> 
/// Column visibility restored from layout overrides the setting resulting from ApplicationUserRole.
/// </summary>
/// <devdoc>
/// I haven't found a better way to solve this issue yet. Restore layout to default, then apply
/// column visibility calculated by <see cref="AutoGridColumnManager"/>, then restore layout
/// finally. The needlessly extended process only refers to the UI rendering process, which is not
/// too heavy.
/// </devdoc>
public class GridViewAdjustColumnsAfterRestoreLayout
{
    private readonly AutoGridColumnManager autoGridColumnManager;
    /// <summary>
    /// Must never equal a real layout version; the mismatch makes LayoutUpgrade fire on every load.
    /// </summary>
    private readonly string placeholderVersion = "placeholder version to trigger LayoutUpgrade";
    /// <summary>
    /// One cache serves every subscribed view and holds the version read by the latest
    /// BeforeLoadLayout.
    /// </summary>
    private string layoutVersionCache = string.Empty;

    public GridViewAdjustColumnsAfterRestoreLayout(AutoGridColumnManager autoGridColumnManager)
    {
        this.autoGridColumnManager = autoGridColumnManager;
    }

    public void Subscribe(GridView view) 
    {
        // Removing before adding keeps a single handler per view when Subscribe is called more
        // than once.
        view.BeforeLoadLayout -= View_BeforeLoadLayout;
        view.BeforeLoadLayout += View_BeforeLoadLayout;
        view.LayoutUpgrade -= View_LayoutUpgrade;
        view.LayoutUpgrade += View_LayoutUpgrade;
    }

    private void View_LayoutUpgrade(object sender, LayoutUpgradeEventArgs e)
    {
        GridView gridView = (GridView)sender;

        // Runs during the upgrade so the computed visibility replaces what the stored layout set.
        autoGridColumnManager.AdjustColumns();

        // restore version if it is the placeholder version used to trigger layout upgrade
        if (string.Equals(gridView.OptionsLayout.LayoutVersion, placeholderVersion))
        {
            // Puts back the version cached in BeforeLoadLayout. A version changed to anything else
            // meanwhile is kept.
            gridView.OptionsLayout.LayoutVersion = layoutVersionCache;
        }
    }

    private void View_BeforeLoadLayout(object sender, LayoutAllowEventArgs e)
    {
        // A cancelled load leaves the version untouched.
        if (e.Allow)
        {
            GridView gridView = (GridView)sender;

            // cache version, handle actual version on LayoutUpgrade, 1. restore layout to default...
            layoutVersionCache = gridView.OptionsLayout.LayoutVersion;
            // 2. trigger layout upgrade with hacky layout version change       
            gridView.OptionsLayout.LayoutVersion = placeholderVersion;
        }
    }    
}

/*
 * Sets up DevExpress toolbars for a fixed standalone layout. Each overload passes control
 * downward: the dock control configures its BarManager, and the manager configures each Bar in its
 * Bars collection. A call at the top therefore reaches every bar. Bars can't be deleted, renamed,
 * closed or collapsed, and they wrap over several rows that take the whole width.
 */
using DevExpress.XtraBars;

namespace VELVORA.Core.Forms.Configure;

public class ConfigureStandaloneBarDockControl
{
    public static void Configure(StandaloneBarDockControl standaloneBarDockControl)
    {
        standaloneBarDockControl.AutoSize = true;
        standaloneBarDockControl.AutoSizeInLayoutControl = false;
        // The manager's settings, and the per-bar settings applied through it, reach all bars of
        // that manager, not only those hosted on this dock control.
        Configure(standaloneBarDockControl.Manager);
    }

    public static void Configure(BarManager barManager)
    {
        barManager.AllowMoveBarOnToolbar = false;
        barManager.AllowCustomization    = true;
        var bars = barManager?.Bars;
        if (bars == null)
        {
            return;
        }

        foreach (Bar bar in bars)
        {
            Configure(bar);
        }
    }

    public static void Configure(Bar bar)
    {
        bar.OptionsBar.AllowDelete     = false;
        bar.OptionsBar.AllowCollapse   = false;
        bar.OptionsBar.AllowRename     = false;
        bar.OptionsBar.DisableClose    = true;
        bar.OptionsBar.MultiLine       = true;
        bar.OptionsBar.UseWholeRow     = true;
        bar.CanDockStyle               = BarCanDockStyle.Standalone;
        bar.DockStyle                  = BarDockStyle.Standalone;
    }
}

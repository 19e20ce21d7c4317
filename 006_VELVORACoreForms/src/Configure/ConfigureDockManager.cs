/*
 * Applies shared DockManager settings: fast auto-hide, and panel captions not restored from saved
 * layouts.
 */
using DevExpress.XtraBars.Docking;

namespace VELVORA.Core.Forms.Configure;

public class ConfigureDockManager
{
    public static void Configure(DockManager dockManager)
    {
        dockManager.AutoHideSpeed = 100;
        dockManager.SerializationOptions.RestoreDockPanelsText = false;
    }
}

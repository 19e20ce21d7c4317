/*
 * Discards saved layouts whose version differs from the current layout version, so the designed
 * defaults load instead. Each constructor handles one kind of component (grid view, layout
 * control, bar manager or dock manager) by hooking its BeforeLoadLayout event and setting Allow to
 * false on a mismatch. The layout-control constructor also limits what is serialized.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;

namespace VELVORA.Core.Forms.Initializer
{
    public class LayoutAutoResetInitializer
    {

        public LayoutAutoResetInitializer(GridView gridView)
        {
            gridView.BeforeLoadLayout += (object sender, LayoutAllowEventArgs e) =>
            {
                // Example: a layout saved with version 1 is refused once
                // OptionsLayout.LayoutVersion is 2, so raising the version drops layouts saved
                // earlier.
                if (e.PreviousVersion != gridView.OptionsLayout.LayoutVersion)
                {
                    e.Allow = false;
                }
            };
        }

        public LayoutAutoResetInitializer(LayoutControl layoutControl)
        {
            // Saved items that are no longer in the control are dropped. Only spacing is stored,
            // not text, enabled state or appearance, so those keep their designed values.
            layoutControl.OptionsSerialization.DiscardOldItems = true;
            layoutControl.OptionsSerialization.StoreText = DefaultBoolean.False;
            layoutControl.OptionsSerialization.StoreEnabledState = DefaultBoolean.False;
            layoutControl.OptionsSerialization.StoreAppearance = DefaultBoolean.False;
            layoutControl.OptionsSerialization.StoreSpaceOptions = DefaultBoolean.True;
            layoutControl.BeforeLoadLayout += (object sender, LayoutAllowEventArgs e) =>
            {
                if (e.PreviousVersion != layoutControl.LayoutVersion)
                {
                    e.Allow = false;
                }
            };
        }

        public LayoutAutoResetInitializer(BarManager barmanager)
        {
            barmanager.BeforeLoadLayout += (object sender, LayoutAllowEventArgs e) =>
            {
                if (e.PreviousVersion != barmanager.LayoutVersion)
                {
                    e.Allow = false;
                }
            };
        }

       public LayoutAutoResetInitializer(DockManager dockManager)
        {
            dockManager.BeforeLoadLayout += (object sender, LayoutAllowEventArgs e) =>
            {
                if (e.PreviousVersion != dockManager.LayoutVersion)
                {
                    e.Allow = false;
                }
            };
        }
    }
}

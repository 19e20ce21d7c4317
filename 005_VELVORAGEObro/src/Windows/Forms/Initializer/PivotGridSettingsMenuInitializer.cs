/*
 * Extends a pivot grid's popup menu with layout commands backed by an ILayoutSettingsManager. Each
 * time the menu opens, a save entry is appended along with two submenus that hold one entry per
 * name in LayoutSettings.Keys, one for restoring and one for deleting. The caption of the clicked
 * entry is the layout name passed to the manager, and saving first asks the user for a name.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraPivotGrid;
using VELVORA.GEObüro.ML;
using VELVORA.Ressource;
using System;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    class PivotGridSettingsMenuInitializer
    {
        readonly PivotGridControl pivotGrid;
        readonly ILayoutSettingsManager settings;
        readonly Core.Contracts.IUserCommunicator userCommunicator;

        public PivotGridSettingsMenuInitializer(PivotGridControl pivotGrid, ILayoutSettingsManager settings, Core.Contracts.IUserCommunicator userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.pivotGrid = pivotGrid;
            this.settings = settings;
            this.pivotGrid.PopupMenuShowing += pivotGrid_PopupMenuShowing;
        }

        void pivotGrid_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Items are created anew on every opening, so the submenus reflect layouts saved or
            // deleted since the last popup.
            var appInfoMenuItem = new DXMenuItem(ml.ml_string(5461, "Layout speichern unter ..."), menuItemSpeichern_Click, Icons16.Save_16x16);
            var zurücksetzenItem = new DXSubMenuItem(ml.ml_string(5462, "Layout zurücksetzen")) { Image = Icons16.Aktualisieren_16x16 };
            var löschenItem = new DXSubMenuItem(ml.ml_string(5463, "Layout löschen")) { Image = Icons16.Delete_Red_16x16 };
            foreach (string key in settings.LayoutSettings.Keys)
            {
                zurücksetzenItem.Items.Add(new DXMenuItem(key,menuItemZurücksetzen_Click));
                löschenItem.Items.Add(new DXMenuItem(key, menuItemLöschen_Click));
            }


            // A separator is added only when the grid has already put items in the menu, so an
            // otherwise empty menu does not start with a group line.
            if (e.Menu.Items.Count > 0)
            {
                appInfoMenuItem.BeginGroup = true;

            }

            e.Menu.Items.Add(appInfoMenuItem);
            e.Menu.Items.Add(zurücksetzenItem);
            e.Menu.Items.Add(löschenItem);
        }

        private void menuItemLöschen_Click(object sender, EventArgs e)
        {
            // The caption is exactly the key taken from LayoutSettings, so it identifies the
            // layout.
            var item = sender as DXMenuItem;
            settings.DeleteLayout(item.Caption);
        }

        private void menuItemZurücksetzen_Click(object sender, EventArgs e)
        {
            var item = sender as DXMenuItem;
            settings.LoadLayout(item.Caption);
        }

        private void menuItemSpeichern_Click(object sender, EventArgs e)
        {
            string name = userCommunicator.Input(ml.ml_string(5464, "Layout speichern unter"), ml.ml_string(88,"Name:"));
            // A null result from Input skips saving; any other string is passed unchanged as the
            // layout name.
            if (name != null)
            {
                settings.SaveLayout(name);
            }
        }
    }
}

/*
 * Adjusts a docked tabbed view. Two entries of its tab context menu are renamed to this
 * application's wording, and the active tab header gets the application colour.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using VELVORA.GEObüro.Contracts;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class TabbedViewInitializer
    {
        readonly TabbedView tabbedView;
        /// <summary>
        /// Keys must match the menu captions exactly; captions not listed stay as they are.
        /// </summary>
        private readonly Dictionary<string, string> menuTitleMappings = new Dictionary<string, string>()
        {
            { "Alle anheften", "Alle Fenster andocken" },
            { "Alle Dokumente schließen", "Alle Fenster schließen" }
        };

        public TabbedViewInitializer(TabbedView tabbedView)
        {
            this.tabbedView = tabbedView;

            SetTabbedViewContextMenu();
            SetTabbedViewColors();
        }

        private void SetTabbedViewContextMenu()
        {
            // Removing before adding keeps a single subscription if the method runs more than
            // once.
            tabbedView.PopupMenuShowing -= TabbedView_PopupMenuShowing;
            tabbedView.PopupMenuShowing += TabbedView_PopupMenuShowing;
        }

        private void TabbedView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            foreach (DXMenuItem item in e.Menu.Items)
            {
                // Example: a menu item captioned "Alle anheften" is shown as "Alle Fenster
                // andocken".
                if (menuTitleMappings.TryGetValue(item.Caption, out var txt))
                {
                    item.Caption = txt;
                }
            }
        }

        private void SetTabbedViewColors()
        {
            tabbedView.AppearancePage.HeaderActive.BackColor = Constants.GEObüroColor;
        }
    }
}

/*
 * Replaces the row context menu of the due-date grid with entries that forward to the
 * FälligkeitsController: create a transfer, open the incoming invoice, enter bank statements, and
 * copy the grid to the clipboard. The menu is rebuilt from the clicked row each time it opens.
 * Menus other than row menus keep their default items.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Forms.Behaviors;
using System;
using System.Data;
using WFC = VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.Eingangsrechnung.Initializer
{
    class FälligkeitslistenPopupInitializer
    {
        private readonly FälligkeitsController controller;

        public FälligkeitslistenPopupInitializer(GridView gridView, FälligkeitsController controller)
        {
            this.controller = controller;
            gridView.PopupMenuShowing += this.GridView1_PopupMenuShowing;
        }

        private void GridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if( e.MenuType == GridMenuType.Row )
            {
                var popup = e.Menu;
                // The default row items are dropped, so only the entries added below appear.
                popup.Items.Clear();

                var gridView = (GridView)sender;
                // The clicked row must be a DataRowView with the columns Lastschrift and Rest, and
                // Rest must hold a decimal for the cast below.
                var row = (DataRowView)gridView.GetRow(e.HitInfo.RowHandle);
                // The transfer entry appears only when Lastschrift is not the int 1 and an amount
                // is still open. For example, Rest 120.50 with Lastschrift 0 shows it, while Rest
                // 0 does not.
                if( !row[ "Lastschrift" ].Equals( 1 ) && (decimal)row[ "Rest" ] > 0 )
                {
                    // Überweisung an diese Adresse
                    var itemÜberweisung = new DXMenuItem("Überweisung erstellen");
                    // The handlers pass no row data; the controller methods are called without
                    // arguments.
                    itemÜberweisung.Click += (_, __) => controller.OpenÜberweisung();
                    itemÜberweisung.Image = WFC.gbform.GetImage("Überweisungen");
                    popup.Items.Add(itemÜberweisung);
                }

                var itemEingangsrechnungÖffnen = new DXMenuItem("Eingangsrechnung öffnen");
                itemEingangsrechnungÖffnen.Click += (_, __) => controller.OpenEingangsrechnung();
                itemEingangsrechnungÖffnen.Image = WFC.gbform.GetImage("Fälligkeitsliste");
                popup.Items.Add(itemEingangsrechnungÖffnen);

                var itemKontoauszüge = new DXMenuItem("Kontoauszüge erfassen");
                itemKontoauszüge.Click += (_, __) => controller.OpenKontoauszüge();
                itemKontoauszüge.Image = WFC.gbform.GetImage("Kontoauszüge");
                popup.Items.Add(itemKontoauszüge);

                var itemCopy = new DXMenuItem();
                itemCopy.Caption = ClipboardCopy.Text;
                itemCopy.Image = ClipboardCopy.Icon;
                itemCopy.Command = ClipboardCopy.CreateCommand(gridView.GridControl);
                popup.Items.Add(itemCopy);
            }
        }
    }
}

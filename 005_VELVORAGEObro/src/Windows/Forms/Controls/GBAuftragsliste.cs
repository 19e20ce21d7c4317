/*
 * Shows a list of orders in the shared list control under a fixed grid GUID and title, and adds an
 * order context menu to its grid once data binding starts. The menu gets a row-header monitor, the
 * shared order entries with a refresh callback, and an item that removes the selected rows from
 * the list.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Adressliste;
using VELVORA.GEObüro.Factories;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBAuftragsliste : BaseListenView
{
    public GBAuftragsliste(Auftragsliste.AuftragslisteViewModel viewModel, BaseListenControl control) : base(viewModel, control)
    {
        control.GridControlGuid = "EC5E6127-704A-4300-8DF4-2DA45233BDD5";
        control.GridControlName = "Liste der Aufträge";
        // The menu is built at binding time because it needs the hosting FormDetail, and FindForm
        // returns that only once the control sits on a form.
        OnInitDataBinding += _ => { RegisterContextMenu(); };
    }

    private void RegisterContextMenu()
    {
        var                formDetail      = (FormDetail)FindForm()!;
        BaseListenControl  baseListenControl = (BaseListenControl)MainControl;
        GridView           gridView        = (GridView)baseListenControl.GridControl.MainView;
        ContextMenu        contextMenu     = baseListenControl.GridControl.CreateOrGetContextMenu();
        contextMenu.AddRowHeaderMonitor().AddSeparator("Auftragsliste");

        // The data source is passed as a delegate, so the menu reads the grid's current source
        // whenever it needs it.
        contextMenu.AddAufträge(gridView, formDetail, () => baseListenControl.GridControl.DataSource, OnAktualisieren);
        AddAuftragEntfernenToContextmenu(gridView, contextMenu);
    }

    private void AddAuftragEntfernenToContextmenu(GridView gridView, ContextMenu contextMenu)
    {
        ContextMenuItem item = new("Aufträge aus der Liste entfernen", (_, __) => { gridView.DeleteSelectedRows(); });
        item.Icon = Ressource.Icons16.Delete_Red_16x16;

        contextMenu.Popup += (_, __) =>
        {
            // The text is set each time the menu opens: exactly one selected row gives the
            // singular, and zero or several rows give the plural.
            string text = gridView.SelectedRowsCount == 1
                ? "Auftrag aus der Liste entfernen"
                : "Aufträge aus der Liste entfernen";
            item.Text = text;
        };

        contextMenu.MenuItems.Add(item);
    }
}

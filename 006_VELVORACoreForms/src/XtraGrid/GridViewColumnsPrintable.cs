/*
 * Adds a "Spalte drucken" check item to the column header context menu of a subscribed grid view
 * so the user can toggle whether that column is printed. The item carries its column in Tag, takes
 * its initial check from the column's Printable option, and its click handler writes the item's
 * check state back to that option.
 */
namespace VELVORA.Core.Forms.XtraGrid;

using System;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;

/// <summary>
/// Adds context menu items for <see cref="GridColumn.OptionsColumn.Printable"/>
/// </summary>
public class GridViewColumnsPrintable
{
    public void Subscribe(GridView view)
    {
        // Removing before adding keeps repeated Subscribe calls from attaching the handler twice,
        // so each menu gets the item once.
        view.PopupMenuShowing -= View_PopupMenuShowing_AddPrintable;
        view.PopupMenuShowing += View_PopupMenuShowing_AddPrintable;
    }

    private void View_PopupMenuShowing_AddPrintable(object sender, PopupMenuShowingEventArgs e)
    {
        if (e.MenuType == GridMenuType.Column)
        {
            GridViewColumnMenu menu = (GridViewColumnMenu)e.Menu;
            // Column menus opened without a specific column have no Column and get no item.
            if (menu.Column != null)
            {
                DXMenuItem item = CreatePrintableCheckItem(menu.Column);
                menu.Items.Add(item);
            }
        }
    }

    private DXMenuItem CreatePrintableCheckItem(GridColumn column)
    {
        EventHandler onClick = new(OnPrintableCheckItemClick);
        // BeginGroup sets the item apart from the standard entries; Tag lets the shared click
        // handler find the column.
        return new DXMenuCheckItem("Spalte drucken", IsPrintable(column), (System.Drawing.Image)null, onClick)
        {
            Tag = column,
            BeginGroup = true
        };
    }

    private void OnPrintableCheckItemClick(object sender, EventArgs e)
    {
        DXMenuCheckItem item = (DXMenuCheckItem)sender;

        // The update is skipped when Tag holds no GridColumn.
        if (item.Tag is GridColumn column)
        {
            SetPrintable(column, item.Checked);
        }
    }

    private bool IsPrintable(GridColumn column)
    {
        // Default counts as printable, so only an explicit False shows the item unchecked.
        return column.OptionsColumn.Printable != DevExpress.Utils.DefaultBoolean.False;
    }

    private void SetPrintable(GridColumn column, bool printable)
    {
        // Always writes an explicit True or False, so Default is replaced after the first click.
        column.OptionsColumn.Printable = printable ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
    }
}

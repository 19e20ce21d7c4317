/*
 * Adds an "Export in Excelformat" entry to a grid view's context menu, and offers the same action
 * as a command bound to a grid control. Both paths end in AskUserForExportToExcel. It asks the
 * user for a target .xls file through the user communicator and hands the chosen path to
 * ExportToExcel. A null view, or an empty or blank path, ends the action without writing anything.
 */
using VELVORA.Core.Commands;
using VELVORA.Ressource;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Menu;
using System.Drawing;

namespace VELVORA.Core.Forms.XtraGrid
{
    public class GridViewExportToExcel
    {
        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            // Removing the handler before adding it keeps a single handler when Subscribe is
            // called more than once on the same view.
            view.PopupMenuShowing -= View_PopupMenuShowing;
            view.PopupMenuShowing += View_PopupMenuShowing;
        }

        public static string Text
        {
            get { return "Export in Excelformat"; }
        }

        public static Bitmap Icon
        {
            get { return Icons16.MIME_Excel_16x16; }
        }

        public static System.Windows.Input.ICommand CreateCommand(GridControl gridControl)
        {
            // The command reads the control's main view only when it executes. If that view is not
            // a GridView, the cast gives null and AskUserForExportToExcel returns without asking.
            return new DefaultCommand(o => AskUserForExportToExcel(gridControl.MainView as GridView));
        }

        [ExcludeFromCodeCoverage]
        private void View_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only menus of type User get the entry; every other menu type is left unchanged.
            if (e.MenuType != GridMenuType.User)
            {
                return;
            }
            // The view is stored in Tag so that Item_Click can find it again without any state
            // kept in this class.
            DXMenuItem item = new DXMenuItem(Text) { Tag = sender };
            item.Click += Item_Click;
            if (e.Menu == null)
            {
                // When no menu exists yet, an empty GridViewMenu is created for the sender so the
                // entry has a menu to appear in.
                e.Menu = new GridViewMenu((GridView)sender);
            }
            e.Menu.Items.Add(item);
        }

        [ExcludeFromCodeCoverage]
        private void Item_Click(object sender, EventArgs e)
        {
            AskUserForExportToExcel((sender as DXMenuItem)?.Tag as GridView);
        }

        [ExcludeFromCodeCoverage]
        private static void AskUserForExportToExcel(GridView view)
        {
            if (view == null)
            {
                return;
            }
            string filePath = CoreFactory.CreateUserCommunicator(view).AskForSaveFile(fileName: "Export.xls", filter: "Excel Dateien|*.xls|Alle Dateien|*.*", title: "Datei für den Export");
            ExportToExcel(view, filePath);
        }

        private static void ExportToExcel(GridView view, string filePath)
        {
            // A null, empty or whitespace-only path ends here, so no file is written.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return;
            }
            view.ExportToXls(filePath);
        }
    }
}

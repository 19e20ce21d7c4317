/*
 * Wires the file grid's context menu in three steps: icons, the view-model command each item runs,
 * and which items appear. The image step and the visibility step both hook the menu's Opening
 * event. As a result, the open item's icon and the set of shown items are recomputed on each
 * opening from the grid selection and the mouse position. Items acting on one file receive the
 * first selected row. Items acting on several receive all selected rows as DateiInfo.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Views;
using VELVORA.Ressource;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    internal class TechnischeDateienContextMenuIntializer
    {
        public TechnischeDateienContextMenuIntializer(GridView gridView, TechnDatenExplorerViewModel view, 
            ContextMenuStrip contextMenu, ToolStripMenuItem öffnenToolStripMenuItem, 
            ToolStripMenuItem dateipfadÖffnenToolStripMenuItem, ToolStripMenuItem teilenToolStripMenuItem,
            ToolStripMenuItem alsMailAnhangSendenToolStripMenuItem, ToolStripMenuItem dateiLöschenToolStripMenuItem,
            Func<Point> getMousePosition)
        {
            InitToolStripMenuImages(gridView, contextMenu, öffnenToolStripMenuItem, dateipfadÖffnenToolStripMenuItem,
                teilenToolStripMenuItem, alsMailAnhangSendenToolStripMenuItem, dateiLöschenToolStripMenuItem);

            InitToolStripMenuCommands(gridView, view, öffnenToolStripMenuItem, dateipfadÖffnenToolStripMenuItem, 
                teilenToolStripMenuItem, alsMailAnhangSendenToolStripMenuItem, dateiLöschenToolStripMenuItem);
            
            InitToolStripMenuVisibility(gridView, contextMenu, öffnenToolStripMenuItem, dateipfadÖffnenToolStripMenuItem,
                teilenToolStripMenuItem, alsMailAnhangSendenToolStripMenuItem, dateiLöschenToolStripMenuItem, getMousePosition);
        }

        private static void InitToolStripMenuImages(GridView gridView, ContextMenuStrip contextMenu,
            ToolStripMenuItem öffnenToolStripMenuItem, ToolStripMenuItem dateipfadÖffnenToolStripMenuItem, 
            ToolStripMenuItem teilenToolStripMenuItem, ToolStripMenuItem alsMailAnhangSendenToolStripMenuItem,
            ToolStripMenuItem dateiLöschenToolStripMenuItem)
        {
            // The open item's icon depends on the file type, so it is refreshed on every opening
            // from the first selected row. With no selection FirstOrDefault yields handle 0, the
            // grid's first row. If that row is not a DateiInfo, the image becomes null.
            contextMenu.Opening += (_, __) =>
            {
                var selectedRows = gridView.GetSelectedRows();
                var firstDrag = gridView.GetRow(selectedRows.FirstOrDefault()) as DateiInfo;
                öffnenToolStripMenuItem.Image = firstDrag?.ExtensionIcon;
            };

            // The remaining icons do not depend on the selection and are set once.
            dateipfadÖffnenToolStripMenuItem.Image = Icons16.Folder_Open_16x16;
            teilenToolStripMenuItem.Image = Icons16.Win10_Share;
            alsMailAnhangSendenToolStripMenuItem.Image = Icons16.Mail_Attach_Item_16x16;
            dateiLöschenToolStripMenuItem.Image = Icons16.Delete_Red_16x16;
        }

        private void InitToolStripMenuVisibility(GridView gridView, ContextMenuStrip contextMenu,
            ToolStripMenuItem öffnenToolStripMenuItem, ToolStripMenuItem dateipfadÖffnenToolStripMenuItem, 
            ToolStripMenuItem teilenToolStripMenuItem, ToolStripMenuItem alsMailAnhangSendenToolStripMenuItem,
            ToolStripMenuItem dateiLöschenToolStripMenuItem, Func<Point> getMousePosition)
        {
            // The mouse position is converted to grid client coordinates. The result is true only
            // when it hits a row that is among the selected ones, so right-clicking outside the
            // selection hides all file items.
            Func<bool> isClickInSelectedRow = () =>
            {
                var point = getMousePosition.Invoke();
                var clickPoint = gridView.GridControl.PointToClient(point);

                var gridHitInfo = gridView.CalcHitInfo(clickPoint);
                return gridView.GetSelectedRows().Contains(gridHitInfo.RowHandle);
            };

            // Multi-file actions need at least one selected row under the click, and single-file
            // actions need exactly one. For example, with three rows selected, open and
            // open-folder are hidden while share, mail and delete stay visible.
            Func<bool> anyRowSelected = () => gridView.SelectedRowsCount > 0 && isClickInSelectedRow();
            Func<bool> singleRowSelected = () => gridView.SelectedRowsCount == 1 && isClickInSelectedRow();
            
            var visibilityDefinitions = new[]
            {
                new ToolStripVisibilityDefinition(öffnenToolStripMenuItem, singleRowSelected),
                new ToolStripVisibilityDefinition(dateipfadÖffnenToolStripMenuItem, singleRowSelected),

                new ToolStripVisibilityDefinition(teilenToolStripMenuItem, anyRowSelected),
                new ToolStripVisibilityDefinition(alsMailAnhangSendenToolStripMenuItem, anyRowSelected),
                new ToolStripVisibilityDefinition(dateiLöschenToolStripMenuItem, anyRowSelected)
            };

            // This initializer adds its own Opening handler to the menu, which cancels the opening
            // when no item qualifies.
            new ContextMenuVisibilityInitializer(contextMenu, visibilityDefinitions);
        }

        private void InitToolStripMenuCommands(GridView gridView, TechnDatenExplorerViewModel view,
            ToolStripMenuItem öffnenToolStripMenuItem, ToolStripMenuItem dateipfadÖffnenToolStripMenuItem,
            ToolStripMenuItem teilenToolStripMenuItem, ToolStripMenuItem alsMailAnhangSendenToolStripMenuItem,
            ToolStripMenuItem dateiLöschenToolStripMenuItem)
        {
            // Parameter for single-file commands: the row of the first selected handle, or of
            // handle 0 when nothing is selected.
            Func<object, object> getFocusedCommandParameter = _ =>
            {
                var selectedRows = gridView.GetSelectedRows();
                return gridView.GetRow(selectedRows.FirstOrDefault());
            };

            // Parameter for multi-file commands: every selected row cast to DateiInfo. The LINQ
            // sequence is deferred, so rows are read and cast only when the command enumerates it.
            Func<object, object> getFocusedCommandParameterArray = _ =>
            {
                return gridView.GetSelectedRows()
                    .Select(h => gridView.GetRow(h))
                    .Cast<DateiInfo>();
            };

            // Each initializer binds one menu item to a view-model command together with the
            // function that supplies its parameter.
            new ToolStripMenuItemCommandInitializer(öffnenToolStripMenuItem, view.ExecuteCommand, getFocusedCommandParameter);
            new ToolStripMenuItemCommandInitializer(dateipfadÖffnenToolStripMenuItem, view.OpenExplorerCommand, getFocusedCommandParameter);

            new ToolStripMenuItemCommandInitializer(teilenToolStripMenuItem, view.TeilenCommand, getFocusedCommandParameterArray);
            new ToolStripMenuItemCommandInitializer(alsMailAnhangSendenToolStripMenuItem, view.SendMailAnhangCommand, getFocusedCommandParameterArray);
            new ToolStripMenuItemCommandInitializer(dateiLöschenToolStripMenuItem, view.DeleteFileCommand, getFocusedCommandParameterArray);
        }
    }
}

/*
 * Builds the "Allgemein" and "Export" sections of a grid context menu. Every command is bound to
 * the same GridControl, and row deletion and clipboard paste also receive the policy factory.
 */
using DevExpress.XtraGrid;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.XtraGrid;
using System;
using System.Windows.Forms;
using System.Windows.Input;
using Core = VELVORA.Core;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddAllgemeineMenuItems(GridControl gridControl, Func<IPolicy> policy) : BaseAddMenuItems
    {
        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            contextMenu.AddSeparator("Allgemein");

            var grdSpungIstheimCmd = GridViewJumpToNewLine.CreateCommand(gridControl);
            var zeileLöschenCmd = GridViewZeileLöschen.CreateCommand(gridControl, policy);
            var clipboardCopy = ClipboardCopy.CreateCommand(gridControl);
            var clipboardPaste = ClipboardPaste.CreateCommand(gridControl, policy);

            var allExpandCmd = GridViewExpandAll.CreateCommand(gridControl);
            var collapseCmd = GridViewCollapseAll.CreateCommand(gridControl);

            var deleteSelection = GridViewDeleteSelection.CreateCommand(gridControl);

            // The order of menu entries is set here and does not follow the creation order above.
            // The jump-to-new-line and delete-selection entries get no icon.
            contextMenu.AddCommand(ClipboardCopy.Text, ClipboardCopy.Icon, clipboardCopy);
            contextMenu.AddCommand(ClipboardPaste.Text, ClipboardPaste.Icon, clipboardPaste);
            contextMenu.AddCommand(GridViewJumpToNewLine.Text, cmd: grdSpungIstheimCmd);
            contextMenu.AddCommand(GridViewZeileLöschen.Text, GridViewZeileLöschen.Icon, cmd: zeileLöschenCmd);
            contextMenu.AddCommand(GridViewExpandAll.Text, GridViewExpandAll.Icon, cmd: allExpandCmd);
            contextMenu.AddCommand(GridViewCollapseAll.Text, GridViewCollapseAll.Icon, cmd: collapseCmd);
            contextMenu.AddCommand(GridViewDeleteSelection.Text, cmd: deleteSelection);

            contextMenu.AddSeparator("Export");

            // Export gets its own separator and is added last.
            var exportCmd = GridViewExportToExcel.CreateCommand(gridControl);
            contextMenu.AddCommand(GridViewExportToExcel.Text, GridViewExportToExcel.Icon, exportCmd);


            // Returned in the same order as the menu entries.
            return [clipboardCopy, clipboardPaste, grdSpungIstheimCmd, zeileLöschenCmd, allExpandCmd, collapseCmd, deleteSelection, exportCmd];
        }
    }
}

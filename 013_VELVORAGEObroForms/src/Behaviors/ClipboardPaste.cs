/*
 * Paste command that sends Ctrl+V as a keystroke to the focused control. For a DevExpress
 * GridControl it is enabled only when the focused GridView allows pasting and, if a policy
 * provider is given, that policy permits adding.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Export;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class ClipboardPaste
    {
        public static string Text => "Einf\u00fcgen (Strg+V)";

        public static Bitmap Icon => Icons16.Paste_16x16;

        public static ICommand CreateCommand(Control control = null, Func<IPolicy> policy = null)
        {
            // A missing control, or one that is not a GridControl, switches the grid checks off,
            // so CanPaste returns true.
            var gridControl = control as GridControl;
            var cmd = new ClipboardPaste();
            return new DefaultCommand(o => SendKeys.Send("^V"), o => cmd.CanPaste(policy, gridControl));
        }

        public bool CanPaste(Func<IPolicy> policy, GridControl gridControl)
        {
            if (gridControl == null)
            {
                return true;
            }
            if (!IsPasteAllowed(gridControl))
            {
                return false;
            }
            if (policy == null)
            {
                return true;
            }
            // Hands the policy check to GridViewZeileLöschen.VerifyPolicy, asking the policy for
            // AllowAdd.
            if (GridViewZeileLöschen.VerifyPolicy(gridControl, policy,
                (p, _) => p.AllowAdd(), true))
            {
                return true;
            }
            return false;
        }

        private bool IsPasteAllowed(GridControl gridControl)
        {
            var gridView = gridControl.FocusedView as GridView;
            // A focused view other than GridView, or a paste mode of None, rejects pasting before
            // any policy is consulted.
            return gridView != null && gridView.OptionsClipboard.PasteMode != PasteMode.None;
        }
    }
}

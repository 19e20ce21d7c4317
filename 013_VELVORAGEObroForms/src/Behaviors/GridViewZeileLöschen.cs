using System;
using System.Drawing;
using System.Windows.Input;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class GridViewZeileLöschen
    {
        public static string Text => "Zeile löschen";

        public static Bitmap Icon => Icons16.Delete_Red_16x16;

        /// <summary>
        /// Deletes the focused row of the focused view, where the view allows deleting and the
        /// policy lets the row go.
        /// </summary>
        public static ICommand CreateCommand(GridControl gridControl, Func<IPolicy> policy)
        {
            return new DefaultCommand(o =>
            {
                var gridView = (GridView)gridControl.FocusedView;
                gridView.DeleteRow(gridView.FocusedRowHandle);
            }, o => CanDelete(gridControl, policy));
        }

        /// <summary>
        /// Asks the policy about the focused row of the focused view; without a policy the answer
        /// is defaultValue.
        /// </summary>
        public static bool VerifyPolicy(GridControl gridControl, Func<IPolicy> policy, Func<IPolicy, object, bool> verify, bool defaultValue)
        {
            var currentPolicy = policy?.Invoke();
            if (currentPolicy == null)
            {
                return defaultValue;
            }
            return verify(currentPolicy, (gridControl.FocusedView as GridView)?.GetFocusedRow());
        }

        private static bool CanDelete(GridControl gridControl, Func<IPolicy> policy)
        {
            return gridControl.FocusedView is GridView gridView
                && gridView.IsValidRowHandle(gridView.FocusedRowHandle)
                && !gridView.OptionsBehavior.ReadOnly
                && gridView.OptionsBehavior.AllowDeleteRows != DefaultBoolean.False
                && VerifyPolicy(gridControl, policy, (p, row) => p.IsDeletable(row), true);
        }
    }
}

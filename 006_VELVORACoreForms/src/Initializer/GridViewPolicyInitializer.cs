/*
 * Applies a policy manager's rules to a grid view. Read-only cells go through
 * ReadonlyCellInitializer, row deletion through the RowDeleting event, and adding rows through
 * SetAllowAddRows, which callers invoke with a row so its policy can be looked up.
 */
using VELVORA.Core.Contracts;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewPolicyInitializer
    {
        private readonly GridView gridView1;
        private readonly IPolicyManager policyManager;

        public GridViewPolicyInitializer(GridView gridView1, IPolicyManager policyManager)
        {
            this.policyManager = policyManager;
            this.gridView1 = gridView1;

            // The initializer is not stored; it is only constructed with the same view and policy
            // manager.
            new ReadonlyCellInitializer(gridView1, policyManager);

            // A row can be deleted only when its policy allows it; a row with no policy
            // cannot be deleted.
            gridView1.RowDeleting += (_, e) => e.Cancel = !(policyManager.GetPolicyBy(e.Row)?.IsDeletable(e.Row) ?? false);
        }

        public void SetAllowAddRows(object row)
        {
            // A read-only view never allows adding. Otherwise a policy must exist for the given
            // row and that policy must allow adding.
            bool allowAddRows = !gridView1.OptionsBehavior.ReadOnly;
            if (allowAddRows)
            {
                var policy = policyManager.GetPolicyBy(row);
                allowAddRows = policy != null && policy.AllowAdd();
            }
            // The new-item row is shown at the bottom only when adding is allowed, so the two
            // settings always agree.
            gridView1.OptionsBehavior.AllowAddRows = allowAddRows ? DefaultBoolean.True : DefaultBoolean.False;
            gridView1.OptionsView.NewItemRowPosition = allowAddRows ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
        }
    }
}

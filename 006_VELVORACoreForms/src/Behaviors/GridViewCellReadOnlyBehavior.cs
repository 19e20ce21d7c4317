/*
 * Disables grid cells according to an IReadonlyBehavior for the row type. A DisabledCellBehavior
 * is attached to the view. For each cell it processes, the record id is mapped to a row handle,
 * the row object is cast to TRowItem, and IsReadOnly is asked with the field name. A null row
 * leaves the cell's disabled flag unchanged.
 */
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Behaviors.Common;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Behaviors;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridViewCellReadOnlyBehavior<TRowItem>
        where TRowItem : class
    {
        private readonly IReadonlyBehavior<TRowItem> readonlyBehavior;

        public GridViewCellReadOnlyBehavior(GridView view, BehaviorManager behaviorManager, IReadonlyBehavior<TRowItem> readonlyBehavior)
        {
            behaviorManager.Attach<DisabledCellBehavior>(view, behavior =>
            {
                behavior.ProcessingCell += Behavior_ProcessingCell;
            });
            this.readonlyBehavior = readonlyBehavior;
        }

        private void Behavior_ProcessingCell(object sender, ProcessCellEventArgs e)
        {
            var gridView = (GridView)e.Source;
            var rowIndex = gridView.GetRowHandle(e.RecordId);

            // This is a direct cast, so a row object of another type throws instead of being
            // skipped.
            var rowItem = (TRowItem)gridView.GetRow(rowIndex);
            if (rowItem != null)
            {
                e.Disabled = readonlyBehavior.IsReadOnly(e.FieldName, rowItem);
            }
        }
    }
}

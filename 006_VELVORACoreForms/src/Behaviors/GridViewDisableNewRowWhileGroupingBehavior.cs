/*
 * Turns off the grid's new-item row while any column is grouped and restores the original position
 * when grouping is removed. The position in effect at construction is kept so it can be put back.
 * The check runs on each EndGrouping event. Dispose detaches the handler and drops the view
 * reference.
 */
using System;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Behaviors
{
    /// <summary>
    /// Disable new row while grouping
    /// </summary>
    public class GridViewDisableNewRowWhileGroupingBehavior : IDisposable
    {
        private GridView view;
        private readonly DevExpress.XtraGrid.Views.Grid.NewItemRowPosition newItemRowPosition;
        private bool disposed;

        public GridViewDisableNewRowWhileGroupingBehavior(GridView view)
        {
            this.view = view;
            // This value is captured once, so a later change to NewItemRowPosition made elsewhere
            // is overwritten by the next EndGrouping.
            newItemRowPosition = view.OptionsView.NewItemRowPosition;

            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            view.EndGrouping += View_EndGrouping;
        }

        private void UnsubscribeEvents()
        {
            view.EndGrouping -= View_EndGrouping;
        }

        private void View_EndGrouping(object sender, EventArgs e)
        {
            // With one grouped column the new row is hidden (None); once the grouped count drops
            // back to 0, the captured position comes back.
            view.OptionsView.NewItemRowPosition = IsGroupingEnabled() ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None : newItemRowPosition;
        }

        private bool IsGroupingEnabled()
        {
            return view.GroupedColumns.Count != 0;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribing happens only on an explicit Dispose; the finalizer path merely sets the
        /// flag, and a second Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                UnsubscribeEvents();
                view = null;
            }
            disposed = true;
        }

        ~GridViewDisableNewRowWhileGroupingBehavior()
        {
            Dispose(disposing: false);
        }
    }
}

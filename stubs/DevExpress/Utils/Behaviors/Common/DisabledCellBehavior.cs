// Stand-in for DevExpress (DevExpress.Utils.Behaviors.Common.DisabledCellBehavior): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Utils.Behaviors.Common;

public class DisabledCellBehavior : Behavior {
    /// <summary>Asks ProcessingCell before a cell of the view is edited and keeps disabled cells from editing.</summary>
    protected internal override void Attach(object target) {
        if (!(target is ColumnView view)) return;
        view.ShowingEditor += (s, e) => { var args = new ProcessCellEventArgs { Source = view, RecordId = view.FocusedRowHandle, FieldName = view.FocusedColumn?.FieldName }; ProcessingCell?.Invoke(this, args); if (args.Disabled) e.Cancel = true; };
    }
    public event EventHandler<ProcessCellEventArgs> ProcessingCell;
}

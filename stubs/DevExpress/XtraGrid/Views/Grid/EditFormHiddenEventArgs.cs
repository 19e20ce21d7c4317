// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

/// <summary>Raised after the edit form of a row closed, with the way it was closed.</summary>
public class EditFormHiddenEventArgs : EventArgs {
    public EditFormHiddenEventArgs(int rowHandle, EditFormResult result, Control bindableControls) { RowHandle = rowHandle; Result = result; BindableControls = bindableControls; }
    public int RowHandle { get; }
    public EditFormResult Result { get; }
    public Control BindableControls { get; }
}

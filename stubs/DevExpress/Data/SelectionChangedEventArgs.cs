// Stand-in for DevExpress (DevExpress.Data.SelectionChangedEventArgs): plain Windows Forms, no look and feel of its own.
using System.ComponentModel;

namespace DevExpress.Data;

public class SelectionChangedEventArgs : EventArgs {
    public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, GridControlInvalidRowHandle) { }
    public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
    const int GridControlInvalidRowHandle = -2147483648;
    public CollectionChangeAction Action { get; }
    public int ControllerRow { get; }
}

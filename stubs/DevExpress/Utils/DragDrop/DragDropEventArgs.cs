// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragDropEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public class DragDropEventArgs : EventArgs {
    public DragDropEventArgs(object source, object target, object data, Point location) { Source = source; Target = target; Data = data; Location = location; }
    public object Source { get; }
    public object Target { get; }
    public object Data { get; }
    public Point Location { get; }
    public InsertType InsertType { get; set; }
    public DragDropActions Action { get; set; }
    public bool Handled { get; set; }
}

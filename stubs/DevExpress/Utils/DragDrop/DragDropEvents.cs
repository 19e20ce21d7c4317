// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragDropEvents): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public class DragDropEvents : Component {
    public event DragOverEventHandler DragOver;
    public event DragDropEventHandler DragDrop;
    public DragDropEvents() { }
    public DragDropEvents(IContainer container) { container.Add(this); }
    internal void RaiseDragOver(object sender, DragOverEventArgs e) => DragOver?.Invoke(sender, e);
    internal void RaiseDragDrop(DragDropEventArgs e) => DragDrop?.Invoke(e.Source, e);
}

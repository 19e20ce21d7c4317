// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragDropBehavior): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Behaviors;

namespace DevExpress.Utils.DragDrop;

/// <summary>Lets the rows of a grid view be dragged and dropped; DragOver and DragDrop of the events tell the handlers.</summary>
public class DragDropBehavior : Behavior {
    public Type SourceType { get; private set; }
    public bool PreviewVisible { get; set; }
    public bool InsertIndicatorVisible { get; set; }
    public bool AllowDrop { get; set; }
    public bool AllowDrag { get; set; }
    public DragDropEvents Events { get; private set; }
    public static DragDropBehavior Create(Type sourceType, bool previewVisible, bool insertIndicatorVisible, bool allowDrop, bool allowDrag, DragDropEvents events) =>
        new DragDropBehavior { SourceType = sourceType, PreviewVisible = previewVisible, InsertIndicatorVisible = insertIndicatorVisible, AllowDrop = allowDrop, AllowDrag = allowDrag, Events = events };
    /// <summary>
    /// This stub draws no drag preview or insert indicator, ignoring PreviewVisible and
    /// InsertIndicatorVisible, and reports each drop as a move with this view as both source and
    /// target; DevExpress draws both and can name another control as the source.
    /// </summary>
    protected internal override void Attach(object target) {
        if (!(target is DevExpress.XtraGrid.Views.Grid.GridView view)) return;
        Point down = Point.Empty;
        void Hook() {
            var grid = view.GridControl;
            if (grid == null) return;
            grid.AllowDrop = AllowDrop;
            view.MouseDown += (s, e) => down = e.Button == MouseButtons.Left ? e.Location : Point.Empty;
            view.MouseMove += (s, e) => {
                if (!AllowDrag || down == Point.Empty || Math.Abs(e.X - down.X) + Math.Abs(e.Y - down.Y) < SystemInformation.DragSize.Width) return;
                down = Point.Empty;
                var rows = view.GetSelectedRows();
                if (rows.Length > 0) grid.DoDragDrop(new DataObject(typeof(int[]).FullName, rows), DragDropEffects.Move);
            };
            grid.DragOver += (s, e) => { var args = new DragOverEventArgs(); Events?.RaiseDragOver(view, args); e.Effect = args.Action == DragDropActions.None ? DragDropEffects.None : DragDropEffects.Move; };
            grid.DragDrop += (s, e) => Events?.RaiseDragDrop(new DragDropEventArgs(view, view, e.Data.GetData(typeof(int[]).FullName), grid.PointToClient(new Point(e.X, e.Y))) { Action = DragDropActions.Move });
        }
        if (view.GridControl != null) Hook(); else view.DataSourceChanged += OnFirstData;
        void OnFirstData(object s, EventArgs e) { view.DataSourceChanged -= OnFirstData; Hook(); }
    }
}

// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.DocumentCancelEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

public class DocumentCancelEventArgs : CancelEventArgs {
    public DocumentCancelEventArgs(BaseDocument document) { Document = document; }
    public BaseDocument Document { get; }
}

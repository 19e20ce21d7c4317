// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

public class DocumentEventArgs : EventArgs {
    public DocumentEventArgs(BaseDocument document) { Document = document; }
    public BaseDocument Document { get; }
}

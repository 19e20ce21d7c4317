// Stand-in for DevExpress (DevExpress.XtraPrinting.PrintingSystem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

public class PrintingSystem : PrintingSystemBase {
    public PrintPreviewFormEx PreviewFormEx { get; } = new PrintPreviewFormEx();
}

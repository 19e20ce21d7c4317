// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedViewDocumentProperties): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed;

public class TabbedViewDocumentProperties {
    public bool UseFormIconAsDocumentImage { get; set; }
}

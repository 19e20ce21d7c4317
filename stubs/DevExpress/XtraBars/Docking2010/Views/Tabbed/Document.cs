// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.Tabbed.Document): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed;

public class Document : BaseDocument {
}

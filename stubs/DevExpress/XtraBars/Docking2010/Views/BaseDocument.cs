// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.BaseDocument): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

public class BaseDocument {
    public Form Form { get; set; }
}

// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.DockingViewStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

public enum DockingViewStyle { Default, Classic, Light }

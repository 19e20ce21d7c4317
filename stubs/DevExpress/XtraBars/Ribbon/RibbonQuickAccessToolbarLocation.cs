// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

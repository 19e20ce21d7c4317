// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonControlStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, OfficeUniversal }

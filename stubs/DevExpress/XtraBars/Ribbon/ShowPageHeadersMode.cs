// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.ShowPageHeadersMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }

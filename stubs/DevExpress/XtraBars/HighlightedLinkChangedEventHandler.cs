// Stand-in for DevExpress (DevExpress.XtraBars.HighlightedLinkChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);

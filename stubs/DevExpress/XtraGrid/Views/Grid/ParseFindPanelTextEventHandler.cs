// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ParseFindPanelTextEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public delegate void ParseFindPanelTextEventHandler(object sender, ParseFindPanelTextEventArgs e);

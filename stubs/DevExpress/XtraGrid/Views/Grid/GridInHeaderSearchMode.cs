// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public enum GridInHeaderSearchMode { Default, Disabled, TextFilter, TextSearch }

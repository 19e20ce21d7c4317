// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

[Flags]
public enum ScrollStyleFlags {
    None = 0, LiveVertScroll = 1, LiveHorzScroll = 2
}

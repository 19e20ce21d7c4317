// Stand-in for DevExpress: keeps the namespace DevExpress.XtraGrid.Views.Grid.Event, which the code imports without using a type of it.

namespace DevExpress.XtraGrid.Views.Grid.Event;

internal static class NamespaceMarker {
}

// Stand-in for DevExpress: keeps the namespace DevExpress.Data.PivotGrid, which the code imports without using a type of it.

namespace DevExpress.Data.PivotGrid;

internal static class NamespaceMarker {
}

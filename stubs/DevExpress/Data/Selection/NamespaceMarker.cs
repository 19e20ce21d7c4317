// Stand-in for DevExpress: keeps the namespace DevExpress.Data.Selection, which the code imports without using a type of it.

namespace DevExpress.Data.Selection;

internal static class NamespaceMarker {
}

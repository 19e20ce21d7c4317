// Stand-in for DevExpress: keeps the namespace DevExpress.Helpers, which the code imports without using a type of it.

namespace DevExpress.Helpers;

internal static class NamespaceMarker {
}

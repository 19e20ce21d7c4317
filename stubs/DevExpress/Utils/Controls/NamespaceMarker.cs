// Stand-in for DevExpress: keeps the namespace DevExpress.Utils.Controls, which the code imports without using a type of it.

namespace DevExpress.Utils.Controls;

internal static class NamespaceMarker {
}

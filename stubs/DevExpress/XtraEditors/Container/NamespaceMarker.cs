// Stand-in for DevExpress: keeps the namespace DevExpress.XtraEditors.Container, which the code imports without using a type of it.

namespace DevExpress.XtraEditors.Container;

internal static class NamespaceMarker {
}

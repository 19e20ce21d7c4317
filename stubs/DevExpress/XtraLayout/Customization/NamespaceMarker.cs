// Stand-in for DevExpress: keeps the namespace DevExpress.XtraLayout.Customization, which the code imports without using a type of it.

namespace DevExpress.XtraLayout.Customization;

internal static class NamespaceMarker {
}

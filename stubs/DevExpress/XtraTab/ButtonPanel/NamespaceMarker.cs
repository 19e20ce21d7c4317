// Stand-in for DevExpress: keeps the namespace DevExpress.XtraTab.ButtonPanel, which the code imports without using a type of it.

namespace DevExpress.XtraTab.ButtonPanel;

internal static class NamespaceMarker {
}

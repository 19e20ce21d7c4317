// Stand-in for DevExpress: keeps the namespace DevExpress.XtraBars.Ribbon.Gallery, which the code imports without using a type of it.

namespace DevExpress.XtraBars.Ribbon.Gallery;

internal static class NamespaceMarker {
}

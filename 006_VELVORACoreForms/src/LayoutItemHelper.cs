/*
 * Extension that maps a bool to Always or Never layout visibility.
 */
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace VELVORA.Core.Forms
{
    public static class LayoutItemHelper
    {
        public static void SetVisible(this BaseLayoutItem item, bool visible)
        {
            item.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
        }
    }
}

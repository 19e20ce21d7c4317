// Stand-in for DevExpress (DevExpress.XtraNavBar.ViewInfo.ExplorerBarNavGroupPainter): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar.ViewInfo;

public class ExplorerBarNavGroupPainter {
    /// <summary>Places the footer of a group at the bottom of its bounds; the stand-in draws no footer, so it is empty.</summary>
    public void CalcFooterBounds(NavGroupInfoArgs info, Rectangle bounds, Size footerSize) {
        info.FooterBounds = new Rectangle(bounds.Left, bounds.Bottom, bounds.Width, footerSize.Height);
    }
}

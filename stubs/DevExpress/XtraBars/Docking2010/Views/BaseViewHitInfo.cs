// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.BaseViewHitInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

/// <summary>What lies under a point of the document manager's client area; the stand-in shows no tab headers.</summary>
public class BaseViewHitInfo {
    public BaseViewHitInfo(Point point, BaseDocument document) { HitPoint = point; Document = document; }
    public Point HitPoint { get; }
    public BaseDocument Document { get; }
    public BaseViewHitInfoInfo Info { get; } = new BaseViewHitInfoInfo();
    public class BaseViewHitInfoInfo {
        public bool InHeader { get; internal set; }
    }
}

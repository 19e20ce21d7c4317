// Stand-in for DevExpress (DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.ViewInfo;

public class BaseEditViewInfo {
    public Rectangle Bounds { get; set; }
    public ObjectState State { get; set; }
    public void CalcViewInfo(Graphics g) { }
    public Size CalcBestFit(Graphics g) => Bounds.Size;
}

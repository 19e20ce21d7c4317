// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors.ButtonsPanelControl;

public class ButtonImageOptions {
    public Image Image { get; set; }
    public Size SvgImageSize { get; set; }
}

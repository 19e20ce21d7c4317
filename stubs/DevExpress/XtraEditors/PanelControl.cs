// Stand-in for DevExpress (DevExpress.XtraEditors.PanelControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors;

public class PanelControl : Panel, ISupportInitialize {
    public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    public void BeginInit() { }
    public void EndInit() { }
    public new BorderStyles BorderStyle { get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; set => base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
}

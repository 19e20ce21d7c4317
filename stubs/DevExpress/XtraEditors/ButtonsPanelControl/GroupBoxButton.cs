// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.XtraEditors.ButtonsPanelControl;

public class GroupBoxButton : IBaseButton {
    public GroupBoxButton() { }
    public GroupBoxButton(string caption, bool useCaption, ButtonImageOptions imageOptions, ButtonStyle style, string toolTip, int width, bool enabled, SuperToolTip superTip, bool visible, bool isChecked, bool useImage, object tag, int groupIndex) {
        Caption = caption; UseCaption = useCaption; ImageOptions = imageOptions ?? new ButtonImageOptions(); Style = style; ToolTip = toolTip; Width = width;
        Enabled = enabled; SuperTip = superTip; Visible = visible; Checked = isChecked; UseImage = useImage; Tag = tag; GroupIndex = groupIndex;
    }
    public string Caption { get; set; }
    public bool UseCaption { get; set; } = true;
    public ButtonImageOptions ImageOptions { get; set; } = new ButtonImageOptions();
    public ButtonStyle Style { get; set; }
    public string ToolTip { get; set; }
    public int Width { get; set; } = -1;
    public bool Enabled { get; set; } = true;
    public SuperToolTip SuperTip { get; set; }
    public bool Visible { get; set; } = true;
    public bool Checked { get; set; }
    public bool UseImage { get; set; } = true;
    public object Tag { get; set; }
    public int GroupIndex { get; set; } = -1;
}

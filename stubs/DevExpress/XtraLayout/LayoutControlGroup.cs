// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutControlGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class LayoutControlGroup : LayoutGroup {
    public DevExpress.XtraLayout.Utils.LayoutMode LayoutMode { get; set; }
    public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
    public bool ExpandOnDoubleClick { get; set; }
    public DevExpress.XtraLayout.Utils.LayoutType DefaultLayoutType { get; set; }
    public bool ShowTabPageCloseButton { get; set; }
    /// <summary>The buttons of the group header; the stand-in draws no header, so they are kept but not shown.</summary>
    public DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection();
    public event DevExpress.XtraEditors.ButtonPanel.BaseButtonEventHandler CustomButtonClick;
    /// <summary>Adds an item for the control below the group's items.</summary>
    public LayoutControlItem AddItem(string text, Control control) { var item = new LayoutControlItem { Name = text, Text = text, Control = control, Size = new Size(Width, control.Height + 4) }; Insert(item, null, DevExpress.XtraLayout.Utils.InsertType.Bottom); Owner?.PerformLayout(); return item; }
    public DevExpress.Utils.GroupElementLocation HeaderButtonsLocation { get; set; }
    /// <summary>Adds an item for the control beside another item of the group, moving the items behind it aside.</summary>
    public LayoutControlItem AddItem(string text, Control control, BaseLayoutItem baseItem, DevExpress.XtraLayout.Utils.InsertType insertType) { var item = new LayoutControlItem { Name = text, Text = text, Control = control, Size = new Size(baseItem?.Size.Width ?? Width, control.Height + 4) }; Insert(item, baseItem, insertType); Owner?.PerformLayout(); return item; }
}

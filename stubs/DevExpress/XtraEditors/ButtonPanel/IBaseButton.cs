// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonPanel.IBaseButton): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors.ButtonPanel;

public interface IBaseButton {
    string Caption { get; }
    bool Visible { get; }
    bool Enabled { get; }
}

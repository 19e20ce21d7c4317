// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonPanel.BaseButtonEventArgs): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors.ButtonPanel;

public class BaseButtonEventArgs : EventArgs {
    public BaseButtonEventArgs(IBaseButton button) { Button = button; }
    public IBaseButton Button { get; }
}

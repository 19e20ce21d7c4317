// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonPanel.BaseButtonEventHandler): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors.ButtonPanel;

public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);

// Stand-in for DevExpress (DevExpress.XtraEditors.BaseContainerValidateEditorEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

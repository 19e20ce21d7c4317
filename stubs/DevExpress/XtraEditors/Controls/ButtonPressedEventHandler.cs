// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ButtonPressedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

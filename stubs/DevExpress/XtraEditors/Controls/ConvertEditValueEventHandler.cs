// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

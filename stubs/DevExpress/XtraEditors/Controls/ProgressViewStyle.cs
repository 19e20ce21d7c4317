// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ProgressViewStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum ProgressViewStyle { Broken, Solid }

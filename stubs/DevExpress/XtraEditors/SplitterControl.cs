// Stand-in for DevExpress (DevExpress.XtraEditors.SplitterControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class SplitterControl : Splitter {
}

// Stand-in for DevExpress (DevExpress.XtraEditors.IStyleController): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public interface IStyleController {
}

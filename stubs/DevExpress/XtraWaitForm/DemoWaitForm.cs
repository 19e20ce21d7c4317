// Stand-in for DevExpress (DevExpress.XtraWaitForm.DemoWaitForm): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWaitForm;

public class DemoWaitForm : WaitForm {
}

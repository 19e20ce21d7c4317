// Stand-in for DevExpress (DevExpress.XtraSplashForm.SplashFormBase): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashForm;

public class SplashFormBase : XtraForm {
}

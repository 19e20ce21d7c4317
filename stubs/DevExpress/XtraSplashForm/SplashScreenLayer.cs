// Stand-in for DevExpress (DevExpress.XtraSplashForm.SplashScreenLayer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSplashForm;

public class SplashScreenLayer : Form {
}

// Stand-in for DevExpress (DevExpress.XtraSplashScreen.SplashFormStartPosition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSplashScreen;

public enum SplashFormStartPosition {
    Default, Manual
}

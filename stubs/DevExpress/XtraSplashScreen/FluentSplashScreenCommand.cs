// Stand-in for DevExpress (DevExpress.XtraSplashScreen.FluentSplashScreenCommand): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSplashScreen;

public enum FluentSplashScreenCommand {
    Update
}

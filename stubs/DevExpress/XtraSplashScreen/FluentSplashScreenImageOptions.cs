// Stand-in for DevExpress (DevExpress.XtraSplashScreen.FluentSplashScreenImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSplashScreen;

public class FluentSplashScreenImageOptions {
    public Image Image { get; set; }
}

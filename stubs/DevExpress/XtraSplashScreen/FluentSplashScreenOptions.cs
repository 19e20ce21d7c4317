// Stand-in for DevExpress (DevExpress.XtraSplashScreen.FluentSplashScreenOptions): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraSplashScreen;

public class FluentSplashScreenOptions {
    public string Subtitle { get; set; }
    public string LeftFooter { get; set; }
    public string RightFooter { get; set; }
    /// <summary>
    /// The splash form in this stub ignores the appearances, Opacity and LoadingIndicatorType,
    /// which DevExpress applies.
    /// </summary>
    public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
    public AppearanceObject AppearanceLeftFooter { get; } = new AppearanceObject();
    public AppearanceObject AppearanceRightFooter { get; } = new AppearanceObject();
    public FluentLoadingIndicatorType LoadingIndicatorType { get; set; }
    public Color OpacityColor { get; set; }
    public int Opacity { get; set; }
    public FluentSplashScreenImageOptions LogoImageOptions { get; } = new FluentSplashScreenImageOptions();
}

// Stand-in for DevExpress (DevExpress.XtraSplashScreen.FluentLoadingIndicatorType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSplashScreen;

public enum FluentLoadingIndicatorType {
    StylishBlock
}

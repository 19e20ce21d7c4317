/*
 * Wraps the DevExpress fluent splash screen. Show opens it only when no splash form is visible,
 * and Hide closes it only when one is. SetText keeps the status text in a field and sends it to an
 * open screen with an Update command, so text set before Show also appears as the first subtitle.
 */
namespace VELVORA.GEObüro.Forms
{
    using DevExpress.XtraSplashScreen;
    using System.Drawing;

    public class SplashScreen : VELVORA.Core.Contracts.ISplashScreen
    {
        private string statusText = "";

        private FluentSplashScreenOptions CreateOptions()
        {
            // Starts from the status options so that the current status text becomes the subtitle
            // as soon as the screen opens.
            FluentSplashScreenOptions options = CreateStatusOptions();
            options.AppearanceTitle.FontSizeDelta = 40;
            options.AppearanceRightFooter.FontSizeDelta = 3;
            options.LeftFooter = "";
            options.AppearanceLeftFooter.FontSizeDelta = 3;
            options.LoadingIndicatorType = FluentLoadingIndicatorType.StylishBlock;
            options.OpacityColor = Color.FromArgb(0, 173, 173);
            options.Opacity = 190;
            options.LogoImageOptions.Image = Ressource.Images.Trimble;
            options.RightFooter = "";
            return options;
        }

        public void Show()
        {
            if ((SplashScreenManager.Default == null) || (!SplashScreenManager.Default.IsSplashFormVisible))
            {
                SplashScreenManager.ShowFluentSplashScreen(CreateOptions());
            }
        }

        public void Hide()
        {
            if ((SplashScreenManager.Default != null) && SplashScreenManager.Default.IsSplashFormVisible)
            {
                SplashScreenManager.CloseForm();
            }
        }

        public void SetText(string text)
        {
            // Stored first so that a later Show picks up the text even if no screen is open yet.
            statusText = text;       
            Update();
        }

        private void Update()
        {
            FluentSplashScreenOptions options = CreateStatusOptions();
            // The update options carry only the Subtitle. With no default manager the call is
            // skipped and the text waits for the next Show.
            SplashScreenManager.Default?.SendCommand(FluentSplashScreenCommand.Update, options);
        }

        private FluentSplashScreenOptions CreateStatusOptions()
        {
            return new FluentSplashScreenOptions
            {
                Subtitle = statusText
            };
        }
    }
}

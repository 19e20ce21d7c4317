// Stand-in for DevExpress (DevExpress.XtraSplashScreen.FluentSplashScreenForm): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSplashScreen;

/// <summary>A borderless form with the logo, the subtitle and the footers.</summary>
internal class FluentSplashScreenForm : Form {
    readonly PictureBox logo = new PictureBox { Dock = DockStyle.Top, Height = 120, SizeMode = PictureBoxSizeMode.Zoom };
    readonly Label subtitle = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
    readonly Label footer = new Label { Dock = DockStyle.Bottom, Height = 20 };
    public FluentSplashScreenForm(FluentSplashScreenOptions options) {
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterScreen;
        ShowInTaskbar = false;
        Size = new Size(500, 300);
        BackColor = options.OpacityColor;
        Controls.AddRange(new Control[] { subtitle, footer, logo });
        logo.Image = options.LogoImageOptions.Image;
        Apply(options);
    }
    public void Apply(FluentSplashScreenOptions options) {
        subtitle.Text = options.Subtitle;
        footer.Text = (options.LeftFooter + " " + options.RightFooter).Trim();
    }
}

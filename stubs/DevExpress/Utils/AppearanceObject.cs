// Stand-in for DevExpress (DevExpress.Utils.AppearanceObject): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils;

public class AppearanceObject {
    public int FontSizeDelta { get; set; }
    public FontStyle FontStyleDelta { get; set; }
    public Color BackColor { get; set; }
    public Color BackColor2 { get; set; }
    public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
    public Color ForeColor { get; set; }
    public Color BorderColor { get; set; }
    public Font Font { get; set; } = Control.DefaultFont;
    public Image Image { get; set; }
    public AppearanceOptions Options { get; } = new AppearanceOptions();
    public TextOptions TextOptions { get; } = new TextOptions();
    /// <summary>Takes the colours and the font of another appearance.</summary>
    public void Assign(AppearanceObject source) { BackColor = source.BackColor; BackColor2 = source.BackColor2; ForeColor = source.ForeColor; BorderColor = source.BorderColor; Font = source.Font; }
    public Brush GetBackBrush(GraphicsCache cache) => cache.GetSolidBrush(BackColor);
    public Brush GetForeBrush(GraphicsCache cache) => cache.GetSolidBrush(ForeColor);
    /// <summary>
    /// This stub draws the text vertically centred and ignores TextOptions, while DevExpress
    /// applies them for alignment and wrapping.
    /// </summary>
    public void DrawString(GraphicsCache cache, string text, Rectangle bounds) => TextRenderer.DrawText(cache.Graphics, text, Font, bounds, ForeColor, TextFormatFlags.VerticalCenter);
}

// Stand-in for DevExpress (DevExpress.XtraPrinting.PrintPreviewFormEx): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>The preview window of a printing system: it shows the image bricks of the pages.</summary>
public class PrintPreviewFormEx : Form {
    readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
    public PrintPreviewFormEx() { Controls.Add(panel); Size = new Size(900, 700); Text = "Vorschau"; }
    internal void Show(PrintingSystemBase printingSystem) {
        panel.Controls.Clear();
        foreach (var page in printingSystem.Pages)
            foreach (var (brick, rect) in page.Bricks)
                if (brick is ImageBrick image && image.Image != null) panel.Controls.Add(new PictureBox { Image = image.Image, SizeMode = PictureBoxSizeMode.Zoom, Size = Size.Round(rect.Size) });
        ShowDialog();
    }
}

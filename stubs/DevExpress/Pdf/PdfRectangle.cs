// Stand-in for DevExpress (DevExpress.Pdf.PdfRectangle): a rectangle in page coordinates (points).
namespace DevExpress.Pdf;

public class PdfRectangle {
    public PdfRectangle(double left, double bottom, double right, double top) {
        Left = left;
        Bottom = bottom;
        Right = right;
        Top = top;
    }

    public double Left { get; }
    public double Bottom { get; }
    public double Right { get; }
    public double Top { get; }
}

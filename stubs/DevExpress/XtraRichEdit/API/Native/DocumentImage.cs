// Stand-in for DevExpress (DevExpress.XtraRichEdit.API.Native.DocumentImage): a picture in a document.
using DevExpress.Office.Utils;

namespace DevExpress.XtraRichEdit.API.Native;

public class DocumentImage {
    public DocumentImage(OfficeImage image) => Image = image;

    public OfficeImage Image { get; }
}

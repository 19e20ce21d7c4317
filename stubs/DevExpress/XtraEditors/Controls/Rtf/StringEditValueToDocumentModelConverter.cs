// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.Rtf.StringEditValueToDocumentModelConverter): reads an edit value into a document model with the Windows Forms rich text box.
using System.Text;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraEditors.Controls.Rtf;

public class StringEditValueToDocumentModelConverter {
    readonly DocumentFormat format;
    public StringEditValueToDocumentModelConverter(DocumentFormat format, Encoding encoding) { this.format = format; }
    /// <summary>Loads RTF as it is, plain text through a Windows Forms rich text box.</summary>
    public void ConvertToDocumentModel(DocumentModel model, object value) {
        if (format == DocumentFormat.Rtf) { model.Rtf = value as string ?? ""; return; }
        using (var box = new RichTextBox { Text = value as string ?? "" }) model.Rtf = box.Rtf;
    }
}

// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.Rtf.DocumentModelToStringConverter): writes a document model as an edit value with the Windows Forms rich text box.
using System.Text;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraEditors.Controls.Rtf;

public class DocumentModelToStringConverter {
    readonly DocumentFormat format;
    public DocumentModelToStringConverter(DocumentFormat format, Encoding encoding) { this.format = format; }
    /// <summary>The RTF as it is, or its text read by a Windows Forms rich text box.</summary>
    public object ConvertToEditValue(DocumentModel model) {
        if (format == DocumentFormat.Rtf) return model.Rtf;
        using (var box = new RichTextBox { Rtf = model.Rtf }) return box.Text;
    }
}

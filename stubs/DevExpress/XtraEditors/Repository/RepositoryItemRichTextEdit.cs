// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraRichEdit;

namespace DevExpress.XtraEditors.Repository;

/// <summary>The settings of a rich text cell; the stand-in shows the text in a memo box.</summary>
public class RepositoryItemRichTextEdit : RepositoryItemMemoEdit {
    public DocumentFormat DocumentFormat { get; set; }
    public bool ShowCaretInReadOnly { get; set; } = true;
}

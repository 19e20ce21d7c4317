// Stand-in for DevExpress (DevExpress.XtraRichEdit.API.Native.DocumentRange): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraRichEdit.API.Native;

public class DocumentRange {
    internal DocumentRange(int start, int length) { Start = new DocumentPosition(start); End = new DocumentPosition(start + length); Length = length; }
    public DocumentPosition Start { get; }
    public DocumentPosition End { get; }
    public int Length { get; }
}

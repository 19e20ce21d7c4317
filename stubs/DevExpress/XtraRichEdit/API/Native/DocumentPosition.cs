// Stand-in for DevExpress (DevExpress.XtraRichEdit.API.Native.DocumentPosition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraRichEdit.API.Native;

/// <summary>A place in the document (the stand-in counts in characters of the RTF text); two positions are equal when they stand at the same place.</summary>
public class DocumentPosition {
    internal DocumentPosition(int offset) { Offset = offset; }
    internal int Offset { get; }
    public int ToInt() => Offset;
    public override bool Equals(object obj) => obj is DocumentPosition p && p.Offset == Offset;
    public override int GetHashCode() => Offset;
    public static bool operator ==(DocumentPosition a, DocumentPosition b) => a is null ? b is null : a.Equals(b);
    public static bool operator !=(DocumentPosition a, DocumentPosition b) => !(a == b);
}

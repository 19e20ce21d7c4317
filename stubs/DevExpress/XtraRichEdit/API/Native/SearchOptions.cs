// Stand-in for DevExpress (DevExpress.XtraRichEdit.API.Native.SearchOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraRichEdit.API.Native;

[Flags]
public enum SearchOptions {
    None = 0, CaseSensitive = 1, WholeWord = 2
}

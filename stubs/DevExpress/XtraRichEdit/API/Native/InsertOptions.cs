// Stand-in for DevExpress (DevExpress.XtraRichEdit.API.Native.InsertOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraRichEdit.API.Native;

public enum InsertOptions {
    KeepSourceFormatting, MatchDestinationFormatting, KeepTextOnly
}

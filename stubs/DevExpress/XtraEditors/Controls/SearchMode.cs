// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.SearchMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum SearchMode {
    Default,
    AutoSuggest
}

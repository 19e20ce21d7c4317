// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FindPanelParserKind): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public enum FindPanelParserKind {
    Default, And, Or, Custom
}

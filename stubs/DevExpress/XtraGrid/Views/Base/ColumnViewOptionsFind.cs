// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ColumnViewOptionsFind): plain Windows Forms, no look and feel of its own.
using DevExpress.Data.Filtering;

namespace DevExpress.XtraGrid.Views.Base;

public class ColumnViewOptionsFind {
    public DevExpress.Utils.DefaultBoolean AllowFindInExpandedDetails { get; set; }
    public string FindFilterColumns { get; set; } = "*";
    public FilterCondition Condition { get; set; }
    public FindPanelParserKind ParserKind { get; set; }
    public bool AlwaysVisible { get; set; }
    public bool AllowFindPanel { get; set; } = true;
    public T GetDefaultValue<T>(Func<ColumnViewOptionsFind, T> property) => property(new ColumnViewOptionsFind());
    public bool ShowCloseButton { get; set; } = true;
}

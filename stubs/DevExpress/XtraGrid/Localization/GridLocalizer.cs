// Stand-in for DevExpress (DevExpress.XtraGrid.Localization.GridLocalizer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Localization;

public class GridLocalizer {
    public static GridLocalizer Active { get; set; } = new GridLocalizer();
    public virtual string GetLocalizedString(GridStringId id) => id.ToString();
}

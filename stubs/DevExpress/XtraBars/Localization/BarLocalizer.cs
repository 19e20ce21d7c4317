// Stand-in for DevExpress (DevExpress.XtraBars.Localization.BarLocalizer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Localization;

/// <summary>The texts of the bars' own menus and dialogs; Active is the one in use.</summary>
public class BarLocalizer {
    public static BarLocalizer Active { get; set; } = new BarLocalizer();
    public virtual string Language => "English";
}

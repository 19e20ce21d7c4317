// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Layout.LayoutView): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout;

public class LayoutView : ColumnView {
    /// <summary>The smallest size of a card.</summary>
    public Size CardMinSize { get; set; }
    /// <summary>The card that the cards of the rows are made after.</summary>
    public LayoutViewCard TemplateCard { get; set; }
    public LayoutViewOptionsView OptionsView { get; } = new LayoutViewOptionsView();
}

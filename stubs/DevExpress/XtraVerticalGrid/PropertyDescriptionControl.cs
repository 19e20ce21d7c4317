// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PropertyDescriptionControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.XtraVerticalGrid;

/// <summary>Shows the name and description of the property selected in its property grid.</summary>
public class PropertyDescriptionControl : Label {
    PropertyGridControl propertyGrid;
    public PropertyGridControl PropertyGrid {
        get => propertyGrid;
        set {
            if (propertyGrid != null) propertyGrid.SelectedGridItemChanged -= ShowDescription;
            propertyGrid = value;
            if (value != null) propertyGrid.SelectedGridItemChanged += ShowDescription;
        }
    }
    public IStyleController StyleController { get; set; }
    void ShowDescription(object sender, SelectedGridItemChangedEventArgs e) => Text = e.NewSelection?.PropertyDescriptor == null ? "" : e.NewSelection.Label + Environment.NewLine + e.NewSelection.PropertyDescriptor.Description;
}

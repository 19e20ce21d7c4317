// Stand-in for DevExpress (DevExpress.UITemplates.Collection.Components.ItemsSelector): plain Windows Forms, no look and feel of its own.

namespace DevExpress.UITemplates.Collection.Components;

/// <summary>The settings that the template editors offering a choice of items share.</summary>
public static class ItemsSelector {
    public enum Size {
        Small,
        Medium,
        Large
    }
}

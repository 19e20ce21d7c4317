// Stand-in for DevExpress (DevExpress.PivotGrid.Internal.IPivotGridField): plain Windows Forms, no look and feel of its own.

namespace DevExpress.PivotGrid.Internal;

/// <summary>A field of a pivot grid.</summary>
public interface IPivotGridField {
    string FieldName { get; }
}

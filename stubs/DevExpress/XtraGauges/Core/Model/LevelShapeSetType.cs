// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.LevelShapeSetType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Model;

/// <summary>The shapes are not drawn; the designer sets them by number.</summary>
public enum LevelShapeSetType {
}

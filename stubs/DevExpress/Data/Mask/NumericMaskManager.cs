// Stand-in for DevExpress (DevExpress.Data.Mask.NumericMaskManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data.Mask;

/// <summary>Names the numeric mask kind in mask settings; the stand-in edits without masks.</summary>
public class NumericMaskManager {
}

// Stand-in for DevExpress (DevExpress.Data.PivotGrid.PivotSummaryDisplayType): plain Windows Forms, no look and feel of its own.
namespace DevExpress.Data.PivotGrid;

public enum PivotSummaryDisplayType {
    Default, AbsoluteVariation, PercentVariation, PercentOfColumn, PercentOfRow, PercentOfColumnGrandTotal, PercentOfRowGrandTotal, PercentOfGrandTotal, RankInColumnSmallestToLargest, RankInColumnLargestToSmallest, RankInRowSmallestToLargest, RankInRowLargestToSmallest, Index
}

// Stand-in for DevExpress (DevExpress.Data.PivotGrid.PivotSummaryType): plain Windows Forms, no look and feel of its own.
namespace DevExpress.Data.PivotGrid;

public enum PivotSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom }

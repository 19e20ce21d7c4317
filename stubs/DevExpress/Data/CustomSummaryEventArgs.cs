// Stand-in for DevExpress (DevExpress.Data.CustomSummaryEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public class CustomSummaryEventArgs : EventArgs {
    public CustomSummaryEventArgs(object item, CustomSummaryProcess summaryProcess, bool isTotalSummary, int groupRowHandle, object fieldValue) { Item = item; SummaryProcess = summaryProcess; IsTotalSummary = isTotalSummary; GroupRowHandle = groupRowHandle; FieldValue = fieldValue; }
    public object Item { get; }
    public CustomSummaryProcess SummaryProcess { get; }
    public bool IsTotalSummary { get; }
    public bool IsGroupSummary => !IsTotalSummary;
    public int GroupRowHandle { get; }
    public object FieldValue { get; }
    public object TotalValue { get; set; }
    public bool TotalValueReady { get; set; }
}

// Stand-in for DevExpress (DevExpress.Utils.Behaviors.Common.ProcessCellEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Behaviors.Common;

public class ProcessCellEventArgs : EventArgs {
    public object Source { get; set; }
    public int RecordId { get; set; }
    public string FieldName { get; set; }
    public bool Disabled { get; set; }
}

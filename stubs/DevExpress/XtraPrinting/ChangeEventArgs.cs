// Stand-in for DevExpress (DevExpress.XtraPrinting.ChangeEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

public class ChangeEventArgs : EventArgs {
    public ChangeEventArgs(string eventName) { EventName = eventName; }
    public string EventName { get; }
}

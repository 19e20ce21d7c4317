// Stand-in for DevExpress (DevExpress.XtraScheduler.Resource): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>A resource of the scheduler (a person, a vehicle, ...), with its custom fields.</summary>
public class Resource {
    public bool Visible { get; set; } = true;
    public Dictionary<string, object> CustomFields { get; } = new Dictionary<string, object>();
}

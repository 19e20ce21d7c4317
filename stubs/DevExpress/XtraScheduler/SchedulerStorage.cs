// Stand-in for DevExpress (DevExpress.XtraScheduler.SchedulerStorage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>The appointments and resources of a scheduler; here the resources only.</summary>
public class SchedulerStorage : Component {
    public ResourceStorage Resources { get; } = new ResourceStorage();
    public void BeginUpdate() { }
    public void EndUpdate() { }
}

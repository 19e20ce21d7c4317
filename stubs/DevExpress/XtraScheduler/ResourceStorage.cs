// Stand-in for DevExpress (DevExpress.XtraScheduler.ResourceStorage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>The resources of a scheduler storage.</summary>
public class ResourceStorage {
    public List<Resource> Items { get; } = new List<Resource>();
}

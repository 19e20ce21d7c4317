// Stand-in for the analytics client TrimbleInsights: what the context tracks on its own.
namespace TrimbleInsights;

public class AutoTrackingOptions {
    public bool ShouldTrackIp { get; set; }
    public bool ShouldTrackSession { get; set; }
    public int autoSyncInterval { get; set; }
}

// Stand-in for the analytics client TrimbleInsights: no analytics server is reached; events added
// and synced go nowhere.
using System.Threading.Tasks;
using TrimbleInsights.Interface;

namespace TrimbleInsights.WPF;

public class TrimbleInsightsContext {
    public TrimbleInsightsContext(string apiKey, string appName, string officeId, AutoTrackingOptions options, System.Windows.Application autoSyncApplication) {
    }

    public Task AddEventAsync(Event @event) => Task.CompletedTask;

    public Task SyncLogFile() => Task.CompletedTask;
}

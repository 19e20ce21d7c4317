// Stand-in for the analytics client TrimbleInsights: no analytics server is reached; events wait in
// the context and a sync hands them to nobody.
using System.Collections.Generic;
using System.Threading.Tasks;
using TrimbleInsights.Interface;

namespace TrimbleInsights.WPF;

public class TrimbleInsightsContext {
    readonly List<Event> pending = new List<Event>();

    public TrimbleInsightsContext(string apiKey, string appName, string officeId, AutoTrackingOptions options, System.Windows.Application autoSyncApplication) {
        ApiKey = apiKey;
        AppName = appName;
        OfficeId = officeId;
        Options = options;
    }

    public string ApiKey { get; }
    public string AppName { get; }
    public string OfficeId { get; }
    public AutoTrackingOptions Options { get; }

    /// <summary>Events added since the last sync.</summary>
    public IReadOnlyList<Event> PendingEvents => pending;

    public Task AddEventAsync(Event @event) {
        lock (pending) pending.Add(@event);
        return Task.CompletedTask;
    }

    public Task SyncLogFile() {
        lock (pending) pending.Clear();
        return Task.CompletedTask;
    }
}

/*
 * Turns log calls that carry analytics data into events sent through an insights context, which is
 * created once when NLog initializes the target. Instances come only from the two factory methods,
 * which differ in app name and key. When NLog closes the target, pending events are synced through
 * the context's log file.
 */
using VELVORA.Core.NLog;
using NLog;
using NLog.Targets;
using System.Threading.Tasks;
using TrimbleInsights;
using TrimbleInsights.Interface;
using TrimbleInsights.WPF;
using Application = System.Windows.Application;

namespace VELVORA.Core.Forms.NLog;

/// <summary>
/// NLog target that sends analytics events only for log events whose first parameter is
/// BrimetoAnalyticsLogData. Anything else completes without error.
/// </summary>
public class TrimbleAnalyticsTarget : AsyncTaskTarget
{
    /// <summary>
    /// Created in InitializeTarget; WriteAsyncTask and CloseTarget use it, so both depend on
    /// initialization having run.
    /// </summary>
    private TrimbleInsightsContext context;

    private string AppName { get; }

    private string ApiKey { get; }

    public static TrimbleAnalyticsTarget CreateDevelopTarget()
    {
        return new TrimbleAnalyticsTarget(
            appName: "your-app-name-dev",
            apiKey: "YOUR_DEVELOP_API_KEY");
    }

    public static TrimbleAnalyticsTarget CreateProductionTarget()
    {
        return new TrimbleAnalyticsTarget(
            appName: "your-app-name-prod",
            apiKey: "YOUR_PRODUCTION_API_KEY");
    }

    private TrimbleAnalyticsTarget(string appName, string apiKey)
    {
        this.AppName = appName;
        this.ApiKey = apiKey;
    }

    protected override void InitializeTarget()
    {
        base.InitializeTarget();

        CreateContext();
    }

    private void CreateContext()
    {
        // Repeated initialization reuses the existing context.
        if (this.context == null)
        {
            var options = CreateOptions();

            // The cast null selects the constructor overload that takes an Application, so no
            // application is given for auto sync.
            this.context = new TrimbleInsightsContext(ApiKey, AppName, BrimetoAnalyticsProperties.DefaultOfficeGUID,
                options, autoSyncApplication: (Application)null);
        }
    }

    private AutoTrackingOptions CreateOptions()
    {
        var ret = new AutoTrackingOptions
        {
            ShouldTrackIp = true,
            ShouldTrackSession = true,
            autoSyncInterval = 60
        };

        return ret;
    }

    protected override void CloseTarget()
    {
        base.CloseTarget();

        // CloseTarget is synchronous, so AsyncContext.Run blocks until the final sync completes.
        AsyncContext.Run(async () =>
        {
            await context.SyncLogFile();
        });
    }

    protected override Task WriteAsyncTask(LogEventInfo logEvent, System.Threading.CancellationToken cancellationToken)
    {
        // Checked before reading Parameters[0], so plain messages without parameters are dropped.
        if (logEvent.Parameters.Length == 0)
        {
            return Task.CompletedTask;
        }

        if (logEvent.Parameters[0] is not BrimetoAnalyticsLogData data)
        {
            return Task.CompletedTask;
        }

        // silently ignore missing group and event properties
        if (data.GroupName == null || data.EventName == null)
        {
            return Task.CompletedTask;
        }

        var @event = CreateEvent(data);

        // The returned task is the context's add operation, so NLog's async queue waits on it.
        return context.AddEventAsync(@event);
    }

    private Event CreateEvent(BrimetoAnalyticsLogData data)
    {
        // Additional properties are sent as the data object's JSON form.
        var properties = data.GetPropertiesInJsonFormat();

        return new Event
        {
            GroupName = data.GroupName,
            EventName = data.EventName,
            AdditionalProperties = properties
        };
    }
}

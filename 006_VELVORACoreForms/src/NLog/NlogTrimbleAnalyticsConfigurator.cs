/*
 * Hooks an analytics target into NLog's active configuration, creating an empty configuration
 * first when none exists, and fills the shared default version, office and computer values before
 * anything is logged. The new rule passes only Info-level events, and its filter keeps just those
 * whose formatted message starts with BrimetoAnalyticsLogData.Name.
 */
using System.Reflection;
using NLog;
using NLog.Config;
using NLog.Filters;

namespace VELVORA.Core.Forms.NLog
{
    public class NlogTrimbleAnalyticsConfigurator
    {
        public static void ConfigurationForTrimbleAnalytics(TrimbleAnalyticsTarget target, string computerId, string büroName)
        {
            if( LogManager.Configuration == null )
            {
                LogManager.Configuration = new LoggingConfiguration();
            }

            // prepare properties
            var version = Assembly.GetEntryAssembly()
                .GetName()
                .Version.ToString();
            Core.NLog.BrimetoAnalyticsProperties.DefaultVersion = version;
            // Office and computer identifiers are stored as Sha256.ToHash results, not as given.
            Core.NLog.BrimetoAnalyticsProperties.DefaultOfficeGUID = Core.Security.Sha256.ToHash( büroName );
            Core.NLog.BrimetoAnalyticsProperties.DefaultComputerGUID = Core.Security.Sha256.ToHash( computerId );

            // create target
            target.Name = nameof(TrimbleAnalyticsTarget);
            LogManager.Configuration.AddTarget(target);

            // create logging rule
            var rule = new LoggingRule("*", LogLevel.Info, LogLevel.Info, target);

            // create Filter
            var filter = new WhenMethodFilter(
                logEvent => logEvent.FormattedMessage.StartsWith(Core.NLog.BrimetoAnalyticsLogData.Name) 
                    ? FilterResult.Log 
                    : FilterResult.Ignore);
            
            // add filter to rule
            rule.Filters.Add(filter);

            // add rule to configurator
            LogManager.Configuration.LoggingRules.Add(rule);
            // Loggers created before this call keep their old rules until they are reconfigured.
            LogManager.ReconfigExistingLoggers();
        }
    }
}

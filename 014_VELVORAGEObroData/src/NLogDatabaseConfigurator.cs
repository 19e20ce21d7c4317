/*
 * Attaches an NLog database target named 'database' to the current configuration, so that log
 * events are inserted into table GBLog. An existing target is reused; either way it gets a
 * connection string derived from the application's connection. It is then hooked into the logging
 * rules: a rule that already holds it, otherwise the rule of the first file target, otherwise a
 * new rule. An optional filter drops events whose message starts with the analytics log name. The
 * user id is written into the parameters as fixed text, so setting UserId rebuilds the parameters
 * of the existing target.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.NLog;
using NLog;
using NLog.Config;
using NLog.Filters;
using NLog.Targets;
using System;
using System.Linq;

namespace VELVORA.GEObüro.Data
{
    // https://github.com/NLog/NLog/wiki/Database-target
    public class NLogDatabaseConfigurator
    {

        /// <summary>
        /// Each assignment rebuilds the parameters, so later log rows carry the current id.
        /// </summary>
        public static int? UserId
        {
            get => userId;
            set
            {
                userId = value;
                RefreshDatabaseParameters();
            }
        }
        private static int? userId = null;

        public static void AddDatabaseTarget(IDbConnector connector, bool ignoreTrimbleAnalytics = true)
        {
            var databaseTarget = CreateOrGetDatabaseTarget(connector);
            AddRuleTo(databaseTarget);
            if (ignoreTrimbleAnalytics)
            {
                AddIgnoreTrimbleAnalyticsRuleTo(databaseTarget);
            }
        }

        private static DatabaseTarget CreateOrGetDatabaseTarget(IDbConnector connector)
        {
            var databaseTarget = (DatabaseTarget)LogManager.Configuration.FindTargetByName("database");
            var result = databaseTarget ?? new DatabaseTarget("database");

            // Only a newly created target is registered, but connection and parameters are set in
            // both cases, so calling AddDatabaseTarget again refreshes them.
            if (databaseTarget == null)
            {
                LogManager.Configuration.AddTarget(result);
            }

            SetConnection(result, connector);
            SetParameters(result);

            return result;
        }

        private static void RefreshDatabaseParameters()
        {
            SetParameters((DatabaseTarget)LogManager.Configuration.FindTargetByName("database"));
        }

        private static void AddRuleTo(DatabaseTarget target)
        {
            // A target that already belongs to some rule gets no further rule, so repeated calls
            // add no extra rules.
            if (ExistRule(GetRuleBy(target)))
            {
                return;
            }

            var fileRule = GetFileLoggingRule();
            if (ExistRule(fileRule))
            {
                // Sharing the file target's rule gives the database the same level range and
                // filters as the log file.
                AddDatabaseTargetToFileRule(target, fileRule);
                return;
            }

            AddNewRuleForDatabaseTarget(target);
        }

        private static void AddIgnoreTrimbleAnalyticsRuleTo(Target target)
        {
            var rule = GetRuleBy(target);
            if(rule == null)
            {
                rule = new LoggingRule("*", LogLevel.Info, LogLevel.Trace, target);
                LogManager.Configuration.LoggingRules.Add(rule);
            }

            // Events whose formatted message begins with the analytics log data name are ignored;
            // all other events are left for later filters and for the rule to decide.
            var filter = new WhenMethodFilter(logEvent => logEvent.FormattedMessage.StartsWith(BrimetoAnalyticsLogData.Name) ? FilterResult.Ignore : FilterResult.Neutral);
            rule.Filters.Add(filter);
        }

        private static LoggingRule GetRuleBy(Target target)
        {
            return LogManager.Configuration.LoggingRules.Where(rule => rule.Targets.Contains(target)).FirstOrDefault();
        }

        private static void AddNewRuleForDatabaseTarget(DatabaseTarget target)
        {
            // When other rules exist, the database target logs every level; in a configuration
            // with no rules it gets a rule for Info only.
            if (ExistRules())
            {
                LogManager.Configuration.AddRuleForAllLevels(target);
                return;
            }

            LogManager.Configuration.AddRuleForOneLevel(LogLevel.Info, target);
        }

        private static bool ExistRules()
        {
            return LogManager.Configuration.LoggingRules.Count > 0;
        }

        private static bool ExistRule(LoggingRule fileRule)
        {
            return fileRule != null;
        }

        private static void AddDatabaseTargetToFileRule(DatabaseTarget target, LoggingRule rule)
        {
            rule.Targets.Add(target);
        }

        private static LoggingRule GetFileLoggingRule()
        {
            return GetLoggingRule(LogManager.Configuration.AllTargets.FirstOrDefault(t => t is FileTarget));
        }

        private static LoggingRule GetLoggingRule(Target firstFileTarget)
        {
            if (firstFileTarget == null)
            {
                return null;
            }

            return LogManager.Configuration.LoggingRules.FirstOrDefault(r => r.Targets.Contains(firstFileTarget));
        }

        private static void SetConnection(DatabaseTarget target, IDbConnector connector)
        {
            // A connection is opened for each write instead of being kept open, and the command
            // inserts the date, user id, message and level into GBLog.
            target.KeepConnection = false;
            target.DBProvider = "mssql";
            target.CommandText = "INSERT INTO GBLog(Datum, #Benutzer, Text, level) values(@datum, @logger, @message, @level);";
            target.ConnectionString = GetTargetConnectionString(connector);
        }

        private static void SetParameters(DatabaseTarget target)
        {
            // The list is cleared first, so running this repeatedly does not add duplicate
            // parameters.
            target.Parameters.Clear();
            target.Parameters.Add(new DatabaseParameterInfo 
                                      { 
                                          Name = "@datum", 
                                          DbType = "DateTime",
                                          Layout = "${date}" 
                                      });
            // The user id is a fixed text taken at call time, not a layout renderer, which is why
            // the UserId setter calls this method again; with no user the layout is null.
            target.Parameters.Add(new DatabaseParameterInfo
                                      { 
                                          Name = "@logger", 
                                          DbType = "int",
                                          Layout = UserId?.ToString() 
                                      });
            target.Parameters.Add(new DatabaseParameterInfo
                                      { 
                                          Name = "@message", 
                                          Layout = "${message}" 
                                      });
            target.Parameters.Add(new DatabaseParameterInfo
                                      { 
                                          Name = "@level", 
                                          Layout = "${level}" 
                                      });
        }

        private static string GetTargetConnectionString(IDbConnector connector)
        {
            // The connection string is split on ';', and keys belonging to the OLE DB connection
            // are dropped before the string goes to the mssql provider; e.g.
            // 'Provider=SQLOLEDB;Data Source=srv;Initial Catalog=db' becomes 'Data
            // Source=srv;Initial Catalog=db'. The prefix 'server ' with a space only matches
            // longer keys, so a plain 'Server=' entry is kept.
            var list = connector.Connection.ConnectionString.Split(';').ToList();

            // https://github.com/NLog/NLog/wiki/Database-target#connectionstring
            list.RemoveAll(s =>
                // https://github.com/NLog/NLog/wiki/Database-target#ad-hoc-provider
                s.StartsWith("provider", StringComparison.OrdinalIgnoreCase) ||
                s.StartsWith("datatypecompatibility", StringComparison.OrdinalIgnoreCase) ||
                // Verschlüsselung möglicherweise nicht vorhanden
                s.StartsWith("Use Encryption for Data", StringComparison.OrdinalIgnoreCase) ||
                s.StartsWith("MARS Connection", StringComparison.OrdinalIgnoreCase) ||
                // Azure
                s.StartsWith("access token", StringComparison.OrdinalIgnoreCase) ||
                s.StartsWith("host name", StringComparison.OrdinalIgnoreCase) ||
                s.StartsWith("server ", StringComparison.OrdinalIgnoreCase) ||
                s.StartsWith("trust server", StringComparison.OrdinalIgnoreCase));

            return string.Join(";", list);
        }
    }
}

/*
 * Hooks an NLog database target into the current NLog configuration so that log events are
 * inserted into GBLog over the application's own connection. AddDatabaseTarget reuses or creates
 * the target named "database", sets its connection and parameters, attaches it to a logging rule
 * and optionally adds a message filter. All state is static or lives in LogManager.Configuration.
 * The UserId setter rewrites the target's parameters, so AddDatabaseTarget must have created the
 * target before UserId is set.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.NLog;
using System.Linq;
using NLog;
using NLog.Config;
using NLog.Filters;
using NLog.Targets;

namespace VELVORA.GEObüro.Data
{
    public class NLogDatabaseConfigurator
    {
        private static int? userId;

        public static int? UserId
        {
            get { return userId; }
            set
            {
                userId = value;
                RefreshDatabaseParameters();
            }
        }

        public static void AddDatabaseTarget(IDbConnector connector, bool ignoreTrimbleAnalytics = true)
        {
            var target = CreateOrGetDatabaseTarget(connector);

            AddRuleTo(target);

            if (ignoreTrimbleAnalytics)
                AddIgnoreTrimbleAnalyticsRuleTo(target);
        }

        private static DatabaseTarget CreateOrGetDatabaseTarget(IDbConnector connector)
        {
            var oldDatabaseTarget = (DatabaseTarget)LogManager.Configuration.FindTargetByName("database");

            // Reusing an existing target stops repeated calls from adding a second "database"
            // target. Its connection and parameters are overwritten either way.
            var target = oldDatabaseTarget ?? new DatabaseTarget("database");

            if (oldDatabaseTarget == null)
                LogManager.Configuration.AddTarget(target);

            SetConnection(target, connector);
            SetParameters(target);

            return target;
        }

        private static void RefreshDatabaseParameters()
        {
            var target = (DatabaseTarget)LogManager.Configuration.FindTargetByName("database");

            SetParameters(target);
        }

        private static void AddRuleTo(DatabaseTarget target)
        {
            // If a rule already contains the target, it was attached earlier, and nothing is added
            // a second time.
            if (ExistRule(GetRuleBy(target)))
                return;

            var fileLoggingRule = GetFileLoggingRule();

            // Adding the target to the rule of the first FileTarget makes database logging follow
            // that rule's logger pattern and levels.
            if (ExistRule(fileLoggingRule))
            {
                AddDatabaseTargetToFileRule(target, fileLoggingRule);
            }
            else
            {
                AddNewRuleForDatabaseTarget(target);
            }
        }

        private static void AddIgnoreTrimbleAnalyticsRuleTo(Target target)
        {
            var rule = GetRuleBy(target);
            if (rule == null)
            {
                rule = new LoggingRule("*", LogLevel.Info, LogLevel.Trace, target);
                LogManager.Configuration.LoggingRules.Add(rule);
            }

            // Events whose formatted message starts with TrimbleAnalyticsLogData.Name are ignored.
            // Every other event gets Neutral, which leaves the decision to the rule's other
            // filters and levels.
            var filter = new WhenMethodFilter(logEvent => logEvent.FormattedMessage.StartsWith(TrimbleAnalyticsLogData.Name) 
                                                          ? FilterResult.Ignore : FilterResult.Neutral);
            rule.Filters.Add(filter);
        }

        private static LoggingRule GetRuleBy(Target target)
        {
            return LogManager.Configuration.LoggingRules.Where(rule => rule.Targets.Contains(target)).FirstOrDefault();
        }

        private static void AddNewRuleForDatabaseTarget(DatabaseTarget target)
        {
            // When other rules exist, the new rule covers all levels. In an empty configuration
            // only Info events go to the database.
            if (ExistRules())
            {
                LogManager.Configuration.AddRuleForAllLevels(target, "*", false);
            }
            else
            {
                LogManager.Configuration.AddRuleForOneLevel(LogLevel.Info, target, "*", false);
            }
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
            // Only the first FileTarget in AllTargets is considered, and any later file targets
            // are ignored.
            return GetLoggingRule(LogManager.Configuration.AllTargets.FirstOrDefault(t => t is FileTarget));
        }

        private static LoggingRule GetLoggingRule(Target firstFileTarget)
        {
            if (firstFileTarget == null)
                return null;

            return LogManager.Configuration.LoggingRules.FirstOrDefault(r => r.Targets.Contains(firstFileTarget));
        }

        private static void SetConnection(DatabaseTarget target, IDbConnector connector)
        {
            // With KeepConnection false, NLog opens a connection for each write instead of holding
            // one open.
            target.KeepConnection = false;
            target.DBProvider = "mssql";
            target.CommandText = "INSERT INTO GBLog(Datum, #Benutzer, Text, level) values(@datum, @logger, @message, @level);";
            target.ConnectionString = GetTargetConnectionString(connector);
        }

        private static void SetParameters(DatabaseTarget target)
        {
            // Clearing first stops repeated calls from AddDatabaseTarget and the UserId setter
            // from piling up duplicate parameters.
            target.Parameters.Clear();
            target.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@datum",
                DbType = "DateTime",
                Layout = "${date}"
            });
            // The layout is UserId's value at this moment as text, e.g. "42", and it stays fixed
            // until the next refresh. With no user it is null.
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
            // The OLE DB connection string is split on ';' and every segment that starts with one
            // of the listed keywords is dropped. For example, "Provider=SQLOLEDB;Data
            // Source=db;Initial Catalog=gb" becomes "Data Source=db;Initial Catalog=gb". Matching
            // is a case-insensitive prefix test, so "server " with its trailing space leaves a
            // "Server=" segment in place.
            var strings = connector.Connection.ConnectionString.Split(';').ToList();
            strings.RemoveAll(s => s.StartsWith("provider", StringComparison.OrdinalIgnoreCase)
                                   || s.StartsWith("datatypecompatibility", StringComparison.OrdinalIgnoreCase)
                                   || s.StartsWith("Use Encryption for Data", StringComparison.OrdinalIgnoreCase)
                                   || s.StartsWith("MARS Connection", StringComparison.OrdinalIgnoreCase)
                                   || s.StartsWith("access token", StringComparison.OrdinalIgnoreCase)
                                   || s.StartsWith("host name", StringComparison.OrdinalIgnoreCase)
                                   || s.StartsWith("server ", StringComparison.OrdinalIgnoreCase)
                                   || s.StartsWith("trust server", StringComparison.OrdinalIgnoreCase)
            );

            return string.Join(";", strings);
        }
    }
}

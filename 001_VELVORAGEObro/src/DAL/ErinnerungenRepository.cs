/*
 * Reads a user's XML settings from GBBenutzereinstellungen by identifier and turns them into
 * string arrays for three reminder lists: app start, monitor and notification.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Xml;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL
{
    public class ErinnerungenRepository
    {
        private readonly IDbConnector connector;
        private readonly int userId;
        /// <summary>
        /// Matches rows for the user or for the global user -1. Ordering by #Benutzer descending
        /// with TOP 1 picks the user's own row first, e.g. for user 7 a row for 7 wins over one for
        /// -1.
        /// </summary>
        private string select = @"
SELECT TOP 1 d.[Data]
FROM GBBenutzereinstellungen b WITH (NOLOCK)
join [GBBenutzereinstellungenDetails] d  WITH (NOLOCK) on d.#Benutzereinstellungen=b.ID
where (#Benutzer=-1 OR #Benutzer={0}) AND Identifier='{1}'
order by #Benutzer desc
";

        public ErinnerungenRepository(int userId, IDbConnector connector)
        {
            this.userId = userId;
            this.connector = connector;
        }

        private string GetXml(string guid)
        {
            // {0} receives the user ID and {1} the settings identifier.
            var sql = string.Format(select, userId, guid);
            using (var conn = this.connector.CreateConnection())
            {
                return this.connector.ExecuteScalar<string>(sql, null, conn);
            }
        }

        public string[] GetMonitorAbfragen()
        {
            var xmlSettings = GetXml(SettingsGuidErinnerungenMonitor);
            return Deserialize(xmlSettings);
        }

        public string[] GetNotificationAbfragen()
        {
            var xmlSettings = GetXml(SettingsGuidErinnerungenNotification);
            return Deserialize(xmlSettings);
        }

        private string[] Deserialize(string settings)
        {
            // No matching row gives null rather than an empty array.
            if (settings == null) return null;

            var type = typeof(string[]);
            return Serializer.XmlTo(settings, type) as string[];
        }

        public string[] GetOpenAbfragen()
        {
            var xmlSettings = GetXml(SettingsGuidErinnerungenAppStart);
            return Deserialize(xmlSettings);
        }

        /// <summary>
        /// These identifiers go into the query's Identifier filter.
        /// </summary>
        public const string SettingsGuidErinnerungenAppStart = "4EEFC762-7791-48B7-8DDC-73E4033FD8AC";
        public const string SettingsGuidErinnerungenMonitor = "42C6785C-2489-4C39-B10B-A2CB7FC31628";
        public const string SettingsGuidErinnerungenNotification = "2B121A84-3F54-445C-9820-3855FD25215D";
    
    }
}

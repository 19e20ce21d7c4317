/*
 * Reads per-user reminder settings stored as XML string arrays. Each public getter passes its
 * settings GUID to GetXml, which runs one scalar query for the user's row or the shared row.
 * Deserialize then turns the result into a string array, or into null when the query yields null.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Xml;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL {
    public class ErinnerungenRepository {
        public const string SettingsGuidErinnerungenAppStart = "4EEFC762-7791-48B7-8DDC-73E4033FD8AC";
        public const string SettingsGuidErinnerungenMonitor = "42C6785C-2489-4C39-B10B-A2CB7FC31628";
        public const string SettingsGuidErinnerungenNotification = "2B121A84-3F54-445C-9820-3855FD25215D";
        private readonly IDbConnector connector;
        private readonly int userId;

        /// <summary>
        /// Rows with #Benutzer -1 act as shared defaults. Ordering by #Benutzer descending puts the
        /// user's own row first: for user 7 with rows for -1 and 7, TOP 1 returns the row for 7.
        /// </summary>
        string select = @"
SELECT TOP 1 d.[Data]
FROM GBBenutzereinstellungen b WITH (NOLOCK)
join [GBBenutzereinstellungenDetails] d  WITH (NOLOCK) on d.#Benutzereinstellungen=b.ID
where (#Benutzer=-1 OR #Benutzer={0}) AND Identifier='{1}'
order by #Benutzer desc
";

        public ErinnerungenRepository(int userId, IDbConnector connector) {
            this.userId = userId;
            this.connector = connector;
        }

        string GetXml(string guid) {
            var sql = string.Format(select, userId, guid);
            using (OleDbConnection dbCon = connector.CreateConnection()) {
                return connector.ExecuteScalar<string>(sql, null, dbCon);
            }
        }

        public string[] GetMonitorAbfragen() {
            var xml = GetXml(SettingsGuidErinnerungenMonitor);
            return Deserialize(xml);
        }

        public string[] GetNotificationAbfragen() {
            var xml = GetXml(SettingsGuidErinnerungenNotification);
            return Deserialize(xml);
        }

        string[] Deserialize(string settings) {

            // A null query result is passed on as null and never reaches the serializer.
            if (settings == null) return null;

            var type = typeof(string[]);            
            // The as cast yields null if the deserialized object is not a string array.
            return Serializer.XmlTo(settings, type) as string[];
        }

        public string[] GetOpenAbfragen() {
            var xml = GetXml(SettingsGuidErinnerungenAppStart);
            return Deserialize(xml);
        }
    }
}

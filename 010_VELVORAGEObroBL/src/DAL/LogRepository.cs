/*
 * Loads log rows newest first through the base repository's fixed query. It also writes to and
 * prunes GBLog directly with hand-built SQL.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.DAL
{
	public class LogRepository : DataRowItemRepository<LogItem, VELVORA.GEObüro.Contracts.Data.ILogItem>
	{
        readonly IGEObüroParameter parameter;

        public LogRepository(
            VELVORA.Core.Contracts.Data.IDbConnector connector,
            IGEObüroParameter parameter) : base(connector, "SELECT * FROM GBLog ORDER BY Datum DESC")
        {
            this.parameter = parameter;
        }

        public void Write(string message)
        {
            // Doubling single quotes keeps the text inside the SQL literal, so "it's" is stored as
            // typed. A null message interpolates as nothing and stores an empty text.
            var escapedMessage = message?.Replace("'", "''");
            // The user ID is read from the injected parameters on each call; only #Benutzer and
            // Text are supplied.
            var sql = $"insert into GBLog (#Benutzer,Text) values({parameter.UserID},'{escapedMessage}')";
            this.connector.ExecuteNonQuery(sql);
        }

        public void DeleteNlogEntries()
        {
            // Removes only rows that have a Level; the insert in Write does not set that column.
            var sql = @"
DELETE GBLog
WHERE Level IS NOT NULL
";
            this.connector.ExecuteNonQuery(sql);
        }
    }
}

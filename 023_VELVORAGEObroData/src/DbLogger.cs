/*
 * Writes one NLog Info entry per inserted or updated row, quoting table and ID; for example,
 * "GBBuchung" and 5 give 'Update Tabelle GBBuchung, ID 5'.
 */
using VELVORA.Core.Contracts;
using NLog;

namespace VELVORA.GEObüro.Data
{
    public class DbLogger : IDbLogger
    {
        public DbLogger()
        {
        }

        public void InsertLog(string tableName, int id)
        {
            var logger = LogManager.GetCurrentClassLogger();
            string logMessage = $"'Insert Tabelle {tableName}, ID {id}'";
            logger.Info( logMessage);
        }

        public void UpdateLog(string tableName, int id)
        {
            var logger = LogManager.GetCurrentClassLogger();
            string logMessage = $"'Update Tabelle {tableName}, ID {id}'";
            logger.Info(logMessage);
        }
    }
}

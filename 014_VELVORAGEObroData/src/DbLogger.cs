/*
 * Writes insert and update events as NLog info messages such as 'Insert Tabelle X, ID 5', single
 * quotes included; the logger is looked up on each call and no state is kept.
 */
using VELVORA.Core.Contracts;
using NLog;

namespace VELVORA.GEObüro.Data;

public class DbLogger : IDbLogger
{
    public DbLogger()
    {

    }

    public void InsertLog(string tableName, int id)
    {
        var log = LogManager.GetCurrentClassLogger();
        string text = $"'Insert Tabelle {tableName}, ID {id}'";
        log.Info(text);
    }

    public void UpdateLog(string tableName, int id)
    {
        var log = LogManager.GetCurrentClassLogger();
        string text = $"'Update Tabelle {tableName}, ID {id}'";
        log.Info(text);
    }
}

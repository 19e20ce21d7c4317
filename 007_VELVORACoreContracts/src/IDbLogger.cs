/*
 * Declares insert and update log calls, each taking a table name and an int id.
 */
namespace VELVORA.Core.Contracts
{
    public interface IDbLogger
    {
        void InsertLog(string tableName, int id);
        void UpdateLog(string tableName, int id);
    }
}

/*
 * Declares restoring one row of a table by id from a named backup source.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IRestoreTableData
    {
        void Restore(string backupDatenbank, string tableName, int id);
    }
}

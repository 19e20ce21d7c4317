/*
 * Declares row-level and column-level error text lookups for an IDataRow.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IDataRowItemErrorInfo
    {
        string GetRowError(IDataRow dataRow);
        string GetColumnError(IDataRow dataRow, string columnName);
    }
}

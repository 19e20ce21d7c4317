/*
 * Declares a read-only indexer that returns object values by string field name.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IDrillDownData
    {
        object this[string fieldName] { get; }
    }

}

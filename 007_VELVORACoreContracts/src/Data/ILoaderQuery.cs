/*
 * Exposes six read-only string parts of a query, including TabellenName, Joins, Where and Order.
 */
namespace VELVORA.Core.Contracts.Data
{

    public interface ILoaderQuery
    {
        string TabellenName { get; }
        string IDName { get; }
        string SpaltenOhneID { get; }
        string Joins { get; }
        string Where { get; }
        string Order { get; }
    }

}

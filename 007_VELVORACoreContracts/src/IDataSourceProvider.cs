/*
 * Exposes one settable DataSource typed as object.
 */
namespace VELVORA.Core.Contracts
{
    public interface IDataSourceProvider
    {
        object DataSource { get; set; }
    }
}

using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// The mail addresses of a print list entry, read through an <see cref="IMailAddressQuery"/>.
    /// </summary>
    public interface IMailAdressRepository : IDataRowItemRepository<IMailAddress>
    {
    }
}

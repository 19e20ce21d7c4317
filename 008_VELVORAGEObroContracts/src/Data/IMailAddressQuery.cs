using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Selects the mail addresses of the print list entry whose ID is set as Id.
    /// </summary>
    public interface IMailAddressQuery : ISelectQuery, IIdSupporting
    {
    }
}

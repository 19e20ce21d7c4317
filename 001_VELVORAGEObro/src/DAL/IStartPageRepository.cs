/*
 * Contract for loading HTML asynchronously and for reading or storing an optional Guid.
 */
using System;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.DAL
{
    public interface IStartPageRepository
    {
        #region Methods
        Task<string> GetHtmlAsync();
        Guid? GetGuid();
        void SetGuid(Guid guid);
        #endregion
    }
}

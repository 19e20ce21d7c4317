using System;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.DAL
{
    public interface IStartPageRepository
    {
        /// <summary>
        /// Contract only; the shown code does not fix where the HTML comes from.
        /// </summary>
        Task<string> GetHtmlAsync();
        /// <summary>
        /// Returns the last startpage 'guid'
        /// </summary>
        Guid? GetGuid();
        /// <summary>
        /// Set the last startpage 'guid'
        /// </summary>
        void SetGuid(Guid guid);
    }
}

/*
 * Plugs the MailAddress and IMailAddress types into the generic data-row repository and exposes it
 * as IMailAdressRepository.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class MailAdressRepository
     : DataRowItemRepository<MailAddress, IMailAddress>,
           IMailAdressRepository
    {
        /// <summary>
        /// Passes the connector and query unchanged to the base constructor and adds no logic of
        /// its own.
        /// </summary>
        public MailAdressRepository(IDbConnector connector, IMailAddressQuery query) : base(connector, query)
        {
        }
    }
}

/*
 * Binds the generic DataRowItem repository to MailAddress items, which it reads through the
 * injected IMailAddressQuery, such as MailAddressQuery. All behaviour beyond this wiring comes
 * from the base class.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Dynamic;

namespace VELVORA.GEObüro.DAL
{
	public class MailAdressRepository : DataRowItemRepository<MailAddress, VELVORA.GEObüro.Contracts.Data.IMailAddress>, IMailAdressRepository
	{
		public MailAdressRepository(
			IDbConnector connector,
			IMailAddressQuery query) : base(connector, query)
		{
		}
	}
}

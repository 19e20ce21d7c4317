/*
 * Order list controller that hands its repository and the AuftragAuftragslisteController to the
 * shared list base class and adds no behaviour of its own.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Adressliste;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Auftragsliste
{
	public class AuftragslisteController : BaseListenItemController<DAL.ListenItem, IListenItem>
	{
		public AuftragslisteController(IItemRepository<IListenItem> repository, AuftragAuftragslisteController auftragAuftragslisteController) : base(repository, auftragAuftragslisteController)
		{
		}
	}
}

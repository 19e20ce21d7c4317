/*
 * Pairs the address-list repository with the entry controller and hands both to the generic
 * list-item controller base.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Adressliste;

public class AdresslisteController : BaseListenItemController<ListenItem, IListenItem>
{
    public AdresslisteController(IItemRepository<IListenItem> repository, AdresseAdresslisteController adresseAdresslisteController) 
        : base(repository, adresseAdresslisteController)
    {
    }
}

/*
 * Controller for the address-list records, keyed by int; at construction it only turns on the base
 * class's AllowCreatingNewRowAfterLoad flag.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Adressliste
{
    public class AdresslisteController : ItemController<AdresslisteItem, IAdresslisteItem, int>
    {
        public AdresslisteController(IItemRepository<IAdresslisteItem> repository)
            : base(repository)
        {
            AllowCreatingNewRowAfterLoad = true;
        }
    }
}

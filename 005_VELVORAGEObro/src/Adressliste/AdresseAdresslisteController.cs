/*
 * Ties the address-list entry repository to the shared list-controller logic and adds nothing
 * else.
 */
using Autofac;


namespace VELVORA.GEObüro.Adressliste;

public class AdresseAdresslisteController : BaseListenController
{
    public AdresseAdresslisteController(AdresseAdresslisteRepository repository)
        : base(repository)
    {
    }
}

/*
 * Wires the address-list controller into the generic list view model, with the user communicator
 * resolved lazily on first use.
 */
using Autofac.Features.AttributeFilters;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

using System;

using static VELVORA.GEObüro.Contracts.Zugriffsrechte;

namespace VELVORA.GEObüro.Adressliste;

public class AdresslisteViewModel : ListenViewModel<ListenItem>
{
    public AdresslisteViewModel(AdresslisteController adresslisteController,
                                Lazy<IUserCommunicator> userCommunicator,
                                [KeyFilter(Zugriffsrechte.Adressliste)] IGBZugriffsrecht zugriffsrecht)
                                : base(adresslisteController, userCommunicator, zugriffsrecht)
    {
    }
}

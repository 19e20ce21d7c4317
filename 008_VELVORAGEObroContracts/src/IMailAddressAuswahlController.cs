/*
 * Controller exposing a settable sequence of address mail entries.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IMailAddressAuswahlController : IControllerBase
    {
        IEnumerable<IMailAddress> AdressMails { get; set; }
    }
}

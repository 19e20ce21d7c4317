/*
 * Holds only a settable collection of mail addresses for the selection contract.
 */
using System.Collections.Generic;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.BL
{
	public class MailAddressAuswahlController : IMailAddressAuswahlController
	{
        public IEnumerable<IMailAddress> AdressMails { get; set; }
    }
}

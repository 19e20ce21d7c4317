/*
 * Holds a settable mail address collection behind IMailAddressAuswahlController, with no logic of
 * its own.
 */
using System.Collections.Generic;
using VELVORA.BelmeRia.Contracts;
using VELVORA.BelmeRia.Contracts.Data;

namespace VELVORA.BelmeRia.BL
{
    public class MailAddressAuswahlController : IMailAddressAuswahlController
    {
        public IEnumerable<IMailAddress> AdressMails { get; set; }
    }
}

using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.GEObüro.BL
{
    /// <summary>
    /// Allows to select/deselect all mail addresses that share the same mail address.
    /// </summary>
    internal class AutoMailAddressSelector
    {
        IList<IMailAddress> list = null;
        Boolean isSetting;

        /// <summary>
        /// Creates a new instance of AutoMailadressSelector that monitors changes of mail addresses id the given list.
        /// </summary>
        /// <param name="list">The list of mail addresses to monitor changes.</param>
        public AutoMailAddressSelector(IList<IMailAddress> list)
        {
            this.list = list;

            foreach (IMailAddress address in list)
            {
                address.PropertyChanged += MailAddressMonitor_PropertyChanged;
            }
        }

        private void MailAddressMonitor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            /// only do if isn't already setting and the change property is mail address selection
            if (!isSetting && e.PropertyName == nameof(IMailAddress.Auswahl))
            {
                IMailAddress address = (IMailAddress)sender;
                Execute(address);
            }
        }

        /// <summary>
        /// Sets IMailAddress.Auswahl property for all mail addresses that share the same mail address.
        /// </summary>
        /// <param name="address">The monitored mail address.</param>
        public void Execute(IMailAddress address)
        {
            // Guards against re-entry, since setting Auswahl below raises PropertyChanged on the
            // other items again.
            isSetting = true;

            // Materialized with ToList before setting, so handlers cannot change the sequence
            // being iterated.
            foreach (var item in list.Where(item => item != address && item.Mail == address.Mail).ToList())
            {
                item.Auswahl = address.Auswahl;
            }
            isSetting = false;
        }
    }
}

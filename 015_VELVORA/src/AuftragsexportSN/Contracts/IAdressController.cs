/*
 * Declares the address lookups the order export relies on: loading an order's address info by id,
 * reading addresses by id or by order, and choosing the Antragsteller, Kostenträger or Katasteramt
 * entries from a given address list.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAdressController
    {
        IEnumerable<IAdresse> GetAdresseForAntragsteller(IEnumerable<IAdresse> adressen);
        void LoadAuftragAdresseInfo(int auftragId);
        BindingList<IAuftragAdresseInfo> GetAuftragAdresseInfoItems();
        IEnumerable<IAdresse> GetKostenträgerFrom(IEnumerable<IAdresse> adressen);
        IAdresse GetAdresseForKatasteramt(IEnumerable<IAdresse> adressen);
        IAdresse GetAdresseById(int adresseID);
        BindingList<IAdresse> GetAdressenBy(int auftragId);
    }
}

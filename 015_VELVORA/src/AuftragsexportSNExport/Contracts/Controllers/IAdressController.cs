/*
 * Reads and filters the addresses of an order: it selects applicant, cost-bearer and
 * land-registry-office addresses from a given set, loads address info for an order, and fetches
 * addresses by id or by order.
 */
using VELVORA.AuftragsexportSN.Contracts;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    public interface IAdressController
    {
        IEnumerable<IAdresse> GetAdresseForAntragsteller(IEnumerable<IAdresse> adressen);
        /// <summary>
        /// Returns nothing; GetAuftragAdresseInfoItems takes no order id, so the items it returns
        /// depend on a preceding call to this method.
        /// </summary>
        void LoadAuftragAdresseInfo(int auftragId);
        BindingList<IAuftragAdresseInfo> GetAuftragAdresseInfoItems();
        IEnumerable<IAdresse> GetKostenträgerFrom(IEnumerable<IAdresse> adressen);
        IAdresse GetAdresseForKatasteramt(IEnumerable<IAdresse> adressen);
        IAdresse GetAdresseById(int adresseID);
        BindingList<IAdresse> GetAdressenBy(int auftragId);
    }
}

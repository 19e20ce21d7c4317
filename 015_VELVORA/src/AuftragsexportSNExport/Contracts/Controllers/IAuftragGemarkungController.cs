/*
 * Reads an order's parcel entries and derives from them an optional land-registry-office address
 * id.
 */
using VELVORA.AuftragsexportSN.Contracts;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    public interface IAuftragGemarkungController
    {
        IEnumerable<IAuftragGemarkung> GetAuftragGemarkunden(int auftragId);
        /// <summary>
        /// Returns a nullable id; IAdressController.GetAdresseById takes a plain int, so a caller
        /// has to handle null before passing it on.
        /// </summary>
        int? GetKatasteramtAdresseIDOrNull(IEnumerable<IAuftragGemarkung> auftragGemarkungen);
    }
}

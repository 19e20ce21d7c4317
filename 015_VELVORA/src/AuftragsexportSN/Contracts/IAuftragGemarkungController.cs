/*
 * Declares reading an order's Gemarkungen and deriving the Katasteramt address id from them, which
 * comes back null when there is none.
 */
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAuftragGemarkungController
    {
        IEnumerable<IAuftragGemarkung> GetAuftragGemarkunden(int auftragId);
        int? GetKatasteramtAdresseIDOrNull(IEnumerable<IAuftragGemarkung> auftragGemarkungen);
    }
}

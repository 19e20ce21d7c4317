using System.Collections.Generic;

namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// What the invoicing screen hands to the XRechnung: the parties, the order, the lines and the totals.
    /// </summary>
    public interface IXRechnungParameter
    {
        int SellerAdressId { get; }
        int BuyerAdressId { get; }
        int AuftragId { get; }
        string AuftragsNummer { get; }
        bool IsÖrf { get; }
        IEnumerable<IXRechnungRechnungsposition> Rechnungspositionen { get; }
        IXRechnungSummen XRechnungSummen { get; }
    }
}

using s2industries.ZUGFeRD;

namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// The XRechnung business terms (BT numbers) of one invoice, as the invoice options read them.
    /// </summary>
    public interface IERechnungFields
    {
        /// <summary>
        /// Value of business term BT-number; default(T) when the number is not mapped or unset.
        /// </summary>
        T GetBt<T>(int number);

        string BT11_Projektnummer { get; }
        string BT11_Projektname { get; }
        GlobalIDSchemeIdentifiers? BT71_LieferinfoKennungOrt { get; }
        string BT71_LieferinfoKennungOrtID { get; }
        AusgabeFormat? BuyerXRechnungAusgabeFormat { get; }
    }
}

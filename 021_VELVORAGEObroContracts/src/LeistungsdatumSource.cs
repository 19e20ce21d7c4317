/*
 * Chooses where a service date comes from: the invoice date, a Vorgang, or an order data field.
 */
namespace VELVORA.GEObüro.Contracts
{
    public enum LeistungsdatumSource
    {
        Rechnungsdatum,
        Vorgang,
        Auftragsdatenfeld
    }
}

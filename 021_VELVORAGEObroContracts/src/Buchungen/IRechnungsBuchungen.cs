/*
 * Supplies select and where text, writes its bookings through an IExportWriter, and can mark them
 * as booked.
 */
namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public interface IRechnungsBuchungen
    {
        string GetSelect();
        string GetWhere();
        void Process(IExportWriter writer);
        void SetBuchungenGebucht();
    }
}

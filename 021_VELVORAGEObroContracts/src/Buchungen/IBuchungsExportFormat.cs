/*
 * Contract that turns one booking into a string for a given export format.
 */
namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public interface IBuchungsExportFormat
    {
        string ToString(IBuchung buchung);
    }
}

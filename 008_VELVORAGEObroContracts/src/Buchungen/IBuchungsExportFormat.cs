/*
 * Turns one IBuchung into its string form for an export format.
 */
namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public interface IBuchungsExportFormat
    {
        string ToString(IBuchung buchung);
    }
}

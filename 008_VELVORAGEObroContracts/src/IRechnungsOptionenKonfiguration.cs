/*
 * Holds where the Leistungsdatum comes from, as a LeistungsdatumSource whose value 0, and
 * therefore default, is Rechnungsdatum, plus a lookup from a name to a file path string.
 */
namespace VELVORA.GEObüro.Contracts
{
    /// <summary>
    /// Optionen für Rechnungsabrechnung
    /// </summary>
    public interface IRechnungsOptionenKonfiguration
    {
        LeistungsdatumSource Leistungsdatum { get; set; }
        string GetFilePathFor(string name);
    }

    public enum LeistungsdatumSource
    {
        Rechnungsdatum,
        Vorgang,
        Auftragsdatenfeld
    }
}

/*
 * Groups contact channels as arrays, so each kind can carry several entries.
 */
namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IKommunikationsdaten
    {
        string[] EMails { get; }
        string[] Telefonnummern { get; }
        string[] Webseiten { get; }
        string[] FaxNummern { get; }
    }
}

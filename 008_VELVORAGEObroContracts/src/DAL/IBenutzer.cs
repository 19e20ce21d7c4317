/*
 * Read-only user record with ids, names, Diktatzeichen, Farbe, a Gesperrt flag, Passwort,
 * Rechtegruppe, TapiAddress and Unterschrift; no member has a setter.
 */
namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IBenutzer
    {
        int AnsatzNr { get; }
        int BenutzerId { get; }
        string Diktatzeichen { get; }
        int Farbe { get; }
        bool Gesperrt { get; }
        string Kurzname { get; }
        string Name { get; }
        string Passwort { get; }
        int RechtegruppeId { get; }
        string TapiAddress { get; }
        string Unterschrift { get; }
    }
}

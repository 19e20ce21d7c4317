/*
 * Anhang entry with a Name and an AnhangTyp, plus an optional DokumentId and a Pfad.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAnhang
    {
        string Name { get; }
        AnhangTyp Typ { get; }
        int? DokumentId { get; }
        string Pfad { get; }
    }

    public enum AnhangTyp
    {
        Standard,
        Dokument,
        Datei,
        TechnischeDaten
    }
}

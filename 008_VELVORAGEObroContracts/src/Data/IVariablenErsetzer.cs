/*
 * Converts a text for a given Auftrag id and returns the result.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IVariablenErsetzer
    {
        string Konvertiere(string text, int auftragsId);
    }
}

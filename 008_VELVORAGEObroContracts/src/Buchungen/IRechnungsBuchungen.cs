/*
 * A booking set that gives select and where strings and is processed into an IExportWriter.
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

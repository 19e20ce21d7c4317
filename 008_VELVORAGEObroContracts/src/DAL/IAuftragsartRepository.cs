/*
 * Reads Auftragsnummer data per Auftragsart. Update takes the current and the new next number and
 * returns a bool.
 */
namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IAuftragsartRepository
    {
        AuftragsnummerDaten GetAuftragsnummerDaten(int auftragsartId);
        bool Update(int auftragsartId, string nächsteNummer, string neueNächsteNummer);
    }
}

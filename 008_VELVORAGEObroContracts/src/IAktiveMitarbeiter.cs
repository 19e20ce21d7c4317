/*
 * Supplies the ids of all active employees as an array.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IAktiveMitarbeiter
    {
        int[] GetAllAktiveMitarbeiterIds();
    }
}

/*
 * Takes a file path and two flags that default to true, and returns a nullable int.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IVorgangCreator
    {
        int? CreateDokumentDruckVorgang(string path, bool useDruckVorgangsart = true, bool copyFileName = true);
    }
}

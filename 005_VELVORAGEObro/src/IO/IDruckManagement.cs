/*
 * Gives a print path, finds a document id by name and extension, and queues a print job by id.
 */
namespace VELVORA.GEObüro.IO
{
    public interface IDruckManagement
    {
        string DruckPfad { get; }
        int GetDokumentId(string name, string extension);
        void AddDruckAuftrag(int id);
    }
}

/*
 * Opens a stored document by its id.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IDokumentFile
    {
        void Open(int dokumentId);
    }
}

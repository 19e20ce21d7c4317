/*
 * Lets callers switch the current order by its id.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IAuftragsSelector
    {
        void SetAuftrag(int auftragID);
    }
}

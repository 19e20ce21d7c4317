/*
 * Offers three yes/no checks: whether deleting is allowed, whether archiving is licensed, and
 * whether saving is allowed.
 */
namespace VELVORA.GEObüro.Auftragsliste
{
    public interface IAuftragsfilterChangePermission
    {
        bool IsLöschenErlaubt();
        bool IsArchivierenLizenziert();
        bool IsSpeichernErlaubt();
    }
}

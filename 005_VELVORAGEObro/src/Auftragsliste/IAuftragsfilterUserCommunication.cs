/*
 * User-facing callbacks that report archived order and address counts, report a deletion, ask
 * whether to proceed, and report a missing permission.
 */
namespace VELVORA.GEObüro.Auftragsliste
{
    public interface IAuftragsfilterUserCommunication
    {
        void UserInfoAufträgeAdressenArchiviert(int aufträgeAnzahl, int adressenAnzahl);
        void UserInfoAufträgeAdressenGelöscht();
        bool ShouldProcess(bool isArchivieren);
        void UserInfoMissingPermission();
    }
}

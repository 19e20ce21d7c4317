/*
 * Answers order-filter permission checks from the global GEObüroMain state. Saving and deleting
 * need the matching right on both Auftrag and Adresse. Archiving needs the BSARCH module and a
 * false Archivstatus in the user's rights. The lambdas read that state on every call, so each
 * check reflects the current rights, not those at construction.
 */
using VELVORA.GEObüro.Contracts;
using 		VELVORA.GEObüro.Contracts.Data;
using 		VELVORA.GEObüro.Windows.Forms;
using System;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragsfilterChangePermission : IAuftragsfilterChangePermission
    {
        private readonly Func<IGBZugriffsrecht> auftragsZugriffsrecht;
        private readonly Func<IGBZugriffsrecht> adresseZugriffsrecht;
        private readonly Func<bool> isArchivLizenziert;

        public AuftragsfilterChangePermission()
        {
            auftragsZugriffsrecht = () => { return GEObüroMain.getZugriffsRecht("Auftrag", true);};
            adresseZugriffsrecht = () => { return GEObüroMain.getZugriffsRecht("Adresse", true);};
            isArchivLizenziert = () => { return GEObüroMain.LizenzManager.Module.BSARCH && !GEObüroMain.meineRechte.Archivstatus; };
        }

        public bool IsSpeichernErlaubt()
        {
            var auftragsRechte = auftragsZugriffsrecht();
            var adressenRechte = adresseZugriffsrecht();
            // Both rights are fetched before the test, so both lookups run even when the order
            // right is already denied.
            return auftragsRechte.Speichern.Erlaubt && adressenRechte.Speichern.Erlaubt;
        }

        public bool IsLöschenErlaubt()
        {
            var auftragsRechte = auftragsZugriffsrecht();
            var adressenRechte = adresseZugriffsrecht();
            return auftragsRechte.Löschen.Erlaubt && adressenRechte.Löschen.Erlaubt;
        }

        public bool IsArchivierenLizenziert()
        {
            return isArchivLizenziert();
        }
    }
}

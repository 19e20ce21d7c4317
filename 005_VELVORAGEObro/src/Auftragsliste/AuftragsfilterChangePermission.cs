/*
 * Answers Auftragsfilter rights questions from the global GEObüroMain state. Each answer goes
 * through a lambda invoked at call time, so current rights are read on every call. Saving or
 * deleting is allowed only when both the Auftrag and the Adresse rights allow it. Archiving counts
 * as licensed when the BSARCH module is present and the Archivstatus right is false.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;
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
            auftragsZugriffsrecht = () => GEObüroMain.getZugriffsRecht("Auftrag", true);
            adresseZugriffsrecht = () => GEObüroMain.getZugriffsRecht("Adresse", true);
            isArchivLizenziert = () => GEObüroMain.LizenzManager.Module.BSARCH && !GEObüroMain.meineRechte.Archivstatus;
        }
        public bool IsSpeichernErlaubt()
        {
            var zugriffsrechtA = auftragsZugriffsrecht.Invoke();
            var zugriffsrechtB = adresseZugriffsrecht.Invoke();
            return zugriffsrechtA.Speichern.Erlaubt && zugriffsrechtB.Speichern.Erlaubt;
        }

        public bool IsLöschenErlaubt()
        {
            var zugriffsrechtA = auftragsZugriffsrecht.Invoke();
            var zugriffsrechtB = adresseZugriffsrecht.Invoke();
            return zugriffsrechtA.Löschen.Erlaubt && zugriffsrechtB.Löschen.Erlaubt;
        }

        public bool IsArchivierenLizenziert()
        {
            return isArchivLizenziert.Invoke();
        }
    }
}

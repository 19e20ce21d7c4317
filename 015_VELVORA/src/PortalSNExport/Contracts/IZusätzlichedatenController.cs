/*
 * Declares how the additional PortalSn data for an order is built. With AuftragID and
 * AuftragsartKurzname set, the controller decides whether creation is needed and creates the data.
 * It then supplies the pieces of the export: Antragsteller, Bevollmächtigter, Kostenschuldner, the
 * ausführende and übernehmende Stelle, the order area, the reason, the note and the Anlagen.
 */
using System.Collections.Generic;
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.PortalSnExport.Contracts
{
    public interface IZusätzlichedatenController
    {
        int AuftragID { get; set; }
        string AuftragsartKurzname { get; set; }

        void CreateZusätzlicheDaten();

        /// <summary>
        /// The caller passes the stored do-not-show flag, so the decision can take into account a
        /// user who suppressed the dialog.
        /// </summary>
        bool IsZusätzlicheDatenCreationRequired(bool dialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen);

        angabenVerwaltungsaktTypeRowItem GetAngabenVerwaltungsaktRowItem();
        angabenVerwaltungsaktType GetAngabenVerwaltungsaktItem();
        bevollmaechtigterItemType[] GetBevollmächtigter(IEnumerable<IAdresse> adressen);
        kostenschuldnerItemType[] CreateKostenschuldner(IEnumerable<IAdresse> kostenträgerAdressen, IEnumerable<IAnsatz> ansätze);
        antragstellerItemType[] GetAntragsteller(IEnumerable<IAdresse> adressen);
        auftragsGebietType GetAuftragsGebiet();
        ausfuehrendeStelleType GetAusfuehrendeStelleItem(IAdresse firmaAdresse, IAuftrag auftrag);
        uebernehmendeStelleType GetUebernehmendeStelleItem(IAdresse katasteramtAdresse, IAuftrag auftrag);
        string GetAuftragsAnlass();
        string GetAuftragshinweis();
        anlagenType GetAnlagen();
    }
}

/*
 * Produces the additional export data for one order, held in AuftragID, and reads area, reason,
 * note and attachments.
 */
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    public interface IZusätzlichedatenController
    {
        /// <summary>
        /// The methods below take no order id, so this property has to be set before any of them is
        /// called.
        /// </summary>
        int AuftragID { get; set; }

        void CreateZusätzlicheDaten();
        bool IsZusätzlicheDatenCreationRequired(bool dialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen);
        auftragsGebietType GetAuftragsGebiet();
        string GetAuftragsAnlass();
        string GetAuftragshinweis();
        anlagenType GetAnlagen();
    }
}

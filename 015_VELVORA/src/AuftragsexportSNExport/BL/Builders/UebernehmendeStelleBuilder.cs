/*
 * Builds the receiving-office export element, whose contact is filled from the Katasteramt address
 * when one is found. The address is looked up first by the id the gemarkung controller derives
 * from the order's gemarkungen, with the address controller's choice from the order addresses as
 * fallback. If neither yields an address, an element without kontakt is returned.
 */
using System;
using System.Collections.Generic;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.BL.Builders
{
    public class UebernehmendeStelleBuilder : IUebernehmendeStelleBuilder
    {
        private readonly Lazy<IAdressController> adressController;
        private readonly Lazy<IAuftragGemarkungController> auftragGemarkungController;

        public UebernehmendeStelleBuilder(Lazy<IAdressController> adressController,
            Lazy<IAuftragGemarkungController> auftragGemarkungController)
        {
            this.adressController = adressController;
            this.auftragGemarkungController = auftragGemarkungController;
        }


        public uebernehmendeStelleType Build(IAuftrag auftrag, IEnumerable<IAdresse> adressen,
            IEnumerable<IAuftragGemarkung> auftragGemarkungen)
        {
            var katasteramtAdresse = GetKatasteramtAdresse(adressen, auftragGemarkungen);
            var uebernehmendeStelle = new uebernehmendeStelleType();

            // Without an address, kontakt stays unset rather than the element being null.
            if (katasteramtAdresse != null)
            {
                uebernehmendeStelle.kontakt = KontaktMapper.CreateKontaktTypeFrom(katasteramtAdresse);
            }

            return uebernehmendeStelle;
        }

        private IAdresse GetKatasteramtAdresse(IEnumerable<IAdresse> adressen,
            IEnumerable<IAuftragGemarkung> auftragGemarkungen)
        {
            var katasteramtAdresseID = auftragGemarkungController.Value.GetKatasteramtAdresseIDOrNull(auftragGemarkungen);
            // A missing id is passed on as 0; whenever this lookup returns null, the fallback
            // below decides.
            var katasteramtAdresse = adressController.Value.GetAdresseById(katasteramtAdresseID ?? 0);

            return katasteramtAdresse ??
                   adressController.Value.GetAdresseForKatasteramt(adressen);
        }
    }
}

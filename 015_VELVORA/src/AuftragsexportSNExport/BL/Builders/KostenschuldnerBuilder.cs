/*
 * Builds the cost-debtor export items from the cost-bearer addresses, each carrying fee-takeover
 * data produced by the injected Übernahmegebühren builder. Build loads the Artikelstamm table for
 * the given ansätze into the ansatz controller, then reads the Ansatz-to-Kostenträger mapping and
 * the total-sum shares from it. The automatik flag comes from the first Ansatz only. With a null
 * or empty mapping every address becomes an item; otherwise an address must appear in the mapping
 * and its fee-takeover data must have items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.BL.Builders
{
    public class KostenschuldnerBuilder : IKostenschuldnerBuilder
    {
        private readonly Lazy<IAnsatzController> ansatzController;
        private readonly IÜbernahmegebührenBuilder übernahmegebührenBuilder;

        public KostenschuldnerBuilder(Lazy<IAnsatzController> ansatzController,
            IÜbernahmegebührenBuilder übernahmegebührenBuilder)
        {
            this.ansatzController = ansatzController;
            this.übernahmegebührenBuilder = übernahmegebührenBuilder;
        }

        public kostenschuldnerItemType[] Build(IEnumerable<IAdresse> kostenträgerAdressen,
            IEnumerable<IAnsatz> ansätze)
        {
            // Null addresses return null, not an empty array, and the controller loads nothing.
            if (kostenträgerAdressen == null)
                return null;

            // Runs before the mapping and share reads, which take their data from the same
            // controller instance.
            ansatzController.Value.LoadArtikelstammDataTable(ansätze);
            var ansatzKostenträgerMapping = ansatzController.Value.LoadKostenträgerMapping();
            var gesamtSummenAnteile = ansatzController.Value.GetGesamtSummenAnteileByAnsatz();
            // Only the first Ansatz is consulted; null or empty ansätze give false.
            bool invoiceSplitterAutomatikExists = ansätze?.FirstOrDefault()?.ÜbernahmegebührenAutomatikExists ?? false;

            return CreateKostenschuldnerList(kostenträgerAdressen, ansatzKostenträgerMapping, gesamtSummenAnteile, invoiceSplitterAutomatikExists)
                .ToArray();
        }

        private List<kostenschuldnerItemType> CreateKostenschuldnerList(IEnumerable<IAdresse> adressen,
            Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping, Dictionary<int, List<Anteil>> gesamtSummenAnteile, bool übernahmegebührenAutomatikExists)
        {
            var kostenschuldners = new List<kostenschuldnerItemType>();

            foreach (var adresse in adressen)
            {
                // A null or empty mapping counts every address as present; otherwise the address must
                // appear under at least one Ansatz.
                if (ExistsAdresseInAufteilung(adresse.AdresseId, ansatzKostenträgerMapping))
                {
                    var item = CreateKostenschuldnerType(adresse, ansatzKostenträgerMapping, gesamtSummenAnteile, übernahmegebührenAutomatikExists);
                    // With a non-empty mapping, an address present in it is still dropped when its
                    // fee-takeover data has no Items; with an empty mapping the item is kept
                    // regardless.
                    if (IsAnsatzKostenträgerMappingEmpty(ansatzKostenträgerMapping) || HasUebernahmegebuehrenItems(item))
                        kostenschuldners.Add(item);
                }
            }

            return kostenschuldners;
        }

        private kostenschuldnerItemType CreateKostenschuldnerType(IAdresse adresse,
            Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping, Dictionary<int, List<Anteil>> gesamtSummenAnteile, bool übernahmegebührenAutomatikExists)
        {
            // Built for every address that passed the mapping check, even if the item is dropped
            // afterwards.
            var angabeÜbernahmegebühren = übernahmegebührenBuilder.Build(adresse, ansatzKostenträgerMapping, gesamtSummenAnteile, übernahmegebührenAutomatikExists);
            var kostenschuldner = new kostenschuldnerItemType
            {
                angabeUebernahmegebuehren = angabeÜbernahmegebühren,
            };

            KontaktMapper.FillKontaktFromAdresse(kostenschuldner, adresse);

            return kostenschuldner;
        }

        /// <summary>
        ///     Prüfs ob die Adresse in der aktuellen Aufteilung vorhanden ist.
        ///     Wird die Adresse in der Aufteilung gefunden ist die Prüfung true
        /// </summary>
        private bool ExistsAdresseInAufteilung(int adressId, Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping)
        {
            if (IsAnsatzKostenträgerMappingEmpty(ansatzKostenträgerMapping))
                return true;

            // The inner dictionaries are keyed by address id; e.g. mapping {10: {3: …}, 11: {5:
            // …}} gives true for address 5 and false for address 4.
            return ansatzKostenträgerMapping.Values.Any(adressMapping => adressMapping.ContainsKey(adressId));
        }

        private bool IsAnsatzKostenträgerMappingEmpty(Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping)
        {
            return ansatzKostenträgerMapping == null || !(ansatzKostenträgerMapping.Count > 0);
        }

        private bool HasUebernahmegebuehrenItems(kostenschuldnerItemType item)
        {
            // A null fee-takeover object, null Items or zero-length Items all count as having no
            // items.
            return item.angabeUebernahmegebuehren?.Items != null && item.angabeUebernahmegebuehren.Items.Length > 0;
        }
    }
}

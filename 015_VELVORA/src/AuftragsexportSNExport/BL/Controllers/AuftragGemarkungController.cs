/*
 * Loads an order's Gemarkungen by filling a query with the order id and three names from
 * Parameter, then loading the repository. It then finds the cadastral office address id in the
 * loaded rows by matching the Katasteramt short name against the configured address type name.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    public class AuftragGemarkungController : IAuftragGemarkungController
    {
        private readonly AuftragGemarkungRepository auftragGemarkungRepository;
        private readonly AuftragGemarkungQuery auftragGemarkungQuery;
        private readonly Parameter parameter;

        public AuftragGemarkungController(
            AuftragGemarkungRepository auftragGemarkungRepository,
            AuftragGemarkungQuery auftragGemarkungQuery,
            Parameter parameter)
        {
            this.auftragGemarkungRepository = auftragGemarkungRepository;
            this.auftragGemarkungQuery = auftragGemarkungQuery;
            this.parameter = parameter;
        }

        public IEnumerable<IAuftragGemarkung> GetAuftragGemarkunden(int auftragId)
        {
            // All four query fields are assigned on every call before Load. Otherwise a field
            // would keep its value from an earlier order.
            auftragGemarkungQuery.AuftragId = auftragId;
            auftragGemarkungQuery.FlurstuecksinfoKurznameForNeuesFlurstueck = parameter.FlurstuecksinfoNameNeuesFlurstueck;
            auftragGemarkungQuery.FlurstuecksinfoNameBeauftragtesFlurstueck = parameter.FlurstuecksinfoNameBeauftragtesFlurstueck;
            auftragGemarkungQuery.AdresstypNameKatasteramt = parameter.AdresstypNameKatasteramt;

            auftragGemarkungRepository.Load();

            return auftragGemarkungRepository.Items;
        }

        public int? GetKatasteramtAdresseIDOrNull(IEnumerable<IAuftragGemarkung> auftragGemarkungen)
        {
            // A null or empty input returns null without filtering.
            if (auftragGemarkungen is null || !auftragGemarkungen.Any()) return null;

            // Takes the first row in input order that passes IsKatasteramt. FirstOrDefault on int?
            // gives null when no row passes.
            var adresseId = auftragGemarkungen
                .Where(IsKatasteramt)
                .Select(ag => ag.KatasteramtAdressId)
                .FirstOrDefault();

            return adresseId is null ? null : adresseId;
        }

        private bool IsKatasteramt(IAuftragGemarkung auftragGemarkung)
        {
            // Example: a row with KatasteramtAdressId 17 and a Kurzname equal to the configured
            // name yields 17. A row with a null id is skipped even when the name matches. The ==
            // comparison is ordinal and case-sensitive.
            return auftragGemarkung.KatasteramtAdressId.HasValue &&
                   auftragGemarkung.KatasteramtKurzname == parameter.AdresstypNameKatasteramt;
        }
    }
}

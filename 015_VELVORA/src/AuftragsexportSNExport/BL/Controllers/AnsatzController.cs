/*
 * Loads the Ansätze of an order, picks out the selected ones, and passes their ids to the
 * repository before it builds its Artikelstamm data table. The query's AuftragId doubles as a
 * cache key: a repeated request for the same order returns the items already loaded. The position
 * lists, Kostenträger mapping and share totals are handed straight through from the repository.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    public class AnsatzController : IAnsatzController
    {
        private readonly AnsatzRepository ansatzRepository;
        private readonly AnsatzQuery ansatzQuery;

        public AnsatzController(AnsatzRepository ansatzRepository, AnsatzQuery ansatzQuery)
        {
            this.ansatzRepository = ansatzRepository;
            this.ansatzQuery = ansatzQuery;
        }

        public IEnumerable<IAnsatz> GetAnsätze(int auftragId)
        {
            // Asking for the same order twice loads once; asking for a different order sets the
            // new id and reloads.
            if (!IsLoaded(auftragId))
            {
                LoadRepository(auftragId);
            }
            return ansatzRepository.Items;
        }

        private void LoadRepository(int auftragId)
        {
            ansatzQuery.AuftragId = auftragId;
            ansatzRepository.Load();
        }

        private bool IsLoaded(int auftragId)
        {
            // Whether items are loaded is judged only from the id held by the query, which
            // LoadRepository sets just before Load.
            return ansatzQuery.AuftragId == auftragId;
        }

        public IEnumerable<IAnsatz>? GetSelectedAnsätzeOrNull(IEnumerable<IAnsatz> ansätze)
        {
            // Both a null input and an input with nothing selected give null, never an empty list,
            // so callers cannot tell the two apart.
            if (ansätze is null) return null;

            // ToList materializes the filter once, so the Any check and the returned list do not
            // enumerate the source twice.
            var selectedAnsätze = ansätze.Where(a => a.Selected).ToList();
            if (!selectedAnsätze.Any()) return null;

            return selectedAnsätze;
        }

        public void LoadArtikelstammDataTable(IEnumerable<IAnsatz>? ansätze)
        {
            // A null input sets AnsatzIds to null rather than an empty list. Ids keep input order,
            // and duplicates are kept.
            ansatzRepository.AnsatzIds = ansätze?.Select(a => a.AnsatzId).ToList();
            ansatzRepository.LoadArtikelstammDataTable();
        }


        public IEnumerable<GebaeudePosition3> GetAnsatzGebäude()
        {
            return ansatzRepository.GetAnsatzGebäude();
        }

        public IEnumerable<AbmarkungPosition6> GetAnsatzAbmarkungen()
        {
            return ansatzRepository.GetAnsatzAbmarkungPositionen();
        }

        public IEnumerable<GrenzwiederherstellungPosition4> GetAnsatzGrenzwiederherstellungen()
        {
            return ansatzRepository.GetAnsatzGrenzwiederherstellungPositionen();
        }

        public IEnumerable<SicherungGrenzmarkenPosition82> GetAnsatzSicherungGrenzmarken()
        {
            return ansatzRepository.GetAnsatzSicherungGrenzmarkenPositionen();
        }

        public IEnumerable<LanggestreckteAnlage> GetAnsatzLanggestreckteAnlagen()
        {
            return ansatzRepository.GetAnsatzLanggestreckteAnlagen();
        }

        public IEnumerable<KatastervermessungFlurstueckPosition87> GetAnsatzKatastervermessungFlurstuecke()
        {
            return ansatzRepository.GetAnsatzKatastervermessungFlurstuecke();
        }

        public IEnumerable<FlurstuecksBildungPosition2b> GetAnsatzFlurstuecksBildung()
        {
            return ansatzRepository.GetAnsatzFlurstuecksBildung();
        }

        public IEnumerable<SonderungPosition7Item> GetAnsatzSonderungen()
        {
            return ansatzRepository.GetAnsatzSonderungen();
        }

        public Dictionary<int, Dictionary<int, List<int>>>? LoadKostenträgerMapping()
        {
            return ansatzRepository.LoadKostenträgerMapping();
        }

        public Dictionary<int, List<Anteil>>? GetGesamtSummenAnteileByAnsatz()
        {
            return ansatzRepository.GetGesamtSummenAnteileByAnsatz();
        }
    }
}

/*
 * Loads an order's addresses and address-info records through repositories and picks addresses out
 * of a collection by address type. Each load first sets AuftragId on the matching query object and
 * then calls Load on the repository, always in that order. The type names used for picking come
 * from Parameter: applicant, cost bearer and cadastral office. All three type lookups share one
 * filter that reads a comma-separated type list on each address.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    public class AdressController : IAdressController
    {
        private readonly AdressRepository adressRepository;
        private readonly AdressQuery adressQuery;

        private readonly AuftragAdresseInfoRepository auftragAdresseInfoRepository;
        private readonly AuftragAdresseInfoQuery auftragAdresseInfoQuery;
        private readonly Parameter parameter;

        public AdressController(
            AdressRepository adressRepository,
            AdressQuery adressQuery,
            AuftragAdresseInfoRepository auftragAdresseInfoRepository,
            AuftragAdresseInfoQuery auftragAdresseInfoQuery,
            Parameter parameter)
        {
            this.adressRepository = adressRepository;
            this.adressQuery = adressQuery;
            this.auftragAdresseInfoRepository = auftragAdresseInfoRepository;
            this.auftragAdresseInfoQuery = auftragAdresseInfoQuery;
            this.parameter = parameter;
        }

        public BindingList<IAdresse> GetAdressenBy(int auftragId)
        {
            // The id goes into the query before Load is called, so this load is made for this
            // order.
            adressQuery.AuftragId = auftragId;
            adressRepository.Load();
            return adressRepository.Items;
        }

        public IEnumerable<IAdresse>? GetAdresseForAntragsteller(IEnumerable<IAdresse> adressen)
        {
            return GetAdressenByTyp(adressen, parameter.AdresstypNameAntragssteller);
        }

        public void LoadAuftragAdresseInfo(int auftragId)
        {
            auftragAdresseInfoQuery.AuftragId = auftragId;
            auftragAdresseInfoRepository.Load();
        }

        /// <summary>
        /// Returns the repository's items as they stand; it does not load, so
        /// LoadAuftragAdresseInfo has to run first.
        /// </summary>
        public BindingList<IAuftragAdresseInfo>? GetAuftragAdresseInfoItems()
        {
            return auftragAdresseInfoRepository.Items;
        }

        public IEnumerable<IAdresse> GetKostenträgerFrom(IEnumerable<IAdresse> adressen)
        {
            return GetAdressenByTyp(adressen, parameter.AdresstypNameKostenträger);
        }

        public IAdresse? GetAdresseForKatasteramt(IEnumerable<IAdresse> adressen)
        {
            // Yields the first address carrying the Katasteramt type in input order, or null when
            // none does.
            return GetAdressenByTyp(adressen, parameter.AdresstypNameKatasteramt).FirstOrDefault();
        }

        /// <summary>
        /// Kommt Adresstyp von GEObüro. Vergleiche, einen Adresstyp von einer Adresse, ob das Adresstyp vorkommt.
        /// </summary>
        private IEnumerable<IAdresse> GetAdressenByTyp(IEnumerable<IAdresse> adressen, string adresstyp)
        {
            // Example: Adresstypen "Antragsteller, Kostenträger" splits into "Antragsteller" and "
            // Kostenträger", and trimming makes the second one match "Kostenträger". The match is
            // exact and case-sensitive. Addresses with null or empty Adresstypen are skipped. The
            // filter is lazy and runs each time the result is enumerated.
            return adressen.Where(a => !string.IsNullOrEmpty(a.Adresstypen) &&
                                       a.Adresstypen.Split(',').Select(t => t.Trim()).Contains(adresstyp));
        }

        public IAdresse? GetAdresseById(int adresseID)
        {
            return adressRepository.SelectAdresseByID(adresseID);
        }
    }
}

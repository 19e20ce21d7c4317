/*
 * Turns the order's applicant addresses into portal applicant entries and attaches to each the
 * parcel identifiers of the parcel areas linked to that address. Build asks the address controller
 * for the applicant addresses and maps each one with KontaktMapper. Only when at least one entry
 * exists does it fill each entry's flurstuecke array through AlkisKennzeichenBuilder. Both
 * dependencies are Lazy and are resolved on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.BL.Builders
{
    public class AntragstellerBuilder : IAntragstellerBuilder
    {
        private readonly Lazy<IAdressController> adressController;
        private readonly Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder;

        public AntragstellerBuilder(Lazy<IAdressController> adressController,
            Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder)
        {
            this.adressController = adressController;
            this.alkisKennzeichenBuilder = alkisKennzeichenBuilder;
        }

        public antragstellerItemType[] Build(IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAuftragGemarkung> flurstückGemarkungen)
        {
            var adressen = adressController.Value.GetAdresseForAntragsteller(auftragsAdressen);
            var antragsteller = CreateAntragsteller(adressen);

            // A null address result is returned as null, and an empty array is returned without
            // parcel lookup.
            if (antragsteller != null && antragsteller.Length > 0)
            {
                AddFlurstücke(antragsteller, flurstückGemarkungen);
            }

            return antragsteller;
        }

        private antragstellerItemType[] CreateAntragsteller(IEnumerable<IAdresse> adressen)
        {
            if (adressen == null)
                return null;
            var antragsteller = new List<antragstellerItemType>();
            foreach (var adresse in adressen)
            {
                var kontakt = new antragstellerItemType();
                KontaktMapper.FillKontaktFromAdresse(kontakt, adresse);
                antragsteller.Add(kontakt);
            }

            return antragsteller.ToArray();
        }

        private void AddFlurstücke(antragstellerItemType[] antragsteller, IEnumerable<IAuftragGemarkung> gemarkungen)
        {
            foreach (var antragstellerItemType in antragsteller)
            {
                // Parcel areas are matched to an entry through the ID of the address that
                // KontaktMapper placed on the entry. An entry with no matching area gets an empty
                // array.
                var flurstücke = GetFlurstückskennzeichenForAdresse(gemarkungen, antragstellerItemType.adresse.ID);
                antragstellerItemType.flurstuecke = flurstücke.ToArray();
            }
        }

        private List<string> GetFlurstückskennzeichenForAdresse(IEnumerable<IAuftragGemarkung> gemarkungen,
            int adresseId)
        {
            var filteredGemarkungen = gemarkungen
                .Where(g => g.AdresseId == adresseId);
            var kennzeicen = new List<string>();
            foreach (var gemarkung in filteredGemarkungen)
            {
                // A null result from the builder still adds one empty string for that area.
                var flurstückskennzeichen = alkisKennzeichenBuilder.Value.GetKennzeichen(gemarkung) ?? new[] { string.Empty };
                foreach (string flurstückskennzeichen1 in flurstückskennzeichen)
                {
                    kennzeicen.Add(flurstückskennzeichen1);
                }
            }
            // Removes identifiers that occur in more than one parcel area of the same address.
            return kennzeicen.Distinct().ToList();
        }
    }
}

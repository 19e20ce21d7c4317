/*
 * Migrates old service catalogues from _GBLeistungsverzeichnis into billing modules with article
 * master entries. A caller lists the catalogues, creates or looks up a module per catalogue, then
 * calls Migrate, which copies each article, converts non-euro prices and links it to a revenue
 * account. Revenue types for chapter 'HO' are loaded once in the constructor. Each type used gets
 * one new Erlöskonto on first use, reused for later articles and catalogues on the same instance.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.Core.Data;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Data
{
    class LeistungsVerzeichnisMigrator
    {
        private const string lvKapitel = "HO";

        private readonly AbrechnungsModule abrechnungsmoduleRepository;
        private readonly IDbConnector connector;
        private readonly DataRowItemRepository<LeistungsVerzeichnis, LeistungsVerzeichnis> leistungsverzeichnisse;
        /// <summary>
        /// Turned into a list once, so the lookups in GetErlösartFromKonto run over it in memory.
        /// </summary>
        private readonly IEnumerable<Erlösart> erlösarten;
        private readonly Erlöskonten erlöskonten;
        /// <summary>
        /// Maps each revenue type to the account created for it by this instance.
        /// </summary>
        private readonly Dictionary<Erlösart, Erlöskonto> migratedErlösarten;

        public LeistungsVerzeichnisMigrator(IDbConnector connector)
        {
            this.connector = connector;

            this.leistungsverzeichnisse = new DataRowItemRepository<LeistungsVerzeichnis, LeistungsVerzeichnis>(connector, @"SELECT * FROM [_GBLeistungsverzeichnis]");
            this.abrechnungsmoduleRepository = new Models.AbrechnungsModule(connector);

            this.erlöskonten = new Erlöskonten(connector);
            this.erlösarten = new DataRowItemRepository<Erlösart, Erlösart>(connector, new ErlösartenQuery(lvKapitel)).ToBindingList().ToList();

            this.migratedErlösarten = new Dictionary<Erlösart, Erlöskonto>();
        }

        public IEnumerable<LeistungsVerzeichnis> GetLeistungsVerzeichnisse()
        {
            return leistungsverzeichnisse.ToBindingList();
        }

        public Models.AbrechnungsModul GetAbrechnungsModul(string name)
        {
            return abrechnungsmoduleRepository.GetLeistungsVerzeichnisByName(name).FirstOrDefault();
        }

        private Erlösart GetErlösartFromKonto(int id)
        {
            // Falls back to the type with GeoKonto 98; if that is missing too, null comes back and
            // Migrate leaves account and tax unset.
            Erlösart erlösart = erlösarten.FirstOrDefault(o => o.GeoKonto == id);
            if (erlösart == null)
                erlösart = erlösarten.FirstOrDefault(o => o.GeoKonto == 98);
            return erlösart;
        }

        public Models.AbrechnungsModul CreateAbrechnungsModul(LeistungsVerzeichnis leistungsVerzeichnis)
        {
            var row = abrechnungsmoduleRepository.NewLeistungsVerzeichnis();

            // The name must be set first because SetModulKurzname derives the short name from it;
            // Save stores the module before it is returned.
            SetModulName(row, leistungsVerzeichnis);
            SetModulKurzname(row);

            abrechnungsmoduleRepository.AddLeistungsVerzeichnis(row);
            abrechnungsmoduleRepository.Save();
            return row;
        }

        private void SetModulKurzname(Models.AbrechnungsModul modul)
        {
            // Uses at most the first seven characters of the name plus a number that starts at the
            // module's Id and counts down until the short name is unused; 'Leistungsverzeichnis'
            // with Id 5 tries 'Leistun5', then 'Leistun4'.
            string shortname = modul.Name.Length > 7 ? modul.Name.Substring(0, 7) : modul.Name;
            int index = modul.Id;
            do
            {
                modul.KurzName = string.Join(string.Empty, shortname, index--);
            } while (abrechnungsmoduleRepository.GetLeistungsVerzeichnisByKurzname(modul.KurzName).Count() > 0);
        }

        private void SetModulName(Models.AbrechnungsModul modul, LeistungsVerzeichnis leistungsVerzeichnis)
        {
            int index = modul.Id;
            modul.Name = leistungsVerzeichnis.Name ?? ML.ml.ml_string(5033, "Leistungsverzeichnis aus Migration");
            // The plain name is tried first; if taken, a number starting at the module's Id and
            // counting down is appended, so 'LV' with Id 5 tries 'LV5', then 'LV4'.
            while (abrechnungsmoduleRepository.GetLeistungsVerzeichnisByName(modul.Name).Count() > 0)
            {
                modul.Name = string.Format("{0}{1}", leistungsVerzeichnis.Name
                        ?? ML.ml.ml_string(5033, "Leistungsverzeichnis aus Migration"), index--);
            }
        }

        private Guid GetErlöskontoFor(Erlösart erlösart)
        {
            // A new account is saved at once and cached; later calls for the same type return the
            // cached account's Guid.
            if (!migratedErlösarten.ContainsKey(erlösart))
            {
                var erlöskonto = erlöskonten.NewErlöskonto(erlösart);

                erlöskonten.AddErlöskonto(erlöskonto);
                erlöskonten.Save();

                migratedErlösarten.Add(erlösart, erlöskonto);
            }
            return migratedErlösarten[erlösart].Guid;
        }

        public void Migrate(LeistungsVerzeichnis leistungsVerzeichnis, AbrechnungsModul abrechnungsModul)
        {
            var artikelsRepo = new DataRowItemRepository<Artikel, Artikel>(connector, new ArtikelsQuery(leistungsVerzeichnis.Id));
            BindingList<Artikel> artikels = artikelsRepo.ToBindingList();
            Artikelstämme artikelstammRepo = new Artikelstämme(abrechnungsModul.Id, connector);
            int index = 0;
            foreach (var artikel in artikels)
            {
                var artikelstamm = artikelstammRepo.NewArtikelstamm();
                var konto = GetErlösartFromKonto(artikel.Konto);

                // Articles without an article number get 'MIG-' plus their position in the list,
                // so the third becomes MIG-2; others get a short name made unique within the
                // module.
                artikelstamm.KurzName = string.IsNullOrEmpty(artikel.ArtNummer) ? string.Format("MIG-{0}", index) : artikelstammRepo.GetUniqueKurzname(artikel.ArtNummer, abrechnungsModul.Id);
                artikelstamm.Name = artikel.Bezeichnung ?? artikelstamm.KurzName;
                artikelstamm.Paragraph = artikel.ArtNummer;
                artikelstamm.Format = artikel.Beschreibung;
                artikelstamm.EinkaufsPreis = leistungsVerzeichnis.IsEuro ? artikel.EinkaufsPreis : GetEuro(artikel.EinkaufsPreis);
                artikelstamm.Aktualisieren = false;
                // The '?? 0' binds to the converted value only, so a missing single price becomes
                // 0 only for non-euro catalogues.
                artikelstamm.EinzelPreis = leistungsVerzeichnis.IsEuro ? artikel.EinzelPreis : GetEuro(artikel.EinzelPreis) ?? 0;
                if(konto != null)
                {
                    artikelstamm.ArtikelKonto = GetErlöskontoFor(konto);
                    // Booking types ending in 'F' make the article tax-free; all others get the
                    // normal rate.
                    artikelstamm.Ust = konto.Buchungstyp.EndsWith("F") ? Umsatzsteuer.Frei : Umsatzsteuer.Normal;
                }
                artikelstammRepo.AddArtikelstamm(artikelstamm);
                index++;
            }

            // Articles are saved together after the loop, whereas accounts were already saved one
            // by one in GetErlöskontoFor.
            artikelstammRepo.Save();
        }

        private decimal? GetEuro(decimal? value)
        {
            // Zero stays zero and null stays null; other values are divided by 1.95583 and rounded
            // to two places, so 100 becomes 51.13, with midpoints rounded to even by Math.Round.
            if (value == 0) return 0;

            return value.HasValue ? Math.Round(value.Value / 1.95583m, 2) : (decimal?)null;
        }
    }
}

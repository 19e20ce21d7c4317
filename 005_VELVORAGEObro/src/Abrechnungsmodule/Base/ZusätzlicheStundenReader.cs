/*
 * Sums recorded hours for groups of Tätigkeitsarten from a Stunden table, counting only rows that
 * are selected for one AbrechnungsartBerechnung. Init must be called with the calculation and the
 * table helper before any duration getter, because both fields stay unset until then. Each public
 * getter fetches its group of Tätigkeitsarten from the injected Tätigkeitsarten and hands it to
 * GetDauerForTätigkeitsarten.
 */
using System;
using System.Linq;
using VELVORA.GEObüro.Data.Models;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base {
    public class ZusätzlicheStundenReader {
        private StundenTableHelper stundenTableHelper;
        private AbrechnungsartBerechnung berechnung;
        private readonly Tätigkeitsarten tätigkeitsarten;

        public ZusätzlicheStundenReader(Tätigkeitsarten tätigkeitsarten) {
            this.tätigkeitsarten = tätigkeitsarten;
        }

        public void Init(AbrechnungsartBerechnung berechnung, StundenTableHelper stundenTableHelper) {
            this.stundenTableHelper = stundenTableHelper;
            this.berechnung = berechnung;
        }

        public float GetFodisDauer() {
            var tätigkeitsarten = this.tätigkeitsarten.GetFodisTätigkeitsarten();
            return GetDauerForTätigkeitsarten(tätigkeitsarten);
        }

        public float GetFodis1Dauer() {
            var tätigkeitsarten = this.tätigkeitsarten.GetFodis1Tätigkeitsarten();
            return GetDauerForTätigkeitsarten(tätigkeitsarten);
        }

        public float GetFodis2Dauer() {
            var tätigkeitsarten = this.tätigkeitsarten.GetFodis2Tätigkeitsarten();
            return GetDauerForTätigkeitsarten(tätigkeitsarten);
        }

        public float GetÜbernahmeerfassungDauer() {
            var tätigkeitsarten = this.tätigkeitsarten.GetÜbernahmeerfassungTätigkeitsarten();
            return GetDauerForTätigkeitsarten(tätigkeitsarten);
        }

        /// <summary>
        /// Matches each row's "#Tätigkeitsart" id against the group's ids and adds up "_Ist#Dauer";
        /// with no matching row the sum is 0. For example, two selected matching rows with 1.5 and
        /// 2 give 3.5. The casts unbox directly, so those columns must hold int and float values.
        /// </summary>
        private float GetDauerForTätigkeitsarten(System.Collections.Generic.IEnumerable<Tätigkeitsart> tätigkeitsarten) {
            var tätigkeitsartenIds = tätigkeitsarten.Cast<Tätigkeitsart>().Select(tätigkeitsart => tätigkeitsart.Id).ToArray();
            return stundenTableHelper.DataTable.Select()
                .Where(o => tätigkeitsartenIds.Contains((int)o["#Tätigkeitsart"]) && (IsTemporärDieserBerechnungZugeordnet(o) || IsPersistentDieserBerechnungZugeordnet(o)))
                .Sum(o => (float)o["_Ist#Dauer"]);
        }

        /// <summary>
        /// Counts a selected row whose "__RechnungsdatenArtikelstamm" is empty; the as cast yields
        /// null for both null and DBNull. A missing or DBNull "Auswahl" counts as not selected.
        /// </summary>
        private bool IsTemporärDieserBerechnungZugeordnet(System.Data.DataRow row) {
            return row["__RechnungsdatenArtikelstamm"] as int? == null
                   && (row["Auswahl"] as bool?).GetValueOrDefault();
        }
        /// <summary>
        /// Counts a selected row whose reference equals this calculation's
        /// RechnungsdatenArtikelstammID.
        /// </summary>
        private bool IsPersistentDieserBerechnungZugeordnet(System.Data.DataRow row) {
            return row["__RechnungsdatenArtikelstamm"] as int? == berechnung.RechnungsdatenArtikelstammID
                                         && (row["Auswahl"] as bool?).GetValueOrDefault();
        }
    }
}

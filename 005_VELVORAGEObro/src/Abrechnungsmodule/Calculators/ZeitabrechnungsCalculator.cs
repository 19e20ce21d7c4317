/*
 * Prices time entries by rounding each position's duration up to the next half hour and
 * multiplying it by an hourly rate. The rate comes from the position or, when that is zero, from
 * the configured employee group. The configuration also decides, per group type, whether inside or
 * outside time is billed, and helper methods look up the first matching duration or rate.
 * Calculate works on the positions passed to the constructor, while CalcZeitBetrag accepts any
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{  
    public class ZeitabrechnungsCalculator : ICalculator
    {        
        public AbrechnungsmodulKonfiguration Konfiguration { get; private set; }

        /// <summary>
        /// May be null, in which case Calculate returns zero.
        /// </summary>
        private IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen;

        public ZeitabrechnungsCalculator(AbrechnungsmodulKonfiguration konfiguration, IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen = null)
        {
            this.zeitabrechnungen = zeitabrechnungen;
            Konfiguration = konfiguration;
        }

        /// <summary>
        /// Returns the rounded duration of the first position of the given group type whose group
        /// is billed for the requested side; other types and unbilled groups are skipped, and null
        /// means nothing matched.
        /// </summary>
        private float? GetDauer(IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen, 
            AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP gruppenTyp, bool aussen) 
        {
            foreach (var position in zeitabrechnungen)
            {
                if (position.GruppenTyp != gruppenTyp)
                    continue;
                var gruppe = Konfiguration.GetGruppe(position.GruppenTyp, true, true, position.Ident);
                if (aussen)
                {
                    if (!gruppe.AußenAbgerechnet)
                        continue;
                    return GetAnzurechnendeStunden(position.Dauer);
                }

                if (gruppe.InnenAbgerechnet)
                {
                    return GetAnzurechnendeStunden(position.Dauer);
                }
            }
            return null;
        }

        private decimal GetStundensatz(ZeitabrechnungsPosition position) 
        {
            decimal stundensatz;
            // A zero rate on the position falls back to the group's rate and, as a side effect,
            // overwrites the position's Ident with the group's Ident.
            if (position.Stundensatz == decimal.Zero)
            {
                var gruppe = Konfiguration.GetGruppe(position.GruppenTyp, true, true, position.Ident);
                stundensatz = gruppe.StundenSatz;
                position.Ident = gruppe.Ident;
            }
            else
                stundensatz = position.Stundensatz;
            return stundensatz;
        }

        protected int GetFaktor(decimal betrag, decimal diff)
        {
            // Ceiling of betrag / diff: the cast truncates, and the increment adds one step when a
            // remainder is left; e.g. 1.2 / 0.5 truncates to 2, and 2 × 0.5 < 1.2 gives 3.
            var faktor = (int)(betrag / diff);
            if ((faktor * diff) < betrag)
                faktor++;
            return faktor;
        }

        public decimal Calculate() 
        {
            if (zeitabrechnungen != null)
            {
                return CalcZeitBetrag(zeitabrechnungen);
            }
            return decimal.Zero;
        }

        public decimal CalcZeitBetrag(IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen)
        {
            decimal zeitBetrag = 0;
            if (zeitabrechnungen != null)
            {
                foreach (var position in zeitabrechnungen)
                {
                    // Zeiten abgerechnet auf die Hälfte
                    var dauer = GetAnzurechnendeStunden(position.Dauer);
                    var stundensatz = GetStundensatz(position);
                    // E.g. a duration of 1.2 h rounds to 1.5 h, which adds 120 at a rate of 80.
                    zeitBetrag += (decimal)dauer * stundensatz;
                }
            }
            return zeitBetrag;
        }

        public float GetAnzurechnendeStunden(float dauer) 
        { 
            // Counts half-hour steps and halves them: 2.0 h stays 2.0, while 2.1 h gives 5 steps
            // and so 2.5 h; the float duration is converted to decimal first.
            return (GetFaktor((decimal)dauer, .5M) / 2f);
        }

        public float? GetAussenDauerBy(IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen, 
            AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP gruppenTyp)
        {
            return GetDauer(zeitabrechnungen, gruppenTyp, true);
        }

        public float? GetInnenDauerBy(IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen,
            AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP gruppenTyp)
        {
            return GetDauer(zeitabrechnungen, gruppenTyp, false);
        }

        public decimal? GetStundenSatzBy(IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen, 
            AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP gruppenTyp)
        {
            // Returns the first matching position's own Stundensatz, even when it is zero, without
            // the group fallback that GetStundensatz uses.
            foreach (var position in zeitabrechnungen)
            {
                if (position.GruppenTyp != gruppenTyp)
                    continue;
                return position.Stundensatz;
            }
            return null;
        }
    }
}

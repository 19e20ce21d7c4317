/*
 * Builds the WHERE text for the file search by filling the coreWhere template with three pieces:
 * the caller's filter, a #Lagerort test chosen by the current selection, and an optional extra
 * test inside the history subquery. The template keeps only GBAuftrag rows whose Abschnitt is
 * null. For each GBAuftrag it keeps the history row lh1 with the latest Datum, or rows where lh1
 * has no Datum. SetAll, SetUndefiniert and SetLagerort choose the selection, and GetWhere reads it
 * every time it builds the text.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Aktenfinder.Conditions
{
    public class LagerortCondition : Condition
    {
        enum Auswahl
        {
            All,
            Undefiniert,
            Lagerort
        }

        const string coreWhere =
@"
GBAuftrag.Abschnitt is null
/* Auftragsfilter */
and {0}
/* lagerort */
and {1}
/* Bemerkungsbedingung */
and (
	lh1.Datum=
	(
		select max(Datum) 
		from GBLagerortHistorie as lh2 
		where {2} (#Auftrag=GBAuftrag.ID)
	) 
	or lh1.Datum is null
)";

        /// <summary>
        /// This is called again on each GetWhere, so the filter always reflects the caller's state
        /// at that moment.
        /// </summary>
        private readonly Func<string> GetAuftragFilter;
        /// <summary>
        /// Starts as All, the enum's zero value, so a new condition applies no location test until
        /// a setter is called.
        /// </summary>
        private Auswahl auswahl;
        protected int? LagerortId;

        public LagerortCondition(Func<string> GetAuftragFilter)
        {
            this.GetAuftragFilter = GetAuftragFilter;
        }

        protected override string GetWhere()
        {
            var where = coreWhere;

            string auftragFilter = GetAuftragFilter();
            string lagerortBedingung = GetLagerortBedingung();
            string bemerkungBedingung = GetBemerkungBedingung();

            if (!string.IsNullOrEmpty(bemerkungBedingung))
            {
                // For example, after SetLagerort(3) the subquery is prefixed with 'lh2.#Lagerort =
                // lh1.#Lagerort AND' and the outer test becomes 'GBAuftrag.#Lagerort = 3'. With
                // All, placeholder {2} stays empty.
                bemerkungBedingung = $"lh2.#Lagerort {bemerkungBedingung} AND ";
            }

            return string.Format(where, auftragFilter, lagerortBedingung, bemerkungBedingung);
        }

        public void SetAll()
        {
            auswahl = Auswahl.All;
        }

        public void SetUndefiniert()
        {
            auswahl = Auswahl.Undefiniert;
        }

        public void SetLagerort(int lagerortId)
        {
            LagerortId = lagerortId;
            auswahl = Auswahl.Lagerort;
        }

        private string GetLagerortBedingung()
        {
            switch (auswahl)
            {
                case Auswahl.All: return "1=1";
                case Auswahl.Lagerort: return $"GBAuftrag.#Lagerort = {LagerortId}";
                // Undefiniert ends up here, matching GBAuftrag rows with no #Lagerort.
                default: return $"GBAuftrag.#Lagerort is null";
            }
        }

        private string GetBemerkungBedingung()
        {
            if (auswahl == Auswahl.All)
            {
                return null;
            }

            // Only Lagerort reaches this branch, because All and Undefiniert are handled
            // elsewhere.
            if (auswahl != Auswahl.Undefiniert)
            {
                return "= lh1.#Lagerort";
            }

            return "is null";
        }
    }
}

/*
 * Builds the SQL where condition for the Bearbeitungsstand rows of the order search. Build walks
 * the rows in order, joins each condition to the next with that row's link, and brackets runs of
 * "(ODER)" rows. GetCondition picks an EXISTS, NOT EXISTS, count or all-rows test for each Status.
 * From supplies the shared subselect on GBVorgang, aliased bs and tied to the outer order.
 * InZeitbereich and GetZeitbereich turn a period into day bounds, using the injected today
 * function. ToSql and ToLikePattern write every literal straight into the text, so the result
 * carries no parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using VELVORA.GEObüro.Suche.Enums;

namespace VELVORA.GEObüro.Suche.Data
{
    /// <summary>
    /// Turns the Bearbeitungsstand rows of the order search into one where condition. Each row
    /// tests the Vorgänge (GBVorgang) of the order (GBAuftrag.ID), optionally of one Vorgangsart,
    /// with an EXISTS subselect, so no join is needed.
    /// </summary>
    public class BearbeitungsstandSqlBuilder
    {
        /// <summary>
        /// The current time as the other Vorgang status expressions of the program take it.
        /// </summary>
        private const string Jetzt = "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')";

        /// <summary>
        /// Started (Datum set) and not ended. Überschritten adds a Frist before now; a Vorgang with
        /// a null Frist never matches it, because a comparison with null is not true in SQL.
        /// </summary>
        private const string Offen = "bs.Datum is not null and bs.Ende is null";
        private const string Überschritten = "bs.Datum is not null and bs.Ende is null and bs.Frist < " + Jetzt;
        /// <summary>
        /// Not started yet, but with a planned date.
        /// </summary>
        private const string Geplant = "bs.Datum is null and bs.Geplant is not null";

        /// <summary>
        /// Gives today for the named periods in GetZeitbereich and is called anew on each call
        /// there; the parameterless constructor uses the local DateTime.Today.
        /// </summary>
        private readonly Func<DateTime> heute;

        public BearbeitungsstandSqlBuilder() : this(() => DateTime.Today)
        {
        }

        public BearbeitungsstandSqlBuilder(Func<DateTime> heute)
        {
            this.heute = heute;
        }

        /// <summary>
        /// Each row is joined to the next by its own Verknüpfung; rows after one marked Fertig are
        /// left out, and a run of rows linked by "(ODER)" stands in brackets, so
        /// A UND B (ODER) C UND D gives A AND (B OR C) AND D. With wildcardSuche the Bemerkung
        /// matches anywhere in the text.
        /// </summary>
        public (string where, string join) Build(IEnumerable<Bearbeitungsstand> bearbeitungsstände, bool wildcardSuche)
        {
            // An empty sequence gives an empty where text.
            var where = new StringBuilder();
            // The link of the previous row, which decides the operator written before the current
            // condition; any link other than Und gives OR.
            Verknüpfung? vorherige = null;
            var klammerOffen = false;

            foreach (var bearbeitungsstand in bearbeitungsstände)
            {
                if (vorherige != null)
                {
                    where.Append(vorherige == Verknüpfung.Und ? " AND " : " OR ");
                }

                // Trace for A UND B (ODER) C UND D: B opens the bracket, C follows with OR because
                // B's link was (ODER), and since C's own link is UND the bracket closes right
                // after C.
                if (bearbeitungsstand.Verknüpfung == Verknüpfung.OderInKlammer && !klammerOffen)
                {
                    where.Append("(");
                    klammerOffen = true;
                }

                where.Append(GetCondition(bearbeitungsstand, wildcardSuche));

                if (klammerOffen && bearbeitungsstand.Verknüpfung != Verknüpfung.OderInKlammer)
                {
                    where.Append(")");
                    klammerOffen = false;
                }

                // The condition of the Fertig row itself is still written; only the rows after it
                // are skipped.
                if (bearbeitungsstand.Verknüpfung == Verknüpfung.Fertig)
                {
                    break;
                }

                vorherige = bearbeitungsstand.Verknüpfung;
            }

            // Closes a bracket left open when the last row handled still has the (ODER) link.
            if (klammerOffen)
            {
                where.Append(")");
            }

            // The join is always empty because every condition is a subselect tied to
            // GBAuftrag.ID, so the outer query must name the order table GBAuftrag.
            return (where.ToString(), string.Empty);
        }

        private string GetCondition(Bearbeitungsstand bearbeitungsstand, bool wildcardSuche)
        {
            switch (bearbeitungsstand.Status)
            {
                case Status.KeinVorgangVorhanden:
                    // With no extra condition this means no Vorgang at all for the order, or none
                    // of the Vorgangsart if one is set.
                    return NotExists(bearbeitungsstand, null);
                case Status.KeinGeplanterVorgang:
                    return NotExists(bearbeitungsstand, Geplant);
                case Status.KeinVorgangImZeitbereichVorhanden:
                    return NotExists(bearbeitungsstand, InZeitbereich("bs.Datum", bearbeitungsstand));
                case Status.MehrAlsEinVorgangVorhanden:
                    // A count is needed here, since EXISTS can only tell whether at least one
                    // Vorgang matches.
                    return $"(select count(*) {From(bearbeitungsstand, null)}) > 1";
                case Status.MindestensEinVorgangVorhanden:
                    return Exists(bearbeitungsstand, null);
                case Status.MindestensEinGeplanterVorgangVorhanden:
                    return Exists(bearbeitungsstand, Geplant);
                case Status.MindestensEinVorgangOffen:
                    return Exists(bearbeitungsstand, Offen);
                case Status.MindestensEinVorgangÜberschritten:
                    return Exists(bearbeitungsstand, Überschritten);
                case Status.MindestensEinVorgangAbgeschlossen:
                    return Exists(bearbeitungsstand, "bs.Ende is not null");
                case Status.MindestensEinVorgangNichtAbgeschlossen:
                    return Exists(bearbeitungsstand, "bs.Ende is null");
                case Status.KeinVorgangÜberschrittenAberMindestensEinerOffen:
                    // Both parts stand in brackets so the outer AND or OR of Build cannot split
                    // them.
                    return $"({NotExists(bearbeitungsstand, Überschritten)} and {Exists(bearbeitungsstand, Offen)})";
                case Status.AlleVorgängeOffen:
                    return Alle(bearbeitungsstand, Offen);
                case Status.AlleVorgängeAbgeschlossen:
                    return Alle(bearbeitungsstand, "bs.Ende is not null");
                case Status.AlleVorgängeÜberschritten:
                    return Alle(bearbeitungsstand, Überschritten);
                case Status.GeplantImZeitbereich:
                    // Only Vorgänge not yet started count, so a started one with a planned date in
                    // range does not match.
                    return Exists(bearbeitungsstand, "bs.Datum is null and " + InZeitbereich("bs.Geplant", bearbeitungsstand));
                case Status.StartInZeitbereich:
                    return Exists(bearbeitungsstand, InZeitbereich("bs.Datum", bearbeitungsstand));
                case Status.FristInZeitbereich:
                    return Exists(bearbeitungsstand, InZeitbereich("bs.Frist", bearbeitungsstand));
                case Status.EndeInZeitbereich:
                    return Exists(bearbeitungsstand, InZeitbereich("bs.Ende", bearbeitungsstand));
                case Status.HatAdressat:
                    return Exists(bearbeitungsstand, "bs.#Adresse = " + ToSql(bearbeitungsstand.AdresseId));
                case Status.HatBearbeiter:
                    return Exists(bearbeitungsstand, "bs.#Benutzer#Bearbeiter = " + ToSql(bearbeitungsstand.BenutzerBearbeiterId));
                case Status.HatBemerkung:
                    return Exists(bearbeitungsstand, "bs.Bemerkung like " + ToLikePattern(bearbeitungsstand.Bemerkung, wildcardSuche));
                default:
                    throw new ArgumentOutOfRangeException(nameof(bearbeitungsstand.Status), bearbeitungsstand.Status, null);
            }
        }

        private static string From(Bearbeitungsstand bearbeitungsstand, string bedingung)
        {
            // The alias bs is what every condition text in this class refers to.
            var from = "from GBVorgang bs where bs.#Auftrag = GBAuftrag.ID";
            if (bearbeitungsstand.VorgangsartId != null)
            {
                from += " and bs.#Vorgangsart = " + ToSql(bearbeitungsstand.VorgangsartId);
            }
            if (!string.IsNullOrEmpty(bedingung))
            {
                // The condition is bracketed so an OR inside it cannot escape the AND with the
                // order and Vorgangsart tests.
                from += $" and ({bedingung})";
            }
            return from;
        }

        private static string Exists(Bearbeitungsstand bearbeitungsstand, string bedingung)
        {
            return $"exists (select 1 {From(bearbeitungsstand, bedingung)})";
        }

        private static string NotExists(Bearbeitungsstand bearbeitungsstand, string bedingung)
        {
            return "not " + Exists(bearbeitungsstand, bedingung);
        }

        /// <summary>
        /// At least one Vorgang, and none that misses the condition.
        /// </summary>
        private static string Alle(Bearbeitungsstand bearbeitungsstand, string bedingung)
        {
            // The first EXISTS keeps orders without any Vorgang from matching, since the NOT
            // EXISTS part alone would be true for them.
            return $"({Exists(bearbeitungsstand, null)} and not exists (select 1 {From(bearbeitungsstand, null)} and not ({bedingung})))";
        }

        /// <summary>
        /// Whole days from Von up to and including Bis; a missing bound leaves that side open.
        /// </summary>
        private string InZeitbereich(string spalte, Bearbeitungsstand bearbeitungsstand)
        {
            var (von, bis) = GetZeitbereich(bearbeitungsstand);
            // Demands a value in the column, so a missing date never counts as inside even a fully
            // open range.
            var bedingungen = new List<string> { spalte + " is not null" };
            if (von != null)
            {
                // Date drops the time, so the range starts at midnight of Von.
                bedingungen.Add($"{spalte} >= {ToSql(von.Value.Date)}");
            }
            if (bis != null)
            {
                // Compared with less than the next midnight, so any time on the Bis day is
                // included: Bis on the 10th gives less than the 11th at 00:00.
                bedingungen.Add($"{spalte} < {ToSql(bis.Value.Date.AddDays(1))}");
            }
            return string.Join(" and ", bedingungen);
        }

        /// <summary>
        /// The named periods are whole calendar periods around today; weeks start on Monday.
        /// Absolute and relative ranges take the entered Von and Bis.
        /// </summary>
        public (DateTime? von, DateTime? bis) GetZeitbereich(Bearbeitungsstand bearbeitungsstand)
        {
            var tag = heute().Date;
            var monat = new DateTime(tag.Year, tag.Month, 1);
            // Month 8 gives (8 - 1) / 3 * 3 + 1 = 7, so the quarter starts in month 7; integer
            // division does the rounding down.
            var quartal = new DateTime(tag.Year, (tag.Month - 1) / 3 * 3 + 1, 1);
            var jahr = new DateTime(tag.Year, 1, 1);
            // Steps back to Monday: DayOfWeek counts Sunday as 0, so Sunday gives (0 + 6) % 7 = 6
            // days back and Monday gives 0.
            var woche = tag.AddDays(-(((int)tag.DayOfWeek + 6) % 7));

            switch (bearbeitungsstand.Zeitbereich)
            {
                case Zeitbereich.lfd_Monat:
                    // The last day is the day before the first of the next month, so month lengths
                    // and leap years need no table.
                    return (monat, monat.AddMonths(1).AddDays(-1));
                case Zeitbereich.Vormonat:
                    return (monat.AddMonths(-1), monat.AddDays(-1));
                case Zeitbereich.lfd_Quartal:
                    return (quartal, quartal.AddMonths(3).AddDays(-1));
                case Zeitbereich.Vorquartal:
                    return (quartal.AddMonths(-3), quartal.AddDays(-1));
                case Zeitbereich.lfd_Jahr:
                    return (jahr, jahr.AddYears(1).AddDays(-1));
                case Zeitbereich.Vorjahr:
                    return (jahr.AddYears(-1), jahr.AddDays(-1));
                case Zeitbereich.lfd_Woche:
                    return (woche, woche.AddDays(6));
                case Zeitbereich.next_Woche:
                    return (woche.AddDays(7), woche.AddDays(13));
                case Zeitbereich.last_Woche:
                    return (woche.AddDays(-7), woche.AddDays(-1));
                // Every other Zeitbereich takes Von and Bis as entered, and either may be null.
                default:
                    return (bearbeitungsstand.Von, bearbeitungsstand.Bis);
            }
        }

        private static string ToSql(int? id)
        {
            // Invariant culture keeps the number free of group separators; a null id is written as
            // the literal null.
            return id?.ToString(CultureInfo.InvariantCulture) ?? "null";
        }

        private static string ToSql(DateTime datum)
        {
            // The s format gives the sortable year-month-day T hours:minutes:seconds form,
            // whatever the current culture.
            return string.Format(CultureInfo.InvariantCulture, "'{0:s}'", datum);
        }

        /// <summary>
        /// '*' and '?' become '%' and '_' as in the other search fields, and single quotes are
        /// doubled; with wildcardSuche the text may stand anywhere in the Bemerkung.
        /// </summary>
        private static string ToLikePattern(string bemerkung, bool wildcardSuche)
        {
            // A null Bemerkung counts as empty; with wildcardSuche that becomes the pattern '%',
            // which matches every non-null Bemerkung.
            var muster = (bemerkung ?? string.Empty).Replace('?', '_').Replace('*', '%');
            if (wildcardSuche)
            {
                if (!muster.StartsWith("%"))
                {
                    muster = "%" + muster;
                }
                if (!muster.EndsWith("%"))
                {
                    muster += "%";
                }
            }
            // Quotes are doubled last, after the wildcard handling, so the whole pattern stays one
            // SQL string literal.
            return "'" + muster.Replace("'", "''") + "'";
        }
    }
}

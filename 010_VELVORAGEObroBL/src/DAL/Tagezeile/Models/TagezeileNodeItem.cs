/*
 * Wraps one DataRow of a day-sheet entry and exposes its columns as typed properties whose setters
 * keep times, hours, costs and the row error consistent. Each setter returns early on an equal
 * value, snapshots the dependent values, writes the column, runs the On…Changed hooks and then
 * calls OnPropertyChanged with the before and after values. The hooks form a chain: Start, Bis or
 * Pause recompute IstDauer from the span; IstDauer recomputes Bis, Kosten and the 24-hour check;
 * Datum re-dates Start and Bis. The equality guards at the top of the setters end these chains
 * once a recomputed value matches the stored one.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.DAL.Tagezeile.Models
{
    public partial class TagezeileNodeItem : DataRowItem, ITagezeileNodeItem
    {
        /// <summary>
        /// Read by CalcKosten and OnNachtarbeitChanged without a null check, so it must be assigned
        /// before any setter reaches those paths.
        /// </summary>
        public ITagezeilenItemOptions Options { get; set; }

        public TagezeileNodeItem(DataRow row)
            : base(row)
        {
        }

        public int Id { get => GetValue<int>(); }
        
        [Column("#Mitarbeiter")]
        public int? MitarbeiterId
        {
            get => GetValue<int?>("#Mitarbeiter");
            set
            {
                // The guard returns before any write or notification, so assigning the current
                // value has no side effects; the other setters follow the same pattern.
                if (MitarbeiterId == value)
                    return;

                var currentValue = MitarbeiterId;
                SetValue("#Mitarbeiter", value);
                OnPropertyChanged(nameof(MitarbeiterId), currentValue, MitarbeiterId);
            }
        }

        public DateTime? Datum
        {
            get => GetValue<DateTime?>();
            set
            {
                if (Datum == value)
                    return;

                var currentValue = Datum;

                // Start and Bis are read before the write because both getters re-date their
                // stored times against Datum, so after the write they return values moved to the
                // new day; the old snapshots feed the notifications.
                var currentStart = Start;
                var currentBis = Bis;

                SetValue(value);

                // Recomputes IstDauer from the re-dated span; OnBisChanged below does the same,
                // and the IstDauer guard turns the second pass into a no-op when nothing changed.
                OnStartChanged();
                OnPropertyChanged(nameof(Start), currentStart, Start);

                OnBisChanged();
                OnPropertyChanged(nameof(Bis), currentBis, Bis);

                OnPropertyChanged(nameof(Datum), currentValue, Datum);
            }
        }

        [Column("_kosten")]
        public decimal Kosten
        {
            get => GetValue<decimal>("_kosten");
            set
            {
                if (Kosten == value)
                    return;

                var currentValue = Kosten;
                SetValue("_kosten", value);
                OnPropertyChanged(nameof(Kosten), currentValue, Kosten);
            }
        }

        [Column("_Ist#Dauer")]
        [System.ComponentModel.Browsable(false)]
        public float IstDauer
        {
            get => GetValue<float>("_Ist#Dauer");
            set
            {
                if (IstDauer == value)
                    return;

                var currentValue = IstDauer;
                // The old StundenGeleistet is captured so OnPropertyChanged can tell whether
                // StundenAbzurechnen still equalled it and should follow the new value.
                var currentStundenGeleistet = StundenGeleistet;
                SetValue("_Ist#Dauer", value);

                // Kosten is derived from the hours, so it is recalculated before the
                // StundenGeleistet notification; OnIstDauerChanged then recomputes Bis from Start
                // plus the new duration and rechecks the 24-hour limit.
                OnStundenGeleistetChanged();
                OnPropertyChanged(nameof(StundenGeleistet), currentStundenGeleistet, StundenGeleistet);

                OnIstDauerChanged();
                OnPropertyChanged(nameof(IstDauer), currentValue, IstDauer);
            }
        }

        public float StundenGeleistet
        {
            // Hours are always read through KorrigiereStunden, so the value seen here may differ
            // from the raw IstDauer column.
            get => KorrigiereStunden(IstDauer);
            set
            {
                if (StundenGeleistet == value)
                    return;

                var current = StundenGeleistet;
                // Writing IstDauer runs its own chain, including a StundenGeleistet notification
                // that lets StundenAbzurechnen follow; the repeated notification below passes the
                // same old value, which no longer matches StundenAbzurechnen, so it changes
                // nothing further.
                IstDauer = KorrigiereStunden(value);

                OnStundenGeleistetChanged();
                OnPropertyChanged(nameof(StundenGeleistet), current, StundenGeleistet);
            }
        }

        [Column("start_Uhrzeit")]
        public DateTime? Start
        {
            get
            {
                // The stored start may carry a different day than Datum; it is moved onto Datum's
                // day and written back, and if the row was Unchanged the change is accepted so
                // that a mere read does not mark the row modified.
                var start = GetValue<DateTime?>("start_Uhrzeit");
                if (IsDateDifferent(start, Datum))
                {
                    var state = Row.RowState;
                    start = SetDate(start, true);
                    SetValue("start_Uhrzeit", start);

                    if (state == DataRowState.Unchanged)
                        Row.AcceptChanges();
                }
                return start;
            }
            set
            {
                if (Start == value)
                    return;

                var currentValue = Start;

                var currentBis = Bis;

                // A value on another day is moved to Datum's day at the same hour and minute; with
                // midnightIsCurrentDay true, 00:00 stays on Datum's day.
                value = SetDate(value, true);
                SetValue("start_Uhrzeit", value);

                // Bis depends on Start through the overnight rule, so it is snapshotted and
                // notified first; both hooks recompute IstDauer from the new span.
                OnBisChanged();
                OnPropertyChanged(nameof(Bis), currentBis, Bis);

                OnStartChanged();
                OnPropertyChanged(nameof(Start), currentValue, Start);
            }
        }

        /// <summary>
        /// Null is returned unchanged, and so is any value while Datum is null. Otherwise a value
        /// already on the reference day keeps its seconds, while one on another day is rebuilt from
        /// hour and minute only, dropping seconds.
        /// </summary>
        private DateTime? SetDate(DateTime? value, bool midnightIsCurrentDay)
        {
            if (value is null || !Datum.HasValue)
                return value;

            var datetime = value.Value;
            var referenceDate = GetReferenceDate(datetime, midnightIsCurrentDay);
            if (IsDateDifferent(datetime, referenceDate))
                value = SetDate(datetime, referenceDate);

            return value;
        }

        /// <summary>
        /// Example: with Datum on day D, a time of 00:00 and midnightIsCurrentDay false gives D+1,
        /// so an end at midnight closes day D rather than starting it; any other time, or the Start
        /// case, gives D.
        /// </summary>
        private DateTime GetReferenceDate(DateTime datetime, bool midnightIsCurrentDay)
        {
            var referenceDate = Datum.Value.Date;

            if (!midnightIsCurrentDay && IsTimeMidnight(datetime))
                referenceDate = referenceDate.AddDays(1);

            return referenceDate;
        }

        private DateTime SetDate(DateTime datetime, DateTime referenceDate)
        {
            var result = referenceDate.Date;
            result = result.AddHours(datetime.Hour);
            return result.AddMinutes(datetime.Minute);
        }

        /// <summary>
        /// Compares only when both sides have a value; a missing side counts as the same day, so
        /// nothing is re-dated.
        /// </summary>
        private bool IsDateDifferent(DateTime? date1, DateTime? date2)
        {
            if (date1.HasValue && date2.HasValue)
                return date1.Value.Date != date2.Value.Date;

            return false;
        }

        private bool IsTimeMidnight(DateTime value)
        {
            return value.Hour == 0 && value.Minute == 0;
        }

        public DateTime? Bis
        {
            get
            {
                // Unlike Start, this getter never writes the normalised value back; it re-dates
                // and applies the overnight rule on every read.
                var bis = GetValue<DateTime?>();
                bis = SetDate(bis, false);
                return AddDayToBisIfOvernight(bis);
            }
            set
            {
                if (Bis == value)
                    return;

                var currentValue = Bis;

                value = SetDate(value, false);
                // Example: Start 22:00 and Bis entered as 02:00 on Datum's day; 02:00 is earlier
                // than Start, so a day is added and the span becomes 4 hours.
                value = AddDayToBisIfOvernight(value);
                SetValue(value);

                OnBisChanged();
                OnPropertyChanged(nameof(Bis), currentValue, Bis);
            }
        }

        private DateTime? AddDayToBisIfOvernight(DateTime? bis)
        {
            // At most one day is added, and only when both Start and bis have values.
            if (Start.HasValue && bis.HasValue && bis < Start)
                bis = bis.Value.AddDays(1);

            return bis;
        }

        [Column("#Tätigkeitsart")]
        public int? TätigkeitsartId
        {
            get => GetValue<int?>("#Tätigkeitsart");
            set
            {
                if (TätigkeitsartId == value)
                    return;

                var currentValue = TätigkeitsartId;

                // StundenGeleistet is read before and after the write, and Kosten is recalculated,
                // so the notification compares the hours across the activity-type change.
                var currentStundenGeleistet = StundenGeleistet;
                SetValue("#Tätigkeitsart", value);

                OnStundenGeleistetChanged();
                OnPropertyChanged(nameof(StundenGeleistet), currentStundenGeleistet, StundenGeleistet);

                OnTätigkeitsartIdChanged();
                OnPropertyChanged(nameof(TätigkeitsartId), currentValue, TätigkeitsartId);
            }
        }

        [Column("#Auftrag")]
        public int? AuftragId
        {
            get => GetValue<int?>("#Auftrag");
            set
            {
                if (AuftragId == value)
                    return;

                var currentValue = AuftragId;
                SetValue("#Auftrag", value);
                OnAuftragIdChanged();
                OnPropertyChanged(nameof(AuftragId), currentValue, AuftragId);
            }
        }

        [Column("#Mitarbeitergruppe#abrechnen_als")]
        public int? MitarbeiterGruppeAbrechnenAlsId
        {
            get => GetValue<int?>("#Mitarbeitergruppe#abrechnen_als");
            set
            {
                if (MitarbeiterGruppeAbrechnenAlsId == value)
                    return;

                var currentValue = MitarbeiterGruppeAbrechnenAlsId;
                SetValue("#Mitarbeitergruppe#abrechnen_als", value);
                OnPropertyChanged(nameof(MitarbeiterGruppeAbrechnenAlsId), currentValue, MitarbeiterGruppeAbrechnenAlsId);
            }
        }

        
        public string Bemerkung
        {
            get => GetValue<string>();
            set
            {
                // Ordinal comparison: a difference in case alone counts as a change and is
                // written.
                if (string.Equals(Bemerkung, value, System.StringComparison.Ordinal))
                    return;

                var current = Bemerkung;
                SetValue(value);
                OnPropertyChanged(nameof(Bemerkung), current, Bemerkung);
            }
        }

        
        public float? Pause
        {
            get => GetValue<float?>();
            set
            {
                if (Pause == value)
                    return;

                var currentValue = Pause;
                // Only a non-null pause goes through KorrigiereStunden; null clears the column,
                // and CalcStundenGeleistet and VerifyTime then treat the pause as 0.
                if (value.HasValue)
                    value = KorrigiereStunden(value.Value);

                SetValue(value);
                OnPauseChanged();
                OnPropertyChanged(nameof(Pause), currentValue, Pause);
            }
        }

        [Column("Soll#Dauer")]
        public float StundenAbzurechnen
        {
            get => GetValue<float>("Soll#Dauer");
            set
            {
                // The guard compares the uncorrected input, while the stored value is the
                // KorrigiereStunden result.
                if (StundenAbzurechnen == value)
                    return;

                var currentValue = StundenAbzurechnen;
                value = KorrigiereStunden(value);
                SetValue("Soll#Dauer", value);
                OnPropertyChanged(nameof(StundenAbzurechnen), currentValue, StundenAbzurechnen);
            }
        }

        [Column("_km")]
        public int? Km
        {
            get => GetValue<int?>("_km");
            set
            {
                if (Km == value)
                    return;

                var currentValue = Km;
                SetValue("_km", value);
                OnPropertyChanged(nameof(Km), currentValue, Km);
            }
        }

        
        public bool Privat
        {
            get => GetValue<bool>();
            set
            {
                if (Privat == value)
                    return;

                var currentValue = Privat;
                SetValue(value);
                OnPropertyChanged(nameof(Privat), currentValue, Privat);
            }
        }

        [Column("Beifahrer")]
        public int? Beifahrer
        {
            get => GetValue<int?>("Beifahrer");
            set
            {
                if (Beifahrer == value)
                    return;

                var currentValue = Beifahrer;
                SetValue("Beifahrer", value);
                OnPropertyChanged(nameof(Beifahrer), currentValue, Beifahrer);
            }
        }

        public bool Abgerechnet
        {
            get => GetValue<bool>();
            set
            {
                if (Abgerechnet == value)
                    return;

                var currentValue = Abgerechnet;
                SetValue(value);
                OnPropertyChanged(nameof(Abgerechnet), currentValue, Abgerechnet);
            }
        }

        [Column("_sortierung")]
        public int? Sortierung
        {
            get => GetValue<int?>("_sortierung");
            set
            {
                if (Sortierung == value)
                    return;

                var currentValue = Sortierung;
                SetValue("_sortierung", value);
                OnPropertyChanged(nameof(Sortierung), currentValue, Sortierung);
            }
        }

        [Column("_master")]
        public int? MasterId
        {
            get => GetValue<int?>("_master");
            set
            {
                if (MasterId == value)
                    return;

                var currentValue = MasterId;
                SetValue("_master", value);
                OnPropertyChanged(nameof(MasterId), currentValue, MasterId);
            }
        }

        
        public bool Nachtarbeit
        {
            get => GetValue<bool>();
            set
            {
                if (Nachtarbeit == value)
                    return;

                var currentValue = Nachtarbeit;
                SetValue(value);
                // Nachtarbeit is written before the hook runs because the hook reads it to decide
                // whether to set or clear Start.
                OnNachtarbeitChanged();
                OnPropertyChanged(nameof(Nachtarbeit), currentValue, Nachtarbeit);
            }
        }

        public bool? Außerorts
        {
            get => GetValue<bool?>();
            set
            {
                if (Außerorts == value)
                    return;

                var currentValue = Außerorts;
                SetValue(value);
                OnPropertyChanged(nameof(Außerorts), currentValue, Außerorts);
            }
        }

        /// <summary>
        /// OnBisChanged and OnStartChanged share one effect: IstDauer is recomputed from the span,
        /// which then cascades through the IstDauer setter.
        /// </summary>
        protected void OnBisChanged()
        {
            CalcStundenGeleistet();
        }

        protected void OnStartChanged()
        {
            CalcStundenGeleistet();
        }

        private void OnIstDauerChanged()
        {
            // Order matters: CalcBis uses the new IstDauer, CalcKosten uses the StundenGeleistet
            // derived from it, and VerifyTime checks the result.
            CalcBis();
            CalcKosten();
            VerifyTime();
        }

        private void OnStundenGeleistetChanged()
        {
            CalcKosten();
        }

        private void VerifyTime()
        {
            // Example: IstDauer 20 with Pause 5 sums to 25, so the row gets an error; IstDauer 20
            // with no pause sets RowError to null, clearing whatever error text the row had.
            if (IstDauer + Pause.GetValueOrDefault() > 24)
            {
                Row.RowError = "Der Tag hat nur 24 Stunden!";
                return;
            }

            Row.RowError = null;
        }

        protected void OnPauseChanged()
        {
            // The pause is subtracted from the span to get IstDauer and then added back in
            // VerifyTime, so the 24-hour check covers the whole span.
            CalcStundenGeleistet();
            VerifyTime();
        }

        protected void OnNachtarbeitChanged()
        {
            // Needs Datum, Options and Options.NachtzeitStart to have values, or the reads throw.
            // Clearing Nachtarbeit sets Start to null, after which CalcStundenGeleistet does
            // nothing and IstDauer keeps its last value.
            if (Nachtarbeit)
            {
                var datum = Datum.Value;
                Start = new DateTime(datum.Year, datum.Month, datum.Day,
                    TimeConverter.ConvertFloat2Stunden(Options.NachtzeitStart.Value),
                    TimeConverter.ConvertFloat2Minuten(Options.NachtzeitStart.Value), 0);
            }
            else
                Start = null;
        }

        /// <summary>
        /// Only the StundenGeleistet notification has an effect: StundenAbzurechnen follows the
        /// worked hours only while it still equals their old value. Example: both are 8 and the
        /// hours become 9; with an AuftragId it becomes 9, without one 0; had it been 6, it stays
        /// 6.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            if (propertyName == nameof(StundenGeleistet) && before != null && before.Equals(StundenAbzurechnen))
                StundenAbzurechnen = AuftragId.HasValue ? (float)after : 0;
        }

        /// <summary>
        /// Example: Start 08:00, Bis 16:30 and Pause 0.5 give 8.5 − 0.5 = 8.0 hours. Unless both
        /// Start and Bis are set, IstDauer is left as it is.
        /// </summary>
        private void CalcStundenGeleistet()
        {
            if (Start is { } start && Bis is { } end)
                IstDauer = (float)(end - start).TotalHours - Pause.GetValueOrDefault();
        }

        /// <summary>
        /// A duration of zero or less, or no Start, clears Bis instead of computing an end.
        /// </summary>
        private void CalcBis()
        {
            if (Start is null || IstDauer <= 0)
                Bis = null;
            else
            {
                Bis = AddStundenGeleistetToStart();
            }
        }

        private DateTime? AddStundenGeleistetToStart()
        {
            // The pause is added back because IstDauer excludes it. Example: Start 08:00, IstDauer
            // 7.75 and Pause 0.5 give 16:15.
            var timeSpanInHours = IstDauer + Pause.GetValueOrDefault();
            
            var result = Start.Value.AddHours(timeSpanInHours);
            return RoundUpToNearestMinute(result);
        }

        private DateTime RoundUpToNearestMinute(DateTime dt)
        {
            // Thirty or more seconds move up to the next full minute; fewer are kept, not
            // truncated, and sub-second fractions are left alone. Example: 16:14:45 becomes
            // 16:15:00, while 16:14:10 stays.
            if (dt.Second >= 30)
            {
                var secondsToAdd = 60 - dt.Second;
                dt = dt.AddSeconds(secondsToAdd);
            }
            return dt;
        }

        private void CalcKosten()
        {
            // Kosten is left unchanged when no hourly rate is set. Example: a rate of 60 and 7.5
            // hours give 450.
            if (Options.KostenProStunde.HasValue)
                Kosten = Options.KostenProStunde.Value * (decimal)StundenGeleistet;
        }

        public bool HasAuftrag()
        {
            return AuftragId is not null;
        }

        public bool HasValueInVonBis()
        {
            // True only when both Start and Bis have values; the reads go through the getters, so
            // Start may be re-dated and written back as a side effect.
            if (Start.HasValue)
                return Bis.HasValue;
            return false;
        }

        public bool IsAbzurechnenReadonly()
        {
            // Without an Auftrag the field is read-only, which matches OnPropertyChanged setting
            // StundenAbzurechnen to 0 in that case.
            return !HasAuftrag() || IsStundenGeleistetEqualToAbzurechnen();
        }
    }
}

/*
 * A DataRow-backed time-sheet line that keeps its date, start, end, pause, worked hours, billable
 * hours and cost consistent. Each setter writes its column first and then runs the recalculation
 * hooks. A change to Start, Bis or Pause recomputes IstDauer, and a change to IstDauer recomputes
 * Bis and Kosten and checks the 24-hour limit. The equality guard at the top of each setter ends
 * this cycle once a recomputed value equals the stored one. The private three-argument
 * OnPropertyChanged reacts only to StundenGeleistet, which it uses to keep StundenAbzurechnen in
 * step. Options must be set before the cost or night-work paths run.
 */
namespace VELVORA.GEObüro.Tagebuch.Models
{
    using VELVORA.Core.Contracts.Data;
    using VELVORA.Core.Data;
    using VELVORA.GEObüro.Contracts.DAL;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Common;
    using VELVORA.Core;

    public partial class TagezeileNodeItem : DataRowItem, ITagezeileNodeItem, IDataRow
    {
        /// <summary>
        /// Supplies the hourly cost rate and the night-shift start time, and is read without a null
        /// check.
        /// </summary>
        public ITagezeilenItemOptions Options { get; set; }

        public TagezeileNodeItem(DataRow row) : base(row)
        {
        }

        public int Id => GetValue<int>();

        public DateTime? Datum
        {
            get => GetValue<DateTime?>();
            set
            {
                if (Nullable.Equals(Datum, value))
                    return;

                // Start and Bis are re-dated onto Datum whenever they are read, so their old
                // values must be captured before the new date is written.
                var before = Datum;
                var bisBefore = Bis;
                var startBefore = Start;

                SetValue(value);

                // The start hook runs before the end hook. Both recompute IstDauer from the
                // re-dated times.
                OnStartChanged();
                OnPropertyChanged("Start", startBefore, Start);

                OnBisChanged();
                OnPropertyChanged("Bis", bisBefore, Bis);

                OnPropertyChanged("Datum", before, Datum);
            }
        }

        [Column("_kosten")]
        public decimal Kosten
        {
            get => GetValue<decimal>("_kosten");
            set
            {
                if (Kosten.Equals(value))
                    return;

                var before = Kosten;
                SetValue("_kosten", value);
                OnPropertyChanged("Kosten", before, Kosten);
            }
        }

        [Column("_Ist#Dauer")]
        [Browsable(false)]
        public float IstDauer
        {
            get => GetValue<float>("_Ist#Dauer");
            set
            {
                if (IstDauer == value)
                    return;

                var before = IstDauer;
                // The old worked hours are captured so the sync in OnPropertyChanged can tell
                // whether StundenAbzurechnen still matched them.
                var stundenGeleisteBefore = StundenGeleistet;
                
                SetValue("_Ist#Dauer", value);
                OnPropertyChanged("StundenGeleistet", stundenGeleisteBefore, StundenGeleistet);

                // Runs after the write so that Bis, Kosten and the 24-hour check all see the new
                // duration.
                OnIstDauerChanged();
                OnPropertyChanged("IstDauer", before, IstDauer);
            }
        }

        public float StundenGeleistet
        {
            // Worked hours are IstDauer passed through KorrigiereStunden and are not stored
            // separately.
            get => KorrigiereStunden(IstDauer);
            set
            {
                if (StundenGeleistet == value)
                    return;

                var before = StundenGeleistet;
                
                // Goes through the IstDauer setter, which raises the worked-hours sync and runs
                // the end-time and cost hooks.
                IstDauer = KorrigiereStunden(value);

                OnPropertyChanged("StundenGeleistet", before, StundenGeleistet);
            }
        }

        [Column("start_Uhrzeit")]
        public DateTime? Start
        {
            get
            {
                var value = GetValue<DateTime?>("start_Uhrzeit");
                // A stored start on another day is moved onto Datum. Because 00:00 counts as the
                // current day here, a start at midnight stays on Datum.
                if (IsDateDifferent(value, Datum))
                {
                    // Fix and save new value to database
                    var oldRowState = Row.RowState;
                    value = SetDate(value, true);
                    SetValue("start_Uhrzeit", value);

                    // Must reset row to prevent modification on first load
                    // to prevent the Timesheet being registered as modified.
                    if (oldRowState == DataRowState.Unchanged)
                        Row.AcceptChanges();
                }

                return value;
            } 
            set
            {
                if (Nullable.Equals(Start, value))
                    return;

                var before = Start;

                value = SetDate(value, true);
                SetValue("start_Uhrzeit", value);

                OnStartChanged();
                OnPropertyChanged("Start", before, Start);
            }
        }

        /// <summary>
        /// Returns null unchanged, and returns the value unchanged when there is no Datum.
        /// Otherwise it moves the time onto the reference day, keeping hours and minutes and
        /// dropping the seconds. For example, 14:35:50 stored on another day becomes 14:35:00 on
        /// Datum.
        /// </summary>
        private DateTime? SetDate(DateTime? value, bool midnightIsCurrentDay)
        {
            if (value == null || Datum == null)
                return value;

            var datetime = value.Value;
            var referenceDate = GetReferenceDate(datetime, midnightIsCurrentDay);

            if (IsDateDifferent(datetime, referenceDate))
                value = SetDate(datetime, referenceDate);
                
            return value;
        }

        private DateTime GetReferenceDate(DateTime datetime, bool midnightIsCurrentDay)
        {
            var date = Datum.Value.Date;
            // An end time of exactly 00:00 means the end of the day. With Datum on day D, a shift
            // from 22:00 to 00:00 ends at 00:00 on day D+1 and lasts 2 hours.
            if (!midnightIsCurrentDay && IsTimeMidnight(datetime))
                date = date.AddDays(1);

            return date;
        }

        private DateTime SetDate(DateTime datetime, DateTime referenceDate)
        {
            var value = referenceDate.Date;
            value = value.AddHours(datetime.Hour);
            return value.AddMinutes(datetime.Minute);
        }

        private bool IsDateDifferent(DateTime? date1, DateTime? date2) => 
            date1.HasValue && date2.HasValue && date1.Value.Date != date2.Value.Date;

        private bool IsTimeMidnight(DateTime value) => 
            value.Hour == 0 && value.Minute == 0;

        public DateTime? Bis
        {
            get
            {
                var date = GetValue<DateTime?>();
                // The getter re-dates on every read but, unlike Start, never writes the corrected
                // value back to the row.
                return SetDate(date, false); // Date could be stored wrongly (too much/little) in database
            }
            set
            {
                if (Nullable.Equals(Bis, value))
                    return;

                var before = Bis;

                // Uses the end-time rule, so a midnight end moves to the next day before it is
                // stored.
                value = SetDate(value, false);
                SetValue(value);

                OnBisChanged();
                OnPropertyChanged("Bis", before, Bis);
            }
        }

        [Column("#Tätigkeitsart")]
        public int? TätigkeitsartId
        {
            // Reads the column as a nullable int, so a null in the row is returned as null.
            get => GetValue<int?>("#Tätigkeitsart");
            set
            {
                if (Nullable.Equals(TätigkeitsartId, value))
                    return;

                var before = TätigkeitsartId;
                var stundenGeleisteBefore = StundenGeleistet;

                SetValue("#Tätigkeitsart", value);
                OnPropertyChanged("StundenGeleistet", stundenGeleisteBefore, StundenGeleistet);

                OnTätigkeitsartIdChanged();
                OnPropertyChanged("TätigkeitsartId", before, TätigkeitsartId);
            }
        }

        [Column("#Auftrag")]
        public int? AuftragId
        {
            get => GetValue<int?>("#Auftrag");
            set
            {
                if (Nullable.Equals(AuftragId, value))
                    return;

                var before = AuftragId;

                SetValue("#Auftrag", value);

                OnAuftragIdChanged();
                OnPropertyChanged("AuftragId", before, AuftragId);
            }
        }

        [Column("#Mitarbeitergruppe#abrechnen_als")]
        public int? MitarbeiterGruppeAbrechnenAlsId
        {
            get => GetValue<int?>("#Mitarbeitergruppe#abrechnen_als");
            set
            {
                if (Nullable.Equals(MitarbeiterGruppeAbrechnenAlsId, value))
                    return;

                var before = MitarbeiterGruppeAbrechnenAlsId;

                SetValue("#Mitarbeitergruppe#abrechnen_als", value);
                OnPropertyChanged("MitarbeiterGruppeAbrechnenAlsId", before, MitarbeiterGruppeAbrechnenAlsId);
            }
        }

        public string Bemerkung
        {
            get => GetValue<string>();
            set
            {
                if (string.Equals(Bemerkung, value, StringComparison.Ordinal))
                    return;

                var before = Bemerkung;

                SetValue(value);
                OnPropertyChanged("Bemerkung", before, Bemerkung);
            }
        }

        public float? Pause
        {
            get => GetValue<float?>();
            set
            {
                if (Nullable.Equals(Pause, value))
                    return;

                var before = Pause;

                // A null pause is stored as null, and the later calculations read it as 0.
                if (value != null)
                    value = KorrigiereStunden(value.Value);

                SetValue(value);

                OnPauseChanged();
                OnPropertyChanged("Pause", before, Pause);
            }
        }

        [Column("Soll#Dauer")]
        public float StundenAbzurechnen
        {
            get => GetValue<float>("Soll#Dauer");
            set
            {
                if (StundenAbzurechnen == value)
                    return;

                var before = StundenAbzurechnen;
                // The old value is compared before KorrigiereStunden is applied, so the equality
                // guard checks the raw input.
                value = KorrigiereStunden(value);

                SetValue("Soll#Dauer", value);
                OnPropertyChanged("StundenAbzurechnen", before, StundenAbzurechnen);
            }
        }

        [Column("_km")]
        public int? Km
        {
            get => GetValue<int?>("_km");
            set
            {
                if (Nullable.Equals(Km, value))
                    return;

                var before = Km;

                SetValue("_km", value);
                OnPropertyChanged("Km", before, Km);
            }
        }

        public bool Privat
        {
            get => GetValue<bool>();
            set
            {
                if (Privat.Equals(value))
                    return;

                var before = Privat;

                SetValue(value);
                OnPropertyChanged("Privat", before, Privat);
            }
        }

        [Column("Beifahrer")]
        public int? BeifahrerId
        {
            get => GetValue<int?>("Beifahrer");
            set
            {
                if (Nullable.Equals(BeifahrerId, value))
                    return;

                var before = BeifahrerId;

                SetValue("Beifahrer", value);
                OnPropertyChanged("BeifahrerId", before, BeifahrerId);
            }
        }

        public bool Abgerechnet
        {
            get => GetValue<bool>();
            set
            {
                if (Abgerechnet.Equals(value))
                    return;

                var before = Abgerechnet;

                SetValue(value);
                OnPropertyChanged("Abgerechnet", before, Abgerechnet);
            }
        }

        [Column("_sortierung")]
        public int? Sortierung
        {
            get => GetValue<int?>("_sortierung");
            set
            {
                if (Nullable.Equals(Sortierung, value))
                    return;

                var before = Sortierung;

                SetValue("_sortierung", value);
                OnPropertyChanged("Sortierung", before, Sortierung);
            }
        }

        [Column("_master")]
        public int? MasterId
        {
            get => GetValue<int?>("_master");
            set
            {
                if (Nullable.Equals(MasterId, value))
                    return;

                var before = MasterId;

                SetValue("_master", value);
                OnPropertyChanged("MasterId", before, MasterId);
            }
        }

        public bool Nachtarbeit
        {
            get => GetValue<bool>();
            set
            {
                if (Nachtarbeit.Equals(value))
                    return;

                var before = Nachtarbeit;

                SetValue(value);
                // Runs before the notice, so turning night work on or off already resets Start and
                // recomputes the hours.
                OnNachtarbeitChanged();
                OnPropertyChanged("Nachtarbeit", before, Nachtarbeit);
            }
        }

        public bool? Außerorts
        {
            get => GetValue<bool?>();
            set
            {
                if (Nullable.Equals(Außerorts, value))
                    return;

                var before = Außerorts;

                SetValue(value);
                OnPropertyChanged("Außerorts", before, Außerorts);
            }
        }

        private void OnBisChanged()
        {
            CalcStundenGeleistet();
        }

        private void OnStartChanged()
        {
            CalcStundenGeleistet();
        }

        private void OnIstDauerChanged()
        {
            CalcBis();
            CalcKosten();

            VerifyTime();
        }

        /// <summary>
        /// A null pause counts as 0. For example, 20 worked hours plus a 5-hour pause gives 25,
        /// which marks the row with an error. Dropping back to 24 or less clears the error.
        /// </summary>
        private void VerifyTime()
        {
            if (IstDauer + Pause.GetValueOrDefault() > 24)
                Row.RowError = "Der Tag hat nur 24 Stunden!";
            else
                Row.RowError = null;
        }

        private void OnPauseChanged()
        {
            CalcStundenGeleistet();
            VerifyTime();
        }

        private void OnNachtarbeitChanged()
        {
            // Turning night work off clears the start, which leaves Bis null on the next
            // recalculation. Turning it on needs Datum and Options.NachtzeitStart to have values,
            // because .Value on a null nullable throws InvalidOperationException.
            if (!Nachtarbeit)
                Start = null;
            else
            {
                var datum = Datum.Value;
                Start = new DateTime(datum.Year, datum.Month, datum.Day, TimeConverter.ConvertFloat2Stunden(Options.NachtzeitStart.Value), TimeConverter.ConvertFloat2Minuten(Options.NachtzeitStart.Value), 0);
            }
        }

        /// <summary>
        /// StundenAbzurechnen follows the worked hours only while it still equals their old value.
        /// For example, if both are 8 and the worked hours become 9, StundenAbzurechnen becomes 9,
        /// but a value edited to 6 is kept. With no Auftrag it is set to 0 instead. The comparison
        /// unboxes the float, so it must match exactly.
        /// </summary>
        private void OnPropertyChanged(string propertyName, object before, object after)
        {
            if (propertyName == nameof(StundenGeleistet))
            {
                if (before != null && before.Equals(StundenAbzurechnen))
                    StundenAbzurechnen = AuftragId != null ? (float)after : 0;
            }
        }

        private void CalcStundenGeleistet()
        {
            // Runs only when both ends are known. For example, 08:00 to 16:30 with a 0.5-hour
            // pause gives IstDauer 8.0.
            if (Start is DateTime start && Bis is DateTime bis)
                IstDauer = (float)(bis - start).TotalHours - Pause.GetValueOrDefault();
        }

        private void CalcBis()
        {
            // A duration of zero or less, or no start, clears the end time.
            Bis = Start == null || !(IstDauer > 0) ? null : AddStundenGeleistetToStart();
        }

        private DateTime? AddStundenGeleistetToStart()
        {
            // The pause is added back because IstDauer excludes it. For example, 08:00 plus 8.0 +
            // 0.5 hours gives 16:30.
            var stundenGeleistet = IstDauer + Pause.GetValueOrDefault();
            var bis = Start.Value.AddHours(stundenGeleistet);
            return RoundUpToNearestMinute(bis);
        }

        private DateTime RoundUpToNearestMinute(DateTime dt)
        {
            // Thirty seconds or more rounds up, so 16:29:45 becomes 16:30:00. Below that the time
            // is returned unchanged, seconds included.
            if (dt.Second >= 30)
            {
                int secondsUntilNextMinute = 60 - dt.Second;
                dt = dt.AddSeconds(secondsUntilNextMinute);
            }
            return dt;
        }

        private void CalcKosten()
        {
            // Cost is left untouched when no hourly rate is configured. For example, a rate of 45
            // and 8 worked hours give 360.
            if (Options.KostenProStunde != null)
                Kosten = Options.KostenProStunde.Value * (decimal)StundenGeleistet;
        }

        public bool HasAuftrag() => AuftragId.HasValue;
        public bool HasValueInVonBis() => Start.HasValue && Bis.HasValue;
        /// <summary>
        /// Billable hours are read-only without an order, or while they equal the worked hours.
        /// </summary>
        public bool IsAbzurechnenReadonly() => !HasAuftrag() || IsStundenGeleistetEqualToAbzurechnen();
    }
}

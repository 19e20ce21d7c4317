using System;
using DevExpress.XtraScheduler;
using VELVORA.Core;
using Xunit;
using static VELVORA.GEObüro.Data.MigrationTerminkalender;

namespace VELVORA.Tests.GEObuero.Orte
{
    /// <summary>
    /// The recurrence of a series appointment: the old series info (the XML of the SerienInfo
    /// column) turned into the scheduler's recurrence, as the calendar migration converts it.
    /// </summary>
    public class SerienterminTests
    {
        // Every second week on Tuesday and Friday, six appointments: as the old calendar stored it.
        private const string SerienInfo =
            "<?xml version=\"1.0\" encoding=\"utf-16\"?>" +
            "<Serientyp xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "<Muster xsi:type=\"WöchentlichSerienmuster\"><Wochen>2</Wochen><Montag>false</Montag><Dienstag>true</Dienstag>" +
            "<Mittwoch>false</Mittwoch><Donnerstag>false</Donnerstag><Freitag>true</Freitag><Samstag>false</Samstag><Sonntag>false</Sonntag></Muster>" +
            "<Dauer><TerminAnzahl>6</TerminAnzahl><Endet>0001-01-01T00:00:00</Endet></Dauer></Serientyp>";

        [Fact]
        public void AStoredWeeklySeries_BecomesAWeeklyRecurrenceOnItsDays()
        {
            var info = Serientyp.GetSerientyp(SerienInfo).GetRecurrenceInfo(new DateTime(2024, 3, 13, 9, 30, 0));

            Assert.Equal(RecurrenceType.Weekly, info.Type);
            Assert.Equal(2, info.Periodicity);
            Assert.Equal(WeekDays.Tuesday | WeekDays.Friday, info.WeekDays);
            Assert.Equal(RecurrenceRange.OccurrenceCount, info.Range);
            Assert.Equal(6, info.OccurrenceCount);
        }

        [Theory]
        [InlineData(3, "2024-05-01", RecurrenceRange.OccurrenceCount, null)]   // a count wins over an end date
        [InlineData(0, "2024-05-01", RecurrenceRange.EndByDate, "2024-05-01")]
        [InlineData(0, "2024-01-01", RecurrenceRange.EndByDate, "2024-03-13")] // an end before the start ends at the start
        [InlineData(0, "3000-06-01", RecurrenceRange.NoEndDate, null)]         // an end from the year 3000 on is none
        public void TheDurationSetsTheRange(int anzahl, string endet, RecurrenceRange range, string ende)
        {
            var dauer = new Seriendauer { TerminAnzahl = anzahl, Endet = endet == null ? DateTime.MinValue : DateTime.Parse(endet) };

            var info = new Serientyp(new TäglichSerienmuster { Tage = 3 }, dauer).GetRecurrenceInfo(new DateTime(2024, 3, 13, 9, 30, 0));

            Assert.Equal(range, info.Range);
            if (ende != null)
                Assert.Equal(DateTime.Parse(ende), info.End);
        }

        /// <summary>
        /// "On the first [day] of every month / of May": GetNextDate reads ComboBoxTag - 3 as the
        /// DayOfWeek (3 Sunday, 4 Monday, ..., 9 Saturday), and the recurrence must name the same
        /// day. From Wednesday 13.03.2024 the old series' first dates were: monthly Sunday 07.04.,
        /// monthly Saturday 06.04., yearly Sunday 05.05., yearly Saturday 04.05.2024.
        /// </summary>
        [Theory]
        [InlineData(false, 3, WeekDays.Sunday, "2024-04-07")]
        [InlineData(false, 9, WeekDays.Saturday, "2024-04-06")]
        [InlineData(true, 3, WeekDays.Sunday, "2024-05-05")]
        [InlineData(true, 9, WeekDays.Saturday, "2024-05-04")]
        public void AnOrdinalWeekday_KeepsTheDayOfTheOldSeries(bool jährlich, int comboBoxTag, WeekDays tag, string erster)
        {
            Serienmuster muster = jährlich
                ? new JährlichSerienmuster { Am = true, Monat1 = Month.Mai, Monat2 = Month.Mai, ComboBoxTag = comboBoxTag }
                : new MonatlichSerienmuster { Am2 = true, ComboBoxTag = comboBoxTag };

            var info = new Serientyp(muster, new Seriendauer()).GetRecurrenceInfo(new DateTime(2024, 3, 13));

            Assert.Equal(DateTime.Parse(erster), info.Start);
            Assert.Equal(tag, info.WeekDays);
            Assert.Equal(WeekOfMonth.First, info.WeekOfMonth);
            Assert.Equal(jährlich ? RecurrenceType.Yearly : RecurrenceType.Monthly, info.Type);
            if (jährlich)
                Assert.Equal(5, info.Month);
        }

        /// <summary>
        /// "On the last Friday / the first working day of every month": GetNextDate reads
        /// ComboBoxNummer 4 as the last and ComboBoxTag 0 to 2 as a day, a working day and a
        /// weekend day. From Wednesday 13.03.2024 the old series' first dates were Friday 29.03.
        /// and Monday 01.04.2024.
        /// </summary>
        [Theory]
        [InlineData(4, 8, WeekOfMonth.Last, WeekDays.Friday, "2024-03-29")]
        [InlineData(0, 1, WeekOfMonth.First, WeekDays.WorkDays, "2024-04-01")]
        public void AMonthlyOrdinal_KeepsThePositionAndKindOfDayOfTheOldSeries(int comboBoxNummer, int comboBoxTag, WeekOfMonth woche, WeekDays tag, string erster)
        {
            var muster = new MonatlichSerienmuster { Am2 = true, ComboBoxNummer = comboBoxNummer, ComboBoxTag = comboBoxTag };

            var info = new Serientyp(muster, new Seriendauer()).GetRecurrenceInfo(new DateTime(2024, 3, 13));

            Assert.Equal(DateTime.Parse(erster), info.Start);
            Assert.Equal(woche, info.WeekOfMonth);
            Assert.Equal(tag, info.WeekDays);
        }

        /// <summary>
        /// "On the first Sunday of May" with January still in the other option's month: the old
        /// series went on in Monat2, so the recurrence must too.
        /// </summary>
        [Fact]
        public void AYearlyOrdinalWeekday_KeepsTheMonthOfTheOldSeries()
        {
            var muster = new JährlichSerienmuster { Am = true, Monat1 = Month.Januar, Monat2 = Month.Mai, ComboBoxTag = 3 };

            var info = new Serientyp(muster, new Seriendauer()).GetRecurrenceInfo(new DateTime(2024, 3, 13));

            Assert.Equal(new DateTime(2024, 5, 5), info.Start);
            Assert.Equal(5, info.Month);
        }

        /// <summary>
        /// A copy of "on the first Sunday of May" must still name the first Sunday, not the first day.
        /// </summary>
        [Fact]
        public void ACopiedYearlyOrdinal_KeepsItsWeekAndDay()
        {
            var muster = new JährlichSerienmuster { Am = true, Monat2 = Month.Mai, ComboBoxTag = 3 };

            var info = new Serientyp(new Serientyp(muster, new Seriendauer())).GetRecurrenceInfo(new DateTime(2024, 3, 13));

            Assert.Equal(new DateTime(2024, 5, 5), info.Start);
            Assert.Equal(WeekDays.Sunday, info.WeekDays);
        }
    }
}

/*
 * Registers the schema and data migrations for the appointment tables, each under a fixed GUID key
 * in an ordered dictionary, with a factory method that builds the step's MigrationItem on demand.
 * Most steps are plain SQL lists run in array order. One step runs code that reads the old series
 * XML of each appointment row and rebuilds it through the nested Serientyp, Serienmuster and
 * Seriendauer classes. It writes the result back as DevExpress RecurrenceInfo XML. That step reads
 * the RecurrenceInfo, Type and tempdatum columns that RebuildTerminTabelle adds. The nested
 * pattern classes also step from one occurrence to the next, which GenerateSerieVon uses to expand
 * a series into concrete dates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Xml.Serialization;
using DevExpress.XtraScheduler;
using VELVORA.Core;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Holds no state of its own, so every factory method only combines the Guid it receives with a
    /// caption and either a fixed SQL list or a delegate.
    /// </summary>
    public class MigrationTerminkalender : IMigration
    {
        #region IMigration Members

        /// <summary>
        /// Adds the seven steps in this order, keyed by GUID string, with method groups as values
        /// that turn the Guid into the step. Later steps depend on earlier ones:
        /// ConvertSerientermine reads columns created by RebuildTerminTabelle, and
        /// AddTerminRessource recreates the GBTerminRessource table that RebuildTerminTabelle
        /// drops.
        /// </summary>
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("F56E6958-E753-4d3c-95EB-0BE249D142AA", RebuildTerminTabelle);
            dictionary.Add("4A69CBA8-10A6-4268-B5A3-9DA542FEE994", ConvertSerientermine);
            dictionary.Add("8D674E61-FD60-4B02-BC62-7C6148B3BF86", AddTruppColor);
            dictionary.Add("1C612573-F8D2-436F-836E-3721B0B6EED1", RemoveTerminartKein);
            dictionary.Add("EC44278A-C0B3-427F-8C9D-E4CF623E14F3", AddTerminRessource);
            dictionary.Add("E60E1C94-7623-4F28-A989-3F69DAAB9EF7", AddTerminGeschützt);
            dictionary.Add("74E6ED28-4D87-4DFE-A1F0-8B639B2CF02B", AddVorgangsSpalte);
        }

        /// <summary>
        /// Folds the appointment-to-resource link table into GBTermin and collapses each old series
        /// to a single row, so that ConvertSerientermine can attach one recurrence description per
        /// series.
        /// </summary>
        private MigrationItem RebuildTerminTabelle(Guid guid)
        {
            // The statements first add the new nullable columns. They then write into
            // RessourceIds, for each appointment, an XML list built from its GBTerminRessource
            // rows, sorted by resource id, with a ResourceIds root and one ResourceId element per
            // row carrying Type and Value attributes. The LEFT JOIN leaves appointments without
            // resources at NULL. After dropping the link table, each row of a series gets the
            // series' highest unendlich flag and latest datum_bis in tempdatum. Rows with a NULL
            // SerienGuid match neither the join nor the delete, so single appointments stay
            // unchanged.
            return new SQLMigrationItem(guid, "Termine konvertieren", new string[] {
                "ALTER TABLE GBTermin ADD [ReminderInfo] ntext NULL",
                "ALTER TABLE GBTermin ADD [RecurrenceInfo] ntext NULL",
                "ALTER TABLE GBTermin ADD [Type] int null",
                "ALTER TABLE GBTermin ADD [RessourceIds] nvarchar(max) null",
                "ALTER TABLE GBTermin ADD [Status] int null",
                "ALTER TABLE GBTermin ADD [OutlookID] nvarchar(256)",
@"
UPDATE GBTermin SET RessourceIDs = grouped.xmltext FROM GBTermin LEFT JOIN (
SELECT #termin ter,(SELECT  'System.Int32' as Type, ResourceIDs.#ressource as Value FROM GBTerminRessource ResourceIDs
WHERE ResourceIDs.#termin = b.#termin
ORDER BY ResourceIDs.#Ressource FOR XML RAW('ResourceId'),ROOT('ResourceIds')) AS xmltext
FROM GBTerminressource b
GROUP BY #termin) AS grouped ON grouped.ter = gbtermin.id",
                "drop table gbterminressource;",
                "alter table gbtermin add tempdatum smalldatetime;",
                //das untere löscht bei Serien alle termine außer das 1. quasi auf einmal
                " update gbtermin set gbtermin.unendlich = a.unendlich, gbtermin.tempdatum = a.tempdatum from gbtermin join " +
                " (select Serienguid id ,max(cast(unendlich as int)) unendlich,max(datum_bis) tempdatum from gbtermin group by SerienGuid) as a "+
                "\ton a.id = gbtermin.serienguid",
                "delete from GBTermin where SerienGUID is not null and ID not in (select min(id) from gbtermin group by SerienGuid)" }, null, null);
        }

        /// <summary>
        /// Wraps KonvertiereSerientermine as a code step; the lambda ignores the item it is passed.
        /// </summary>
        private MigrationItem ConvertSerientermine(Guid guid)
        {
            return new DefaultMigrationItem(guid, "Serientermine konvertieren", item => KonvertiereSerientermine());
        }

        #region Serientermine

        /// <summary>
        /// Loads every appointment that still has SerienInfo and turns its stored series into
        /// DevExpress RecurrenceInfo XML. It saves the rows back through a generated UPDATE, and
        /// only after that drops the three columns that are no longer needed.
        /// </summary>
        private void KonvertiereSerientermine()
        {
            // id is part of the select so that OleDbCommandBuilder has a key column for the WHERE
            // clause of the UPDATE it generates; without a key column GetUpdateCommand throws.
            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(
                "select id,datum_von,datum_bis,type, SerienInfo,RecurrenceInfo, unendlich, tempdatum from GBTermin where SerienInfo is not null"))
            {
                using (DataTable table = new DataTable())
                {
                    adapter.Fill(table);
                    foreach (DataRow row in table.Rows)
                    {
                        // An empty SerienInfo holds no series (GetSerientyp returns null for it), so
                        // such a row stays a single appointment.
                        if (((string)row["SerienInfo"]).Length == 0)
                            continue;
                        // GetRecurrenceInfo works from the date part only and may move Start to
                        // the pattern's first matching day. The next line puts datum_von back as
                        // Start, so the appointment keeps its own day and time of day.
                        RecurrenceInfo ri = Serientyp.GetSerientyp((string)row["SerienInfo"]).GetRecurrenceInfo((DateTime)row["datum_von"]);
                        ri.Start = (DateTime)row["datum_von"];
                        // An open-ended pattern is kept open only when the old row had unendlich
                        // set to true. Otherwise it is given an end, so that series which had a
                        // last date before conversion do not become endless.
                        if (ri.Range == RecurrenceRange.NoEndDate)
                        {
                            // true.Equals on the boxed value is true only for a bool true; DBNull
                            // and false both take the bounded path.
                            if (!true.Equals(row["unendlich"]))
                            {
                                // tempdatum holds the latest datum_bis of the former series rows.
                                // It is used as the end only when it is a date after the start; a
                                // NULL or an earlier value ends the series after one occurrence.
                                if (row["tempdatum"] is DateTime && (DateTime)row["tempdatum"] > ri.Start)
                                {
                                    ri.Range = RecurrenceRange.EndByDate;
                                    ri.End = (DateTime)row["tempdatum"];
                                }
                                else
                                {
                                    ri.OccurrenceCount = 1;
                                    ri.Range = RecurrenceRange.OccurrenceCount;
                                }
                            }
                        }
                        // Type is set to 1 on every converted row, including series that were cut
                        // down to a single occurrence.
                        row["RecurrenceInfo"] = ri.ToXml();
                        row["Type"] = 1;
                    }
                    // The command is generated after the loop from the adapter's select. Update
                    // writes only rows whose state changed, so rows skipped for an empty
                    // SerienInfo are not sent back.
                    adapter.UpdateCommand = new OleDbCommandBuilder(adapter).GetUpdateCommand();
                    adapter.Update(table);
                }
            }
            // The drops come after Update because the generated UPDATE names every selected
            // column, including SerienInfo and tempdatum.
            GBDB.Instance.CreateCommand("alter Table GBTermin drop column SerienInfo").ExecuteNonQuery();
            GBDB.Instance.CreateCommand("alter Table GBTermin drop column SerienGuid").ExecuteNonQuery();
            GBDB.Instance.CreateCommand("alter Table GBTermin drop column tempdatum").ExecuteNonQuery();
        }

        //diese Klasse wird für das Migrationspaket herangezogen (also nicht ändern!)

        public class Serientyp
        {
            /// <summary>
            /// Muster decides on which dates the series occurs and Dauer when it stops. Both are
            /// public fields so the XML serializer reads and writes them. The XmlInclude list on
            /// Serienmuster lets the concrete pattern subclass survive the round trip.
            /// </summary>
            public Serienmuster Muster;
            public Seriendauer Dauer;

            private bool wasChanged;

            /// <summary>
            /// WasChanged is left out of the XML, so an instance read by GetSerientyp always starts
            /// with false.
            /// </summary>
            [XmlIgnore()]
            public bool WasChanged { get { return wasChanged; } set { wasChanged = value; } }
        
            public Serientyp()
            {
            }

            /// <summary>
            /// Builds a deep copy: the pattern through its own CreateCopyInstance and the duration
            /// through its copy constructor. A null Muster or Dauer in the source throws a
            /// NullReferenceException.
            /// </summary>
            public Serientyp(Serientyp serientyp)
            {
                Muster = serientyp.Muster.CreateCopyInstance();
                Dauer = new Seriendauer(serientyp.Dauer);
                wasChanged = serientyp.wasChanged;
            }

            public Serientyp(Serienmuster muster, Seriendauer dauer)
            {
                Muster = muster;
                Dauer = dauer;
            }

            /// <summary>
            /// Null and empty input give null, and callers must check for it before using the
            /// result. Any other text goes to Serializer.XmlTo and is cast to Serientyp.
            /// </summary>
            public static Serientyp GetSerientyp(string serienInfo)
            {
                if (serienInfo == null || serienInfo.Length == 0)
                    return null;

                return (Serientyp)Serializer.XmlTo(serienInfo, typeof(Serientyp));
            }

            public static string GetSerienInfo(Serientyp serientyp)
            {
                return Serializer.ToXml(serientyp);
            }

            /// <summary>
            /// Start is first set from the pattern's first matching date. Dauer then sets Range,
            /// count or end, and Muster sets type, periodicity and weekday data. Both receive
            /// start.Date, so the time of day is dropped here. Example: a weekly pattern with only
            /// Friday, started on a Wednesday, gets Start on that week's Friday.
            /// </summary>
            public RecurrenceInfo GetRecurrenceInfo(DateTime start)
            {
                RecurrenceInfo info = new RecurrenceInfo();
                info.Start = Muster.GetFirstDate(start.Date);
                Dauer.InitDXRecurrenceInfo(info, start.Date);
                Muster.InitDXRecurrenceInfo(info, start.Date);
                return info;
            }

            /// <summary>
            /// Berechnet die Termine ausgehend vom Starttermin unter Einbeziehung des Muster und der Dauer.
            /// </summary>
            /// <param name="start">Datum des ersten Termines.</param>
            /// <returns>Ein Array von Terminen, welches die Kinder beinhaltet.</returns>
            public DateTime[] GenerateSerieVon(DateTime start)
            {
                // The three-month horizon from today only limits series that have neither a count
                // nor an end date.
                return GenerateSerieVon(start, DateTime.Today.AddMonths(3));
            }

            /// <summary>
            /// Berechnet die Termine ausgehend vom Starttermin unter Einbeziehung des Muster und der Dauer.
            /// </summary>
            /// <param name="start">Datum des ersten Termines.</param>
            /// <param name="end">Enddatum des Ericnnugvorgangs</param>
            /// <returns>Ein Array von Terminen, welches die Kinder beinhaltet.</returns>
            public DateTime[] GenerateSerieVon(DateTime start, DateTime end)
            {
                // Expands the series into concrete dates. The start date is always the first
                // entry, and every later entry comes from Muster.GetNextDate. A count takes
                // precedence, then Endet, then the end parameter. Example: a daily pattern with
                // Tage 2 from day 1 of a month and Endet on day 6 yields days 1, 3 and 5; day 7 is
                // past the end and stops the loop.
                var tempDate = start;
                ArrayList dates = new ArrayList();
                var tempAnz = Dauer.TerminAnzahl;
                var tempEnd = Dauer.Endet;
                // DateTime.MinValue in Endet means no end date was set. With a count, the end
                // becomes MaxValue so that only the count stops the loop.
                if (tempEnd == DateTime.MinValue)
                    tempEnd = (tempAnz == 0) ? end : DateTime.MaxValue;
                // An end before the start is raised to the start day, so at least the start date
                // is returned.
                if (tempEnd.Date < tempDate.Date)
                    tempEnd = tempDate.Date;
                do
                {
                    dates.Add(tempDate);

                    // The count is decremented after each added date. TerminAnzahl 3 therefore
                    // returns exactly three dates, and the break keeps GetNextDate from being
                    // called past the last one.
                    if (tempAnz > 0)
                        if ((--tempAnz) == 0)
                            break;

                    tempDate = Muster.GetNextDate(tempDate);
                } while (tempDate.Date <= tempEnd.Date || (Dauer.IsUnendlich() && dates.Count < 2));

                // The untyped ArrayList is copied into a DateTime array of the same order.
                return (DateTime[])dates.ToArray(typeof(DateTime));
            }
        }

        /// <summary>
        /// Diese Klasse repräsentiert Anzahl der Vorkommnisse und Ende der wiederholten Termine.
        /// </summary>
        public class Seriendauer
        {
            /// <summary>
            /// Kommt der Termin genau soviele Male vor.
            /// </summary>
            public int TerminAnzahl;
            /// <summary>
            /// Der letzte Termin in der Serie.
            /// </summary>
            public DateTime Endet;

            /// <summary>
            /// The parameterless constructor lets the XML serializer create the object.
            /// </summary>
            public Seriendauer()
            {
            }

            public Seriendauer(Seriendauer s)
            {
                TerminAnzahl = s.TerminAnzahl;
                Endet = s.Endet;
            }

            /// <summary>
            /// A series counts as endless only when neither a count nor an end date is set.
            /// </summary>
            public bool IsUnendlich()
            {
                return (TerminAnzahl == 0) && (Endet == DateTime.MinValue);
            }

            /// <summary>
            /// Maps the duration onto DevExpress. A non-zero count wins over any end date. An end
            /// date below the cutoff parsed here becomes EndByDate, raised to startDate if it is
            /// earlier. An end date at or above the cutoff, or no end date, becomes NoEndDate.
            /// </summary>
            public void InitDXRecurrenceInfo(RecurrenceInfo info, DateTime startDate)
            {
                if (TerminAnzahl != 0)
                {
                    info.Range = RecurrenceRange.OccurrenceCount;
                    info.OccurrenceCount = TerminAnzahl;
                }
                else if (Endet != DateTime.MinValue && Endet < DateTime.Parse("01.01.3000"))
                {
                    info.Range = RecurrenceRange.EndByDate;
                    if (Endet < startDate)
                        info.End = startDate;
                    else
                        info.End = Endet;
                }
                else
                    info.Range = RecurrenceRange.NoEndDate;

            }
        }

        /// <summary>
        /// Repräsentiert das Vorkommnismuster einer Seire von Terminen. Abgeleitete Klassen bilden die unterschiedlichen Typen ab.
        /// </summary>
        [Serializable]
        [XmlInclude(typeof(TäglichSerienmuster))]
        [XmlInclude(typeof(WöchentlichSerienmuster))]
        [XmlInclude(typeof(MonatlichSerienmuster))]
        [XmlInclude(typeof(JährlichSerienmuster))]
        public abstract class Serienmuster
        {
            /// <summary>
            /// Returns the occurrence that follows the given one, keeping its hour and minute where
            /// a subclass builds a new DateTime.
            /// </summary>
            public abstract DateTime GetNextDate(DateTime date);

            /// <summary>
            /// By default the given date is the first occurrence; the subclasses move it forward to
            /// the first date that matches their rule.
            /// </summary>
            public virtual DateTime GetFirstDate(DateTime date)
            {
                return date;
            }
            
            /// <summary>
            /// Subclasses set the recurrence type and their pattern fields on the DevExpress info;
            /// the base version changes nothing.
            /// </summary>
            public virtual void InitDXRecurrenceInfo(RecurrenceInfo info, DateTime start)
            {
            }

            /// <summary>
            /// Used by the Serientyp copy constructor to copy the pattern without knowing its
            /// concrete type.
            /// </summary>
            public abstract Serienmuster CreateCopyInstance();
        }

        /// <summary>
        /// Diese Klasse repräsentiert die Serienmuster Wochentags-Wochen, sowie alle eckigen Klammern innerhalb der wiederholten Termine.
        /// Bitte ändern Sie weder den Namen der Klasse noch den Namen jedweder Klassenmember!
        /// </summary>
        public class WöchentlichSerienmuster : Serienmuster
        {
            /// <summary>
            /// Defaults to one week. The setter raises values below 1 to 1, while
            /// CreateCopyInstance copies the field directly.
            /// </summary>
            int wochen = 1;
            /// <summary>
            /// Alle wieviel Wochen die Serie wiederholt werden soll. Muss größer 0 sein.
            /// </summary>
            public int Wochen
            {
                get { return wochen; }
                set
                {
                    wochen = value;
                    if (wochen < 1)
                        wochen = 1;
                }
            }
            public bool Montag;
            public bool Dienstag;
            public bool Mittwoch;
            public bool Donnerstag;
            public bool Freitag;
            public bool Samstag;
            public bool Sonntag;

            /// <summary>
            /// Two weekly patterns are equal when the interval and all seven day flags match; any
            /// other object is compared by the base implementation.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is WöchentlichSerienmuster)
                {
                    WöchentlichSerienmuster s = (WöchentlichSerienmuster)obj;
                    return s.Wochen == Wochen && s.Montag == Montag && s.Dienstag == Dienstag && s.Mittwoch == Mittwoch && s.Donnerstag == Donnerstag && s.Freitag == Freitag && s.Samstag == Samstag && s.Sonntag == Sonntag;
                }
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Each selected day is ORed into info.WeekDays, so flags already set on info stay in
            /// place. Periodicity carries the week interval.
            /// </summary>
            public override void InitDXRecurrenceInfo(RecurrenceInfo info, DateTime start)
            {
                info.Type = RecurrenceType.Weekly;
                info.Periodicity = Wochen;
                if (Montag)
                    info.WeekDays |= WeekDays.Monday;
                if (Dienstag)
                    info.WeekDays |= WeekDays.Tuesday;
                if (Mittwoch)
                    info.WeekDays |= WeekDays.Wednesday;
                if (Donnerstag)
                    info.WeekDays |= WeekDays.Thursday;
                if (Freitag)
                    info.WeekDays |= WeekDays.Friday;
                if (Samstag)
                    info.WeekDays |= WeekDays.Saturday;
                if (Sonntag)
                    info.WeekDays |= WeekDays.Sunday;
            }

            /// <summary>
            /// Steps back one day and then searches forward without the week skip, so the given
            /// date itself counts when its weekday is selected. Example: with Tuesday and Thursday
            /// selected, a Wednesday start gives Thursday and a Tuesday start stays on Tuesday.
            /// </summary>
            public override DateTime GetFirstDate(DateTime date)
            {
                if (Montag || Dienstag || Mittwoch || Donnerstag || Freitag || Samstag || Sonntag)
                    date = GetNextDate(date.AddDays(-1), false);
                
                return date;
            }

            public override DateTime GetNextDate(DateTime date)
            {
                return GetNextDate(date, true);
            }

            /// <summary>
            /// With at least one day selected, it walks forward a day at a time until it reaches a
            /// selected weekday; the loop ends because some day matches within a week. With
            /// weekIncrement, each time it reaches the current culture's first day of the week it
            /// jumps a further wochen-1 weeks. Example: Monday as first day, Monday and Wednesday
            /// selected, wochen 2: from a Wednesday the walk reaches Monday, jumps seven days and
            /// returns the Monday two weeks on. With no day selected it adds wochen whole weeks.
            /// </summary>
            private DateTime GetNextDate(DateTime date, bool weekIncrement)
            {
                if (Montag || Dienstag || Mittwoch || Donnerstag || Freitag || Samstag || Sonntag)
                {
                    bool bFound = false;
                    while (!bFound)
                    {
                        date = date.AddDays(1);
                        // The skip depends on CultureInfo.CurrentCulture, so a culture that starts
                        // its week on Sunday moves the point where the extra weeks are added.
                        if (weekIncrement && date.DayOfWeek == System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
                            date = date.AddDays(7 * (wochen - 1));
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday: bFound = Montag; break;
                            case DayOfWeek.Tuesday: bFound = Dienstag; break;
                            case DayOfWeek.Wednesday: bFound = Mittwoch; break;
                            case DayOfWeek.Thursday: bFound = Donnerstag; break;
                            case DayOfWeek.Friday: bFound = Freitag; break;
                            case DayOfWeek.Saturday: bFound = Samstag; break;
                            case DayOfWeek.Sunday: bFound = Sonntag; break;
                        }
                    }
                }
                else
                {
                    date = date.AddDays(7 * wochen);
                }
                return date;
            }

            public override Serienmuster CreateCopyInstance()
            {
                return new WöchentlichSerienmuster
                {
                    wochen = wochen,
                    Montag = Montag,
                    Dienstag = Dienstag,
                    Mittwoch = Mittwoch,
                    Donnerstag = Donnerstag,
                    Freitag = Freitag,
                    Samstag = Samstag,
                    Sonntag = Sonntag,
                };
            }
        }

        /// <summary>
        /// Diese Klasse repräsentiert die Serienmuster Täglich und Alle x Tage werktags, sowie alle eckigen Klammern innerhalb der wiederholten Termine.
        /// Bitte ändern Sie weder den Namen der Klasse noch den Namen jedweder Klassenmember!
        /// </summary>
        public class TäglichSerienmuster : Serienmuster
        {
            /// <summary>
            /// Alle wieviel Tage die Serie wiederholt wird. Muss größer 0 sein.
            /// </summary>
            public int Tage = 1;
            /// <summary>
            /// When set, the series runs on working days and Tage is not used by GetNextDate.
            /// </summary>
            public bool JedenArbeitstag;

            public override bool Equals(object obj)
            {
                if (obj is TäglichSerienmuster)
                {
                    TäglichSerienmuster s = (TäglichSerienmuster)obj;
                    return s.Tage == Tage && s.JedenArbeitstag == JedenArbeitstag;
                }
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// The working-day variant gives DevExpress every day except Saturday and Sunday.
            /// Holidays are only skipped in GetNextDate, not in the recurrence info.
            /// </summary>
            public override void InitDXRecurrenceInfo(RecurrenceInfo info, DateTime start)
            {
                info.Type = RecurrenceType.Daily;
                info.Periodicity = Tage;
                if (JedenArbeitstag)
                    info.WeekDays = WeekDays.EveryDay & ~(WeekDays.Sunday | WeekDays.Saturday);
                else
                    info.Periodicity = Tage;
            }

            /// <summary>
            /// Without the working-day flag it adds Tage days. With it, it advances a day at a time
            /// past Saturdays, Sundays and any date that Feiertag.IsDatumFeiertag reports for the
            /// configured holidays. Example: from a Friday it returns the Monday, or the Tuesday
            /// when that Monday is a holiday.
            /// </summary>
            public override DateTime GetNextDate(DateTime date)
            {
                if (!JedenArbeitstag)
                    date = date.AddDays(Tage);
                else
                {
                    do
                    {
                        date = date.AddDays(1);
                    } while (date.DayOfWeek == DayOfWeek.Saturday
                        || date.DayOfWeek == DayOfWeek.Sunday
                        || Feiertag.IsDatumFeiertag(GEObüroMain.GBEinstellungen.Feiertage, date));
                }
                return date;
            }

            public override Serienmuster CreateCopyInstance()
            {
                return new TäglichSerienmuster { Tage = Tage, JedenArbeitstag = JedenArbeitstag };
            }
        }

        /// <summary>
        /// Diese Klasse repräsentiert ein Serienmuster der Monatlichen Wiederholungen, sowie alle eckigen Klammern innerhalb der wiederholten Termine.
        /// Bitte ändern Sie weder den Namen der Klasse noch den Namen jedweder Klassenmember!
        /// </summary>
        public class MonatlichSerienmuster : Serienmuster
        {
            /// <summary>
            /// Am welchem Tag des Monats sich der Termin wiederholt.
            /// </summary>
            public int Nummer;
            /// <summary>
            /// ComboBoxNummer picks the first to fourth or the last occurrence, and ComboBoxTag the
            /// kind of day, as spelled out in InitDXRecurrenceInfo and GetNextDate.
            /// </summary>
            public int ComboBoxNummer;
            public int ComboBoxTag;
            /// <summary>
            /// Alle wieviel Monate wiederholt wird.
            /// </summary>
            public int JedesXMonats1 = 1;
            /// <summary>
            /// Alle wieviel Monate wiederholt wird.
            /// </summary>
            public int JedesXMonats2 = 1;
            /// <summary>
            /// Am1 selects a fixed day of the month (Nummer, every JedesXMonats1 months). Am2
            /// selects an nth-weekday rule (every JedesXMonats2 months). GetNextDate treats every
            /// case without Am1 as the Am2 rule.
            /// </summary>
            public bool Am1;
            public bool Am2;

            public override bool Equals(object obj)
            {
                if (obj is MonatlichSerienmuster)
                {
                    MonatlichSerienmuster s = (MonatlichSerienmuster)obj;
                    return s.Nummer == Nummer && s.JedesXMonats1 == JedesXMonats1 && s.JedesXMonats2 == JedesXMonats2 && s.ComboBoxNummer == ComboBoxNummer && s.ComboBoxTag == ComboBoxTag && s.Am1 == Am1 && s.Am2 == Am2;
                }
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// When neither flag is set, the info gets the day number Nummer with Month 1 and no
            /// periodicity of its own.
            /// </summary>
            public override void InitDXRecurrenceInfo(RecurrenceInfo info, DateTime start)
            {
                info.Type = RecurrenceType.Monthly;
                if (Am1)
                {
                    info.DayNumber = Nummer;
                    info.WeekDays = WeekDays.EveryDay;
                    info.WeekOfMonth = WeekOfMonth.None;
                    info.Periodicity = JedesXMonats1;
                }
                else if (Am2)
                {
                    // ComboBoxNummer 0 to 3 selects the first to fourth week and 4 the last. Any
                    // other value maps to None.
                    switch (ComboBoxNummer)
                    {
                        case 0:
                            info.WeekOfMonth = WeekOfMonth.First;
                            break;
                        case 1:
                            info.WeekOfMonth = WeekOfMonth.Second;
                            break;
                        case 2:
                            info.WeekOfMonth = WeekOfMonth.Third;
                            break;
                        case 3:
                            info.WeekOfMonth = WeekOfMonth.Fourth;
                            break;
                        case 4:
                            info.WeekOfMonth = WeekOfMonth.Last;
                            break;
                        default:
                            info.WeekOfMonth = WeekOfMonth.None;
                            break;
                    }
                    // ComboBoxTag 0 to 2 names a day, a working day and a weekend day, and 3 to 9
                    // Sunday to Saturday, as in GetNextDate: 4 gives index 0 (Monday), 9 gives
                    // Saturday and 3 wraps round to Sunday.
                    var tagindex = ComboBoxTag - 4;
                    if (tagindex < 0)
                        tagindex += 7;
                    info.WeekDays = ComboBoxTag < 3 ? new WeekDays[] { WeekDays.EveryDay, WeekDays.WorkDays, WeekDays.WeekendDays }[ComboBoxTag]
                        : new WeekDays[] { WeekDays.Monday, WeekDays.Tuesday, WeekDays.Wednesday, WeekDays.Thursday, WeekDays.Friday, WeekDays.Saturday, WeekDays.Sunday }[tagindex];
                    info.Periodicity = JedesXMonats2;
                }
                else
                {
                    info.DayNumber = Nummer;
                    info.WeekDays = WeekDays.EveryDay;
                    info.WeekOfMonth = WeekOfMonth.None;
                    info.Month = 1;
                }

            }

            public override Serienmuster CreateCopyInstance()
            {
                return new MonatlichSerienmuster
                {
                    Nummer = Nummer,
                    JedesXMonats1 = JedesXMonats1,
                    JedesXMonats2 = JedesXMonats2,
                    ComboBoxNummer = ComboBoxNummer,
                    ComboBoxTag = ComboBoxTag,
                    Am1 = Am1,
                    Am2 = Am2
                };
            }

            /// <summary>
            /// Goes back one period and steps forward until the result is no longer before the
            /// given date, which yields the first occurrence on or after it. Example: Am1, Nummer
            /// 15, every month, given the 20th: one month back is the 20th, the next step gives
            /// this month's 15th, which is still earlier, and the step after that gives the 15th of
            /// next month.
            /// </summary>
            public override DateTime GetFirstDate(DateTime date)
            {
                var tempDate = date.AddMonths(Am1 ? -JedesXMonats1 : -JedesXMonats2);
                while (tempDate < date)
                {
                    tempDate = GetNextDate(tempDate);
                }
                return tempDate;
            }

            /// <summary>
            /// Adds the month interval and then places the day inside the target month; seconds are
            /// always set to zero. With Am1, a Nummer larger than the month's length makes the
            /// DateTime constructor throw ArgumentOutOfRangeException.
            /// </summary>
            public override DateTime GetNextDate(DateTime date)
            {
                if (Am1)
                {
                    date = date.AddMonths(JedesXMonats1);
                    date = new DateTime(date.Year, date.Month, Nummer, date.Hour, date.Minute, 0);
                }
                else
                {
                    date = date.AddMonths(JedesXMonats2);
                    switch (ComboBoxTag)
                    {
                        // Plain day: ComboBoxNummer 0 to 3 gives days 1 to 4; otherwise the last
                        // day, found as the first of the next month minus one day.
                        case 0:
                            if (ComboBoxNummer < 4)
                                date = new DateTime(date.Year, date.Month, ComboBoxNummer + 1, date.Hour, date.Minute, 0);
                            else
                            {
                                date = new DateTime(date.Year, date.Month, 1, date.Hour, date.Minute, 0).AddMonths(1);
                                date = date.AddDays(-1);
                            }
                            break;
                        // Working day: the nth day is pushed forward off a weekend, and the last
                        // day is pulled back to Friday. Example: a month ending on a Sunday gives
                        // the Friday two days earlier.
                        case 1:
                            if (ComboBoxNummer < 4)
                            {
                                date = new DateTime(date.Year, date.Month, ComboBoxNummer + 1, date.Hour, date.Minute, 0);
                                if (date.DayOfWeek == DayOfWeek.Sunday)
                                    date = date.AddDays(1);
                                else if (date.DayOfWeek == DayOfWeek.Saturday)
                                    date = date.AddDays(2);
                            }
                            else
                            {
                                date = new DateTime(date.Year, date.Month, 1, date.Hour, date.Minute, 0).AddMonths(1);
                                date = date.AddDays(-1);
                                if (date.DayOfWeek == DayOfWeek.Sunday)
                                    date = date.AddDays(-2);
                                else if (date.DayOfWeek == DayOfWeek.Saturday)
                                    date = date.AddDays(-1);
                            }
                            break;
                        // Weekend day: the loop counts Saturdays and Sundays from the 1st and
                        // stops one day after the wanted one, which the step back undoes. Example:
                        // second weekend day in a month that starts on a Saturday: Saturday counts
                        // 1, Sunday counts 2, the loop exits on Monday, and the result is Sunday.
                        case 2:
                            if (ComboBoxNummer < 4)
                            {
                                date = new DateTime(date.Year, date.Month, 1, date.Hour, date.Minute, 0);
                                int i = 0;
                                while (i < ComboBoxNummer + 1)
                                {
                                    if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                                        i++;
                                    date = date.AddDays(1);
                                }
                                date = date.AddDays(-1);
                            }
                            else
                            {
                                date = new DateTime(date.Year, date.Month, 1, date.Hour, date.Minute, 0).AddMonths(1);
                                date = date.AddDays(-1);
                                // For the last weekend day, a last day that is not itself on a
                                // weekend goes back by its DayOfWeek number, which lands on the
                                // Sunday before (Sunday is 0). Example: a month ending on
                                // Wednesday (3) goes back three days.
                                if (date.DayOfWeek != DayOfWeek.Sunday
                                    && date.DayOfWeek != DayOfWeek.Saturday)
                                    date = date.AddDays(-(int)date.DayOfWeek);
                            }
                            break;
                        // ComboBoxTag minus 3 is the DayOfWeek number of the wanted weekday, from
                        // Sunday (0) to Saturday (6). The anchor is the first day of the month, or
                        // the last day for the last occurrence.
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            if (ComboBoxNummer < 4)
                                date = new DateTime(date.Year, date.Month, 1, date.Hour, date.Minute, 0);
                            else
                                date = new DateTime(date.Year, date.Month, 1, date.Hour, date.Minute, 0).AddMonths(1).AddDays(-1);
                            // tag is the distance, wrapped to 0 to 6, from the anchor's weekday to
                            // the wanted one. Example: wanted Monday (tag 4, giving 1), second
                            // occurrence, month starting on Thursday (4): 1-4 = -3 becomes 4, plus
                            // 7 gives 11, so day 12 is returned.
                            int tag = ComboBoxTag - 3 - (int)date.DayOfWeek;
                            if (tag < 0)
                                tag += 7;
                            if (ComboBoxNummer < 4)
                            {
                                tag += ComboBoxNummer * 7;
                                date = date.AddDays(tag);
                            }
                            else
                                date = date.AddDays((tag - 7));
                            break;
                    }
                }
                return date;
            }
        }

        /// <summary>
        /// Diese Klasse repräsentiert ein Serienmuster der Jährlichen Wiederholungen, sowie alle eckigen Klammern innerhalb der wiederholten Termine.
        /// Bitte ändern Sie weder den Namen der Klasse noch den Namen jedweder Klassenmember!
        /// </summary>
        public class JährlichSerienmuster : MonatlichSerienmuster
        {
            /// <summary>
            /// In welchem Monat der Termin auftaucht.
            /// </summary>
            public Month Monat1 = Month.Januar;
            /// <summary>
            /// In welchem Monat sich der Termin wiederholt.
            /// </summary>
            public Month Monat2 = Month.Januar;
            /// <summary>
            /// Jeden selects a fixed day (Nummer in Monat1). Am selects the weekday rule of the
            /// base class within Monat2. GetNextDate treats every case without Jeden as the Am
            /// rule.
            /// </summary>
            public bool Jeden;
            public bool Am;

            /// <summary>
            /// Compares the months, the day number and both flags. Instances that differ only in
            /// ComboBoxNummer or ComboBoxTag compare equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is JährlichSerienmuster)
                {
                    JährlichSerienmuster s = (JährlichSerienmuster)obj;
                    return s.Monat1 == Monat1 && s.Nummer == Nummer && s.Monat2 == Monat2 && s.Jeden == Jeden && s.Am == Am;
                }
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Am reuses the week and weekday mapping of the monthly pattern; otherwise Jeden sets
            /// a fixed day and month. With neither flag, day and month come from the start date
            /// passed in.
            /// </summary>
            public override void InitDXRecurrenceInfo(RecurrenceInfo info, DateTime start)
            {
                info.Type = RecurrenceType.Yearly;
                if (Am)
                {
                    switch (ComboBoxNummer)
                    {
                        case 0:
                            info.WeekOfMonth = WeekOfMonth.First;
                            break;
                        case 1:
                            info.WeekOfMonth = WeekOfMonth.Second;
                            break;
                        case 2:
                            info.WeekOfMonth = WeekOfMonth.Third;
                            break;
                        case 3:
                            info.WeekOfMonth = WeekOfMonth.Fourth;
                            break;
                        case 4:
                            info.WeekOfMonth = WeekOfMonth.Last;
                            break;
                        default:
                            info.WeekOfMonth = WeekOfMonth.None;
                            break;
                    }
                    int tagindex = ComboBoxTag - 4;
                    if (tagindex < 0)
                        tagindex += 7;
                    info.WeekDays = ComboBoxTag < 3 ? new WeekDays[] { WeekDays.EveryDay, WeekDays.WorkDays, WeekDays.WeekendDays }[ComboBoxTag]
                        : new WeekDays[] { WeekDays.Monday, WeekDays.Tuesday, WeekDays.Wednesday, WeekDays.Thursday, WeekDays.Friday, WeekDays.Saturday, WeekDays.Sunday }[tagindex];
                    // The month number is the Month value's position in this list plus one, so
                    // Januar gives 1 and Dezember 12.
                    info.Month = info.Month = new List<Month>(new Month[] { Month.Januar, Month.Februar, Month.März, Month.April, Month.Mai,
                    Month.Juni, Month.Juli, Month.August, Month.September, Month.Oktober, Month.November, Month.Dezember }).IndexOf(Monat2) + 1;
                }
                else if (Jeden)
                {
                    info.DayNumber = Nummer;
                    info.Month = new List<Month>(new Month[] { Month.Januar, Month.Februar, Month.März, Month.April, Month.Mai,
                    Month.Juni, Month.Juli, Month.August, Month.September, Month.Oktober, Month.November, Month.Dezember }).IndexOf(Monat1) + 1;
                    info.WeekOfMonth = WeekOfMonth.None;
                }
                else
                {
                    info.DayNumber = start.Day;
                    info.Month = start.Month;
                    info.WeekOfMonth = WeekOfMonth.None;
                }
            }

            /// <summary>
            /// Copies the fields this yearly pattern uses. Am1, Am2 and the two JedesXMonats
            /// intervals get their default values in the copy.
            /// </summary>
            public override Serienmuster CreateCopyInstance()
            {
                return new JährlichSerienmuster
                {
                    Monat1 = Monat1,
                    Monat2 = Monat2,
                    Jeden = Jeden,
                    Am = Am,
                    Nummer = Nummer,
                    ComboBoxNummer = ComboBoxNummer,
                    ComboBoxTag = ComboBoxTag
                };
            }

            /// <summary>
            /// Goes back one year and steps forward until the result is not before the given date,
            /// so it returns the first yearly occurrence on or after it.
            /// </summary>
            public override DateTime GetFirstDate(DateTime date)
            {
                var tempDate = date.AddYears(-1);
                while (tempDate < date)
                {
                    tempDate = GetNextDate(tempDate);
                }
                return tempDate;
            }

            /// <summary>
            /// Always moves one year on. With Jeden, the cast value of Monat1 is used as the month
            /// number and Nummer as the day, so a day past the month's end throws.
            /// </summary>
            public override DateTime GetNextDate(DateTime date)
            {
                date = date.AddYears(1);
                if (Jeden)
                {
                    date = new DateTime(date.Year, (int)Monat1, Nummer, date.Hour, date.Minute, 0);
                }
                else
                {
                    // Otherwise it starts from the 1st of Monat2. Am1 is cleared and JedesXMonats2
                    // is set to 0 on this instance, so the base call adds no months and only
                    // applies the ComboBoxNummer and ComboBoxTag rule inside that month. Both
                    // assignments stay on the object after the call.
                    date = new DateTime(date.Year, (int)Monat2, 1, date.Hour, date.Minute, 0);
                    Am1 = false;
                    JedesXMonats2 = 0;
                    date = base.GetNextDate(date);
                }
                return date;
            }
        }

        #endregion

        /// <summary>
        /// Adds a nullable integer Farbe column to both GBTrupp and GBTermin in one step.
        /// </summary>
        private MigrationItem AddTruppColor(Guid guid)
        {
            return new SQLMigrationItem(guid, "Farben für Trupps integrieren", new string[] { "alter Table GBTrupp add Farbe int", "alter Table GBTermin add Farbe int" }, null, null);
        }

        /// <summary>
        /// Appointments still pointing at Terminart 0 are moved to the highest existing Terminart
        /// ID before row 0 is deleted, so no appointment is left referring to the removed row.
        /// </summary>
        private MigrationItem RemoveTerminartKein(Guid guid)
        {
            return new SQLMigrationItem(guid, "Terminart 'Kein' entfernen", new string[] {
                "Update GBTermin set #Terminart = (select max(ID) from GBTerminart) where #Terminart = 0",
                "delete from GBTerminart where ID = 0" }, null, null);
        }

        /// <summary>
        /// Recreates the link table with foreign keys to GBTermin and GBRessource and a bestätigt
        /// flag that defaults to 0. It then drops Unendlich. SQL Server refuses to drop a column
        /// that still has a default constraint, so the constraint's name is first read from
        /// sys.default_constraints and dropped through dynamic SQL.
        /// </summary>
        private MigrationItem AddTerminRessource(Guid guid)
        {
            return new SQLMigrationItem(guid, "Termin - Ressourcen-Tabelle erstellen", new string[] {
                @"create table dbo.GBTerminRessource
(#Termin int not null foreign key references GBTermin (ID)
,#Ressource int not null foreign key references GBRessource (ID)
,bestätigt bit default 0)",
                @"declare @default varchar(256)
select @default = name from sys.default_constraints 
where parent_object_id = object_id('GBTermin') 
and col_name(parent_object_id, parent_column_id) = 'Unendlich';
exec('ALTER TABLE GBTermin DROP CONSTRAINT '+@default);
",
                "Alter Table GBTermin drop column Unendlich" }, null, null);
        }

        /// <summary>
        /// Adds geschützt as a nullable bit, so existing appointments start with NULL.
        /// </summary>
        private MigrationItem AddTerminGeschützt(Guid guid)
        {
            return new SQLMigrationItem(guid, "Geschützt-Feld für Termine hinzufügen", new string[] {
                "Alter Table GBTermin add geschützt bit null" }, null, null);
        }

        /// <summary>
        /// Adds a nullable #Vorgang column whose values must exist as IDs in GBVorgang.
        /// </summary>
        private MigrationItem AddVorgangsSpalte(Guid guid)
        {
            return new SQLMigrationItem(guid, "Vorgang-Spalte für Termine anlegen", new string[] {
                "Alter Table GBTermin add #Vorgang int foreign key references GBVorgang (ID); " }, null, null);
        }

        #endregion
    }
}

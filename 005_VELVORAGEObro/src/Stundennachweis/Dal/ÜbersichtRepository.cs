/*
 * Builds a one-month hour summary for one employee as a DataTable with a description column, one
 * double column per day and a sum column, and one row per RowType. Load stores six input tables
 * and the employee id. CreateSummenTable then picks the day columns and fills the rows from those
 * tables: booked hours, pauses, target hours, over/under hours, allowances, and night and Sunday
 * work. The result is exposed through DataSource and three month totals. SetFirstDayOfMonth, and
 * optionally SetAusgewertetBis, must be called before Load, because every day walk starts at
 * firstDayOfMonth and stops when the month changes. The rebuild also deletes rows from the input
 * hours table for day columns that end up empty, and one database query reads the hours of a
 * still-open work entry.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;

#endregion

namespace VELVORA.GEObüro.Stundennachweis.Dal;

/// <summary>
/// Read-only repository: the IBaseRepository change and error members return constants, and Save
/// only raises Saved. All state lives in the fields and tables set by the setters and by Load, and
/// each Load rebuilds DataTable from scratch.
/// </summary>
[SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
public class ÜbersichtRepository : IBaseRepository
{
    private readonly IGEObüroEinstellungen einstellungen;
    private readonly IDbConnector dbConnector;

    /// <summary>
    /// Guards Initialized so it fires only on the first Load, while Loaded fires on every Load.
    /// </summary>
    private bool firstLoad = true;
    /// <summary>
    /// Start of every day walk. Until it is set it stays DateTime.MinValue, so the walks cover
    /// January of year 1. A date other than the 1st makes every walk start mid-month.
    /// </summary>
    private DateTime firstDayOfMonth;

    /// <summary>
    /// Column added first, so it sits at index 0. Day columns are named by day number, so this name
    /// never collides with them.
    /// </summary>
    private readonly string beschreibungsColumnName = "Beschreibung";
    private readonly string sumColumnName = "Summe";
    /// <summary>
    /// Days before this date get no column just for having target hours; null applies no cutoff.
    /// </summary>
    private DateTime? ausgewertetBis;
    /// <summary>
    /// Read only by the open-entry query; stays -1 until the Load overload with tables sets it.
    /// </summary>
    private int mitarbeiterId = -1;

    public ÜbersichtRepository(IGEObüroEinstellungen einstellungen, IDbConnector dbConnector)
    {
        this.dbConnector = dbConnector;
        this.einstellungen = einstellungen;
    }

    /// <summary>
    /// Must run before Load. Its year and month are also used when day captions are turned back
    /// into dates.
    /// </summary>
    public void SetFirstDayOfMonth(DateTime firstDayOfMonth)
    {
        this.firstDayOfMonth = firstDayOfMonth;
    }

    /// <summary>
    /// Columns must exist before filling, and empty columns can only be judged once all rows are
    /// added. DataSource is set last, so it stays null for the whole rebuild.
    /// </summary>
    private void CreateSummenTable()
    {
        ClearDataSourceAndTable();
        DataTable = CreateDataTable();

        AddBeschreibungsSpalte(DataTable);

        // Day keys come from the input tables and from days with a target, sorted ascending so the
        // columns read left to right by day.
        Dictionary<int, string> daysOfMonth = CreateDictionaryWithAllDayNumbers();

        AddDayColumnsTo(DataTable, daysOfMonth);
        AddSummenSpalte(DataTable);

        FillDataTable(DataTable);
        RemoveEmptyColumns(DataTable);
        SetDataSource(DataTable);
    }

    /// <summary>
    /// The Soll and MehrMinder rows must follow Gesamt because they read its cells. The new rows
    /// are attached to the table only at the end, so rows without values can be dropped.
    /// </summary>
    private void FillDataTable(DataTable dataTable)
    {
        var newRowsDict = CreateRowsByRowTypeDictionary(dataTable);

        FillBeschreibungsColumn(newRowsDict);
        SumStundenForGesamtRow(newRowsDict);
        SumStundenForPauseRow(newRowsDict);
        SumStundenForDifferrenzRow(newRowsDict);
        CalcSollAndMehrMinderRows(newRowsDict);
        CalcTagegeldRows(newRowsDict);
        CalcNachtarbeitAndSonntagsRows(newRowsDict);

        AddRowsToDataTable(newRowsDict);
    }

    /// <summary>
    /// One detached row per RowType member, created in declaration order; rows rejected later are
    /// never attached.
    /// </summary>
    private Dictionary<RowType, DataRow> CreateRowsByRowTypeDictionary(DataTable dataTable)
    {
        var dict = new Dictionary<RowType, DataRow>();

        foreach (RowType rowType in Enum.GetValues(typeof(RowType)))
        {
            var newRow = dataTable.NewRow();
            dict.Add(rowType, newRow);
        }

        return dict;
    }

    private void FillBeschreibungsColumn(Dictionary<RowType, DataRow> newRowsDict)
    {
        SetBeschreibungInRow(newRowsDict, RowType.Sollstunden, "Sollstunden");
        SetBeschreibungInRow(newRowsDict, RowType.Gesamt, "Geleistete Stunden");
        SetBeschreibungInRow(newRowsDict, RowType.MehrMinderStunden, "+/- Stunden");
        SetBeschreibungInRow(newRowsDict, RowType.Nacharbeit, "Nachtarbeit");
        SetBeschreibungInRow(newRowsDict, RowType.Sonntags, "Sonn-/Feiertagsarbeit");
        SetBeschreibungInRow(newRowsDict, RowType.TagegeldFrei, "Tagegeld frei");
        SetBeschreibungInRow(newRowsDict, RowType.TagegeldStpf, "Tagegeld stpf");
        SetBeschreibungInRow(newRowsDict, RowType.Zulagen1, "Zulage 1");
        SetBeschreibungInRow(newRowsDict, RowType.Zulagen2, "Zulage 2");
        SetBeschreibungInRow(newRowsDict, RowType.Zulagen3, "Zulage 3");
        SetBeschreibungInRow(newRowsDict, RowType.Auslagen, "Auslagen");
        SetBeschreibungInRow(newRowsDict, RowType.Pause, "Pausenstunden");
        SetBeschreibungInRow(newRowsDict, RowType.Differenz, "Summe - DIFF");
    }

    private void SetBeschreibungInRow(Dictionary<RowType, DataRow> newRowsDict, RowType rowType, string beschreibung)
    {
        GetRow(newRowsDict, rowType)[beschreibungsColumnName] = beschreibung;
    }

    /// <summary>
    /// Gesamt and Pause both sum the hours table without DIFF entries, while Differenz sums the
    /// DIFF-only table.
    /// </summary>
    private void SumStundenForGesamtRow(Dictionary<RowType, DataRow> rowTypeDictionary)
    {
        SumColumnForEveryDayColumnsIntoRowTypeRow(rowTypeDictionary, RowType.Gesamt, "Stunden", StundenZuAuftragOrTätigkeitOhneDIFFTable);
    }

    private void SumStundenForPauseRow(Dictionary<RowType, DataRow> rowTypeDictionary)
    {
        SumColumnForEveryDayColumnsIntoRowTypeRow(rowTypeDictionary, RowType.Pause, "Pause", StundenZuAuftragOrTätigkeitOhneDIFFTable);
    }

    private void SumStundenForDifferrenzRow(Dictionary<RowType, DataRow> rowTypeDictionary)
    {
        SumColumnForEveryDayColumnsIntoRowTypeRow(rowTypeDictionary, RowType.Differenz, "Stunden", StundenZuAuftragOrTätigkeitNurDIFFTable);
    }

    /// <summary>
    /// Adds the named column of every detail row into the target row's day cells and into its Summe
    /// cell.
    /// </summary>
    private void SumColumnForEveryDayColumnsIntoRowTypeRow(Dictionary<RowType, DataRow> rowDict, RowType targetRowType,
        string columnNameToSum, DataTable dataTable)
    {
        DataRow pauseRow = GetRow(rowDict, targetRowType);

        SumStundenForAllDayColumns(pauseRow, dataTable, columnNameToSum);
    }

    private DataRow GetRow(Dictionary<RowType, DataRow> rowDict, RowType rowType)
    {
        return rowDict[rowType];
    }

    /// <summary>
    /// Writes the daily Soll and Gesamt minus Soll, totals both in the Summe column and the month
    /// properties, then computes the to-date balance from the Soll cells just written. Example:
    /// with Soll 8 on three day columns and Gesamt 7, 8 and 9.5, MehrMinder is -1, 0 and 1.5, Soll
    /// totals 24 and MehrMinder totals 0.5.
    /// </summary>
    private void CalcSollAndMehrMinderRows(Dictionary<RowType, DataRow> rowsByRowTypeDictionary)
    {
        DataRow gesamtRow = GetRow(rowsByRowTypeDictionary, RowType.Gesamt);
        DataRow sollstundenRow = GetRow(rowsByRowTypeDictionary, RowType.Sollstunden);
        DataRow mehrMinderRow = GetRow(rowsByRowTypeDictionary, RowType.MehrMinderStunden);

        RowType[] types = { RowType.Sollstunden, RowType.MehrMinderStunden };
        Dictionary<RowType, double> resultsByRowTypeDictionary = CreateDictionaryWith(types);

        ProcessWholeMonthOnlyExistingDays((date, index) =>
        {
            CalcSollAndMehrMinderStunden(gesamtRow, sollstundenRow, mehrMinderRow, date, index);
            AddRowValueByRowTypeToResult(resultsByRowTypeDictionary, rowsByRowTypeDictionary, index);
            return true;
        });

        SetSumColumn(rowsByRowTypeDictionary, resultsByRowTypeDictionary);

        SollStundenOfMonth = resultsByRowTypeDictionary[RowType.Sollstunden];
        MehrMinderStundenForCompleteMonth = resultsByRowTypeDictionary[RowType.MehrMinderStunden];
        MehrMinderStundenUntilNow = CalcSollAndMehrMinderStundenUntilNow(rowsByRowTypeDictionary);
    }

    /// <summary>
    /// Returns the Gesamt cell if it is a double, otherwise 0. A DBNull or null cell is also
    /// overwritten with 0.0, which the empty-row and empty-column checks still treat as empty.
    /// </summary>
    private double GetGesamtValue(DataRow row, int index)
    {
        object cellValue = row[index];

        if (cellValue is double gesamt)
        {
            return gesamt;
        }

        if (cellValue is DBNull or null)
        {
            row[index] = 0.0;
        }

        return 0d;
    }

    /// <summary>
    /// Berechnet die Stunden wie bisher, allerdings wird erst die aktuelle Zeit in Bezug gesetzt, d.h.,
    /// der Arbeitstag wird noch nicht beendet (Vorgang im Zeiterfassungsunternehmen). Würden Sollstunden für den ganzen Monat verglichen werden,
    /// hätte man bei einem Arbeitstag von 8 Stunden Ist-Stunden von null und Sollstunden von 8 Stunden
    /// und hätte somit eine Mehrminderung von -8 Stunden, obwohl der Mitarbeiter gerade erst am arbeiten ist.
    /// </summary>
    /// <param name="rowsByRowTypeDictionary"></param>
    /// <returns></returns>
    private double CalcSollAndMehrMinderStundenUntilNow(
        Dictionary<RowType, DataRow> rowsByRowTypeDictionary)
    {
        DataRow gesamtRow = GetRow(rowsByRowTypeDictionary, RowType.Gesamt);
        DataRow sollStundenRow = GetRow(rowsByRowTypeDictionary, RowType.Sollstunden);

        double value = 0;

        ProcessWholeMonthOnlyExistingDays((date, index) =>
        {
            double gesamtValue = GetGesamtValue(gesamtRow, index);

            // Dates are midnight, so today's column counts in full, and the walk stops at the
            // first day column after now. Example: Gesamt 8 and 7 on two past days and 0 today,
            // each with Soll 8, gives 0 - 1 - 8 = -9 before open hours are added.
            if (date <= DateTime.Now)
            {
                double sollStunden = (double)sollStundenRow[index];
                value += gesamtValue - sollStunden;
            }
            else
            {
                return false;
            }

            return true;
        });

        // Hours of a work entry that was started but not yet closed are added on top; with 3 open
        // hours the -9 above becomes -6.
        double? offeneStundenAmTag = GetOffeneStartUhrzeitFromLastTagezeile();
        if (offeneStundenAmTag != null)
        {
            value += offeneStundenAmTag.Value;
        }

        return value;
    }

    /// <summary>
    /// Reads hours elapsed since Start_Uhrzeit for the employee's entries that have a start time,
    /// zero recorded duration and activity type above 5. Only entries on the employee's latest date
    /// with any activity type above 5 qualify. Minutes are divided by 60.0, so 90 minutes gives
    /// 1.5.
    /// </summary>
    private double? GetOffeneStartUhrzeitFromLastTagezeile()
    {
        const string sql = @"
select datediff(MINUTE, Start_Uhrzeit , {0}) / 60.0
from gbtagezeile
where
	#Mitarbeiter={1}
	AND Start_Uhrzeit IS NOT NULL
	AND _Ist#Dauer=0
	AND #Tätigkeitsart > 5
	AND Datum = (
		SELECT MAX(Datum)
		FROM GBTagezeile
		WHERE #Mitarbeiter={2}
		AND #Tätigkeitsart > 5
	)
";
        // Placeholder 0 becomes the current time converted to Central European time inside SQL,
        // and placeholders 1 and 2 both receive mitarbeiterId.
        string formattedSql = string.Format(sql, "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')", mitarbeiterId, mitarbeiterId);
        return dbConnector.ExecuteScalar<double?>(formattedSql);
    }

    /// <summary>
    /// Skips days of the walk that have no column (index -1) and passes the column index on; a
    /// false from the callback ends the walk.
    /// </summary>
    private void ProcessWholeMonthOnlyExistingDays(Func<DateTime, int, bool> onDate)
    {
        ProcessWholeMonth(date =>
        {
            int index = GetColumnIndexOfDay(DataTable, date);
            if (index <= 0)
            {
                return true;
            }

            return onDate(date, index);
        });
    }

    /// <summary>
    /// Walks day by day from firstDayOfMonth until the month changes or onDate returns false.
    /// </summary>
    private void ProcessWholeMonth(Func<DateTime, bool> onDate)
    {
        for (DateTime date = firstDayOfMonth; date.Month == firstDayOfMonth.Month; date = date.AddDays(1.0))
        {
            if (!onDate(date))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Example: Soll 8 and Gesamt 6.5 store 8 and -1.5 in the day's cells.
    /// </summary>
    private void CalcSollAndMehrMinderStunden(DataRow gesamtRow, DataRow sollstundenRow, DataRow mehrMinderRow, DateTime date,
        int tagesIndex)
    {
        double sollStunden = GetSollStunden(date);

        double gesamtValue = GetGesamtValue(gesamtRow, tagesIndex);

        sollstundenRow[tagesIndex] = sollStunden;
        mehrMinderRow[tagesIndex] = gesamtValue - sollStunden;
    }

    /// <summary>
    /// Takes Sollstunden from the first Tagestamm row for the date unless the date is a configured
    /// holiday. Holidays and dates missing from Tagestamm fall back to the employee's weekday
    /// target.
    /// </summary>
    private double GetSollStunden(DateTime date)
    {
        // The date goes into a DataTable filter expression in its default string form.
        DataRow[] foundRows = SollStundenFromTagestammTable.Select($"Datum='{date}'");

        // Ist Tag in Tagestamm vorhanden?
        if (foundRows.Length != 0)
        {
            // Feiertag? gilt Gesamt gleich wie die Soll, wird bei neg. Stunden im Stundennachweis gemeldet
            if (!Feiertag.IsDatumFeiertag(einstellungen.Feiertage, date))
            {
                return (double)foundRows[0]["Sollstunden"];
            }
        }

        return GetSollstundenFromMitarbeiter((int)date.DayOfWeek);
    }

    /// <summary>
    /// Starts a running total of 0 for each given RowType; only these types get a Summe cell from
    /// SetSumColumn.
    /// </summary>
    private Dictionary<RowType, double> CreateDictionaryWith(RowType[] types)
    {
        Dictionary<RowType, double> result = new Dictionary<RowType, double>();

        foreach (RowType rowType in types)
        {
            result.Add(rowType, 0.0);
        }

        return result;
    }

    /// <summary>
    /// Writes each total into the Summe column of its RowType's row.
    /// </summary>
    private void SetSumColumn(Dictionary<RowType, DataRow> rowByRowTypeDictionary, Dictionary<RowType, double> resultByRowTypeDictionary)
    {
        foreach (var kv in resultByRowTypeDictionary)
        {
            GetRow(rowByRowTypeDictionary, kv.Key)[sumColumnName] = kv.Value;
        }
    }

    /// <summary>
    /// Adds the day's cell of each tracked RowType, cast to double, to that type's total. The keys
    /// are copied first because the loop writes to the same dictionary.
    /// </summary>
    private void AddRowValueByRowTypeToResult(Dictionary<RowType, double> resultByRowTypeDictionary,
        Dictionary<RowType, DataRow> rowsByRowTypeDictionary, int columnIndexOfDay)
    {
        foreach (var rowType in resultByRowTypeDictionary.Keys.ToArray())
        {
            double value = GetRowTypeValueOfDay(rowsByRowTypeDictionary, columnIndexOfDay, rowType);
            AddValueToRowTypeResult(resultByRowTypeDictionary, rowType, value);
        }
    }

    private void AddValueToRowTypeResult(Dictionary<RowType, double> resultByRowTypeDictionary, RowType rowType, double value)
    {
        resultByRowTypeDictionary[rowType] += value;
    }

    private double GetRowTypeValueOfDay(Dictionary<RowType, DataRow> rowsByRowTypeDictionary, int columnIndexOfDay, RowType rowType)
    {
        return (double)GetRow(rowsByRowTypeDictionary, rowType)[columnIndexOfDay];
    }

    /// <summary>
    /// Merges the date-ordered allowance table with the day walk. Each matched row is copied into
    /// six RowType rows and added to their totals.
    /// </summary>
    private void CalcTagegeldRows(Dictionary<RowType, DataRow> newRowsDict)
    {
        Dictionary<RowType, double> resultByRowType = CreateDictionaryWith(new[]
        {
            RowType.TagegeldFrei, RowType.TagegeldStpf, RowType.Zulagen1, RowType.Zulagen2, RowType.Zulagen3, RowType.Auslagen
        });

        // Assumes AuslagenZulagenTable is sorted by date with at most one row per day. Rows dated
        // before the day walked are passed over, and the cursor moves past a row once it is applied.
        int auslagenRow = 0;
        for (DateTime date = firstDayOfMonth; date.Month == firstDayOfMonth.Month; date = date.AddDays(1.0))
        {
            int index = GetColumnIndexOfDay(DataTable, date);

            if (index <= 0)
            {
                continue;
            }

            while (auslagenRow < AuslagenZulagenTable.Rows.Count &&
                   ((DateTime)AuslagenZulagenTable.Rows[auslagenRow]["Datum"]).Date < date)
            {
                ++auslagenRow;
            }

            // Once the cursor is past the last row, the remaining days are skipped, but the walk
            // still runs to the end of the month.
            if (AuslagenZulagenTable.Rows.Count <= 0 ||
                AuslagenZulagenTable.Rows.Count <= auslagenRow)
            {
                continue;
            }

            DataRow row = AuslagenZulagenTable.Rows[auslagenRow];
            // A row dated after the current day waits for a later day. A row whose day has no
            // column is passed over by the while loop on the next day that has one.
            if (((DateTime)row["Datum"]).Date == date)
            {
                CopyValues(row, newRowsDict, index);
                AddRowValueByRowTypeToResult(resultByRowType, newRowsDict, index);
                ++auslagenRow;
            }
        }

        SetSumColumn(newRowsDict, resultByRowType);
    }

    /// <summary>
    /// Copies the six source values as they are, so a DBNull in the source becomes DBNull in the
    /// summary cell.
    /// </summary>
    private void CopyValues(DataRow stammdatenRow, Dictionary<RowType, DataRow> destRowDict, int spaltenIndex)
    {
        CopyColumnValue(stammdatenRow, "Tagegeld frei", destRowDict, RowType.TagegeldFrei, spaltenIndex);
        CopyColumnValue(stammdatenRow, "Tagegeld stpf", destRowDict, RowType.TagegeldStpf, spaltenIndex);
        CopyColumnValue(stammdatenRow, "Zulage 1", destRowDict, RowType.Zulagen1, spaltenIndex);
        CopyColumnValue(stammdatenRow, "Zulage 2", destRowDict, RowType.Zulagen2, spaltenIndex);
        CopyColumnValue(stammdatenRow, "Zulage 3", destRowDict, RowType.Zulagen3, spaltenIndex);
        CopyColumnValue(stammdatenRow, "Auslagen", destRowDict, RowType.Auslagen, spaltenIndex);
    }

    private void CopyColumnValue(DataRow sourceRow, string sourceColumn, Dictionary<RowType, DataRow> destRowsDict,
        RowType rowType, int destColumnIndex)
    {
        DataRow row = GetRow(destRowsDict, rowType);
        row[destColumnIndex] = sourceRow[sourceColumn];
    }

    /// <summary>
    /// Puts 0 into a DBNull cell; the double-typed column stores it as 0.0, so the later double
    /// casts read it.
    /// </summary>
    private void IfColumnIsDBNullSet0(DataRow row, int index)
    {
        if (row[index] is DBNull)
        {
            row[index] = 0;
        }
    }

    /// <summary>
    /// Adds the night and Sunday hours of every log row whose day has a column, so several log rows
    /// on one day accumulate. Log rows for days without a column count toward neither the cells nor
    /// the sums.
    /// </summary>
    private void CalcNachtarbeitAndSonntagsRows(Dictionary<RowType, DataRow> newRowsDict)
    {
        DataRow nachtarbeitRow = GetRow(newRowsDict, RowType.Nacharbeit);
        DataRow sonntagsRow = GetRow(newRowsDict, RowType.Sonntags);

        Dictionary<RowType, double> sumsDict = CreateDictionaryWith(new[] { RowType.Nacharbeit, RowType.Sonntags });

        foreach (DataRow logTableRow in LogTable.Rows)
        {
            var datum = (DateTime)logTableRow["Datum"];
            int index = GetColumnIndexOfDay(DataTable, datum);
            if (index > 0)
            {
                CalcNachtarbeitAndSonntagsStunden(nachtarbeitRow, sonntagsRow, logTableRow, index, sumsDict);
            }
        }

        SetSumColumn(newRowsDict, sumsDict);
    }

    private void CalcNachtarbeitAndSonntagsStunden(DataRow nachtarbeitRow, DataRow sonntagsRow, DataRow logTableRow, int index,
        Dictionary<RowType, double> sumsDict)
    {
        IfColumnIsDBNullSet0(nachtarbeitRow, index);
        IfColumnIsDBNullSet0(sonntagsRow, index);

        var nachtarbeit = (double)logTableRow["Nachtarbeit"];
        var sonntagsArbeit = (double)logTableRow["Sonn-/Feiertagsstunden"];
        nachtarbeitRow[index] = (double)nachtarbeitRow[index] + nachtarbeit;
        sonntagsRow[index] = (double)sonntagsRow[index] + sonntagsArbeit;

        sumsDict[RowType.Nacharbeit] += nachtarbeit;
        sumsDict[RowType.Sonntags] += sonntagsArbeit;
    }

    /// <summary>
    /// Appends the rows in dictionary order, skipping any that RowHasAtLeastOneValue rejects.
    /// </summary>
    private void AddRowsToDataTable(Dictionary<RowType, DataRow> newRowsDict)
    {
        foreach (var rowKV in newRowsDict)
        {
            AddRowToDataTable(rowKV.Value);
        }
    }

    /// <summary>
    /// Looks the column up by its name, the unpadded day number such as "5"; -1 means no column.
    /// </summary>
    private int GetColumnIndexOfDay(DataTable dataTable, DateTime date)
    {
        string columnName = GetColumnName(date);
        return dataTable.Columns.IndexOf(columnName);
    }

    private static string GetColumnName(DateTime date)
    {
        return date.Day.ToString();
    }

    /// <summary>
    /// Example: two detail rows on the 3rd with 4 and 2.5 hours put 6.5 into column "3" and add 6.5
    /// to the row's Summe.
    /// </summary>
    private void SumStundenForAllDayColumns(DataRow sumRow, DataTable detailDataTable, string stundenColumnName)
    {
        double stundenSumRow = 0.0;

        foreach (DataRow detailDataRow in detailDataTable.Rows)
        {
            // A detail date without a day column counts only toward the row's sum column.
            string dayNameColumn = GetDayColumnNameFrom(detailDataRow);

            double currentStunden = GetStunden(stundenColumnName, detailDataRow);
            stundenSumRow += currentStunden;

            if (!sumRow.Table.Columns.Contains(dayNameColumn))
            {
                continue;
            }

            double stundenOfDaySumRow = GetStunden(dayNameColumn, sumRow);

            sumRow[dayNameColumn] = stundenOfDaySumRow + currentStunden;
        }

        sumRow[sumColumnName] = stundenSumRow;
    }

    /// <summary>
    /// DBNull reads as 0; any other value must be a double.
    /// </summary>
    private double GetStunden(string stundenColumnName, DataRow row)
    {
        if (row.IsNull(stundenColumnName))
        {
            return 0.0;
        }

        return (double)row[stundenColumnName];
    }

    private string GetDayColumnNameFrom(DataRow pivotRow)
    {
        return GetColumnName((DateTime)pivotRow["Datum"]);
    }

    /// <summary>
    /// With no employee row the target is 0, which also keeps that day out of the target-hour
    /// columns. Otherwise the first row's column for the weekday is read.
    /// </summary>
    private double GetSollstundenFromMitarbeiter(int dayOfWeek)
    {
        if (SollstundenFromMitarbeiterTable.Rows.Count <= 0)
        {
            return 0.0;
        }

        string columnName = GetSollStundenSpaltenName(dayOfWeek);

        return (double)SollstundenFromMitarbeiterTable.Rows[0][columnName];
    }

    /// <summary>
    /// The name is SollStd_ plus the de-de abbreviated day name at that DayOfWeek index, with
    /// Sunday as 0. It does not depend on the current culture.
    /// </summary>
    private string GetSollStundenSpaltenName(int dayOfWeek)
    {
        var culture = new CultureInfo("de-de");
        string dayName = culture.DateTimeFormat.AbbreviatedDayNames[dayOfWeek];

        return $"SollStd_{dayName}";
    }

    private void AddRowToDataTable(DataRow row)
    {
        if (RowHasAtLeastOneValue(row))
        {
            DataTable.Rows.Add(row);
        }
    }

    /// <summary>
    /// A row counts as filled only if some cell is a non-zero double. The string description is
    /// ignored, so a row whose numbers are all 0 or DBNull is dropped.
    /// </summary>
    private bool RowHasAtLeastOneValue(DataRow row)
    {
        bool hasValue = false;
        for (int i = 0; i < DataTable.Columns.Count; i++)
        {
            object value = row[i];
            if (ColumnHasValue(value))
            {
                hasValue = true;
                break;
            }
        }

        return hasValue;
    }

    private bool ColumnHasValue(object value)
    {
        return value is double d && d != 0.0;
    }

    /// <summary>
    /// Runs after the rows are added. A day column with no non-zero value in any added row is
    /// removed, and the hours table loses its rows for that date, so a later Load() no longer sees
    /// them.
    /// </summary>
    private void RemoveEmptyColumns(DataTable dataTable)
    {
        List<DataColumn> emptyColumnList = GetEmptyColumnList(dataTable);

        RemoveColumnsFromTable(dataTable, emptyColumnList);
        RemoveCorrespondingRowsFromPivotTable(emptyColumnList);
    }

    private void RemoveColumnsFromTable(DataTable table, List<DataColumn> removeColumnList)
    {
        foreach (DataColumn column in removeColumnList)
        {
            table.Columns.Remove(column);
        }
    }

    /// <summary>
    /// Only columns whose caption holds a newline are candidates; Beschreibung and Summe keep their
    /// name as caption and are never removed. If no rows were added, every day column counts as
    /// empty.
    /// </summary>
    private List<DataColumn> GetEmptyColumnList(DataTable table)
    {
        var removeColumnList = new List<DataColumn>();
        foreach (DataColumn dataColumn in table.Columns)
        {
            if (IsDayColumn(dataColumn.Caption))
            {
                if (IsEmptyColumn(table, dataColumn))
                {
                    removeColumnList.Add(dataColumn);
                }
            }
        }

        return removeColumnList;
    }

    /// <summary>
    /// A day caption is an abbreviated day name, a newline and a two-digit day, as built by
    /// CreateColumnCaption.
    /// </summary>
    public static bool IsDayColumn(string columnCaption)
    {
        return columnCaption.Contains("\n");
    }

    /// <summary>
    /// Parses the part after the newline, so "05" gives 5. A caption without a newline makes the
    /// index throw IndexOutOfRangeException.
    /// </summary>
    public static int GetDayNumberFrom(string columnCaption)
    {
        return int.Parse(columnCaption.Split('\n')[1]);
    }

    private bool IsEmptyColumn(DataTable table, DataColumn column)
    {
        bool isEmptyColumn = true;
        foreach (DataRow row in table.Rows)
        {
            object cellValue = row[column];

            if (!IsEmptyCell(cellValue))
            {
                isEmptyColumn = false;
                break;
            }
        }

        return isEmptyColumn;
    }

    /// <summary>
    /// DBNull counts as empty, and so does 0 as either float or double.
    /// </summary>
    private bool IsEmptyCell(object cellValue)
    {
        return cellValue is DBNull || cellValue.Equals(0f) || cellValue.Equals(0.0);
    }

    private void RemoveCorrespondingRowsFromPivotTable(List<DataColumn> removeColumnList)
    {
        foreach (DataColumn column in removeColumnList)
        {
            DateTime date = GetDateFromColumn(column);
            RemoveAllRowsFromPivotTableContainingDate(date);
        }
    }

    /// <summary>
    /// Example: day "07" with firstDayOfMonth in any month gives the 7th of that month and year, at
    /// midnight.
    /// </summary>
    private DateTime GetDateFromColumn(DataColumn column)
    {
        int dayNumber = GetDayNumberFrom(column.Caption);
        return new DateTime(firstDayOfMonth.Year, firstDayOfMonth.Month, dayNumber);
    }

    private void RemoveAllRowsFromPivotTableContainingDate(DateTime date)
    {
        var rowCollection = GetAllRowsContainingDateFromPivotTable(StundenZuAuftragOrTätigkeitOhneDIFFTable, date);
        DeleteAllRows(StundenZuAuftragOrTätigkeitOhneDIFFTable, rowCollection);
    }

    private DataRow[] GetAllRowsContainingDateFromPivotTable(DataTable pivotTable, DateTime date)
    {
        return pivotTable.AsEnumerable().Where(row => RowContainsDate(date, row)).ToArray();
    }

    /// <summary>
    /// Rows already deleted are skipped, since reading their Datum would throw. A match requires
    /// Datum to equal midnight of that day exactly.
    /// </summary>
    private bool RowContainsDate(DateTime date, DataRow row)
    {
        if (row.RowState == DataRowState.Deleted)
        {
            return false;
        }

        var currentRowDate = (DateTime)row["Datum"];
        return date == currentRowDate;
    }

    /// <summary>
    /// AcceptChanges makes the deletions final, removing the rows from the table.
    /// </summary>
    private void DeleteAllRows(DataTable pivotTable, DataRow[] rows)
    {
        foreach (DataRow row in rows)
        {
            row.Delete();
        }

        pivotTable.AcceptChanges();
    }

    #region DataTablePart

    // ReSharper disable once MemberCanBePrivate.Global
    public double SollStundenOfMonth { get; private set; }

    /// <summary>
    /// Gesamt minus Soll summed over every day column in the walk, including days still ahead.
    /// </summary>
    public double MehrMinderStundenForCompleteMonth { get; private set; }

    /// <summary>
    /// Balance up to and including today, plus open-entry hours.
    /// </summary>
    public double MehrMinderStundenUntilNow { get; private set; }

    public DataTable SollstundenFromMitarbeiterTable { get; private set; }
    public DataTable StundenZuAuftragOrTätigkeitNurDIFFTable { get; private set; }
    public DataTable AuslagenZulagenTable { get; private set; }
    public DataTable SollStundenFromTagestammTable { get; private set; }
    public DataTable LogTable { get; private set; }
    public DataTable StundenZuAuftragOrTätigkeitOhneDIFFTable { get; private set; }

    /// <summary>
    /// Holds the finished summary table, or null while CreateSummenTable rebuilds it.
    /// </summary>
    public object DataSource { get; protected set; }

    private void SetDataSource(DataTable dataTable)
    {
        DataSource = dataTable;
    }

    /// <summary>
    /// The table being built; all day-column lookups and emptiness checks run against it.
    /// </summary>
    protected DataTable DataTable { get; set; }

    private DataTable CreateDataTable()
    {
        return new DataTable();
    }

    private void ClearDataSourceAndTable()
    {
        DataTable = null;
        DataSource = null;
    }

    /// <summary>
    /// The column name is the day number and the caption is the display text. A caption must keep
    /// its newline for IsDayColumn and GetDayNumberFrom to work.
    /// </summary>
    private void AddDayColumnsTo(DataTable dataTable, IDictionary<int, string> daysOfMonth)
    {
        foreach (var kv in daysOfMonth)
        {
            string columnName = kv.Key.ToString();
            dataTable.Columns.Add(columnName, typeof(double)).Caption = kv.Value;
        }
    }

    private void AddSummenSpalte(DataTable dataTable)
    {
        dataTable.Columns.Add(sumColumnName, typeof(double));
    }

    private void AddBeschreibungsSpalte(DataTable dataTable)
    {
        dataTable.Columns.Add(beschreibungsColumnName, typeof(string));
    }

    private Dictionary<int, string> CreateDictionaryWithAllDayNumbers()
    {
        Dictionary<int, string> uniqueDays = new Dictionary<int, string>();

        AddTageFromTable(uniqueDays, StundenZuAuftragOrTätigkeitOhneDIFFTable);
        AddTageFromTable(uniqueDays, SollStundenFromTagestammTable);

        AddSollStundenAnNichtAusgertetenTagen(uniqueDays);

        uniqueDays = SortDays(uniqueDays);

        return uniqueDays;
    }

    // Sortiert die Tage nach Tagesnummer, da man diese von Hand in die Pivot Tabelle eintragen kann,
    // muss die Reihenfolge hinterher stimmen.
    private Dictionary<int, string> SortDays(Dictionary<int, string> uniqueDays)
    {
        uniqueDays = uniqueDays.OrderBy(x => x.Key)
            .ToDictionary(x => x.Key, x => x.Value);
        return uniqueDays;
    }

    public void SetAusgewertetBis(DateTime? ausgewertetBis)
    {
        this.ausgewertetBis = ausgewertetBis;
    }

    /// <summary>
    /// Uses only the day of each Datum, so the first row seen for a day number sets that day's
    /// caption.
    /// </summary>
    private void AddTageFromTable(Dictionary<int, string> uniqueDays, DataTable dataTable)
    {
        foreach (DataRow dataRow in dataTable.Rows)
        {
            var datum = (DateTime)dataRow["Datum"];

            int columnKey = datum.Day;
            if (!uniqueDays.ContainsKey(columnKey))
            {
                string columnName = CreateColumnCaption(datum);
                uniqueDays.Add(columnKey, columnName);
            }
        }
    }

    /// <summary>
    /// Example: with ausgewertetBis on the 15th at midnight, days from the 15th onward with a
    /// positive weekday target get a column even without booked hours.
    /// </summary>
    private void AddSollStundenAnNichtAusgertetenTagen(Dictionary<int, string> uniqueDays)
    {
        for (DateTime date = firstDayOfMonth; date.Month == firstDayOfMonth.Month; date = date.AddDays(1.0))
        {
            if (ausgewertetBis.HasValue)
            {
                if (date < ausgewertetBis.Value)
                {
                    continue;
                }
            }

            int dayOfWeek = (int)date.DayOfWeek;
            double sollStunden = GetSollstundenFromMitarbeiter(dayOfWeek);
            if (sollStunden > 0 && !uniqueDays.ContainsKey(date.Day))
            {
                string columnName = CreateColumnCaption(date);
                uniqueDays.Add(date.Day, columnName);
            }
        }
    }

    /// <summary>
    /// Yields the current culture's abbreviated day name, a newline and the zero-padded day of the
    /// month.
    /// </summary>
    public static string CreateColumnCaption(DateTime datum)
    {
        return datum.ToString("ddd\ndd");
    }

    /// <summary>
    /// Keeps the given table references; the OhneDIFF hours table is modified in place by the
    /// rebuild.
    /// </summary>
    public void Load(DataTable sollstundenFromMitarbeiterTable, DataTable stundenZuAuftragOrTätigkeitNurDIFFTable,
        DataTable auslagenZulagenTable, DataTable sollStundenFromTagestammTable, DataTable logTable,
        DataTable stundenZuAuftragOrTätigkeitOhneDIFFTable,
        int mitarbeiterId)
    {
        SollstundenFromMitarbeiterTable = sollstundenFromMitarbeiterTable;
        StundenZuAuftragOrTätigkeitNurDIFFTable = stundenZuAuftragOrTätigkeitNurDIFFTable;
        AuslagenZulagenTable = auslagenZulagenTable;
        SollStundenFromTagestammTable = sollStundenFromTagestammTable;
        LogTable = logTable;
        StundenZuAuftragOrTätigkeitOhneDIFFTable = stundenZuAuftragOrTätigkeitOhneDIFFTable;
        this.mitarbeiterId = mitarbeiterId;

        Load();
    }

    /// <summary>
    /// Rebuilds from the stored tables. Called directly, it reuses the tables and mitarbeiterId
    /// from the last Load with arguments.
    /// </summary>
    public void Load()
    {
        CreateSummenTable();

        if (firstLoad)
        {
            firstLoad = false;
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        Loaded?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? Loaded;
    public event EventHandler? Saved;
    public event EventHandler? Initialized;

    /// <summary>
    /// Nothing here is editable, so these members report no changes or errors and do nothing.
    /// </summary>
    public bool HasChanges() { return false; }

    public void RejectChanges() {}

    public bool HasErrors() { return false; }

    public void ResetErrors() {}

    /// <summary>
    /// Writes nothing; only notifies Saved listeners.
    /// </summary>
    public void Save()
    {
        Saved?.Invoke(this, EventArgs.Empty);
    }

    public int GetKeyIndexOf(string id)
    {
        // The index of the row whose primary key equals id, or -1 (as DataTableRepository does).
        var key = DataTable.PrimaryKey.FirstOrDefault();
        // CreateSummenTable sets no primary key, so for the table it builds this branch returns
        // -1.
        if (key == null)
        {
            return -1;
        }
        var row = DataTable.Rows.Find(Convert.ChangeType(id, key.DataType));
        return row == null ? -1 : DataTable.Rows.IndexOf(row);
    }

    /// <summary>
    /// Each call returns a new transaction over the shared connector.
    /// </summary>
    public IDbConnectorTransaction CreateTransaction()
    {
        return new DbConnectorTransaction(dbConnector);
    }

    #endregion
    
    /// <summary>
    /// One summary row per member; the declaration order is the order in which rows are created and
    /// added.
    /// </summary>
    private enum RowType
    {
        Gesamt,
        Sollstunden,
        MehrMinderStunden,
        Nacharbeit,
        Sonntags,
        TagegeldFrei,
        TagegeldStpf,
        Zulagen1,
        Zulagen2,
        Zulagen3,
        Auslagen,
        Pause,
        Differenz
    }
}

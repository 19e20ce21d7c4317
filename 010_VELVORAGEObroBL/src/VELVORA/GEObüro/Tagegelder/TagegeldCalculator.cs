/*
 * Splits a day's activity rows into tax-free and taxable hours and prices them with the two hourly
 * rates from ITagegeldAutomatikParameter. Calculate collects the view's rows,
 * GetTagegeldStundenFromRows sorts them and walks them once, and Calculate multiplies the
 * resulting hours by the rates. Each Calculate starts with Reset, so results never add up across
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PropertyChanged;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;

namespace VELVORA.GEObüro.Tagegelder
{
    /// <summary>
    /// Steuerpflichtig and Steuerfrei raise PropertyChanged through the weaver when Calculate or
    /// Reset changes them.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class TagegeldCalculator
    {
        private readonly ITagegeldAutomatikParameter parameter;

        public TagegeldCalculator(ITagegeldAutomatikParameter parameter)
        {
            this.parameter = parameter;
        }

        public const int StundenSteuerfreiGrenze = 12;

        public decimal Steuerpflichtig { get; private set; }

        public decimal Steuerfrei { get; private set; }

        public void Reset()
        {
            this.Steuerpflichtig = 0;
            this.Steuerfrei = 0;
        }

        /// <summary>
        /// Tagegeld Berechnung. Max. 12 steuerfreie Stunden sind möglich, darüber hinaus ist das Tagegeld steuerpflichtig.
        /// </summary>
        /// <param name="tagezeileTable"></param>
        /// <param name="außenTätigkeitsartenIds"></param>
        public void Calculate(DataTable tagezeileTable, List<int> außenTätigkeitsartenIds)
        {
            this.Reset();
            var rows = new List<DataRowView>();

            // Enumerating DefaultView honours its filters, so rows the view hides take no part.
            foreach (DataRowView r in tagezeileTable.DefaultView)
            {
                rows.Add(r);
            }

            GetTagegeldStundenFromRows(rows, außenTätigkeitsartenIds, out float stundenSteuerfrei, out float stundenSteuerplichtig);
            
            // Tax-free hours are rounded up before pricing, e.g. 5.25 h becomes 6 h; taxable hours
            // stay unrounded. Both rates must have a value.
            this.Steuerfrei = Convert.ToDecimal(Math.Ceiling(Convert.ToDecimal(stundenSteuerfrei))) * parameter.TagegeldJeStdSteuerfrei.Value;

            this.Steuerpflichtig = Convert.ToDecimal(stundenSteuerplichtig) * parameter.TagegeldJeStdSteuerpflichtig.Value;
        }

        private void GetTagegeldStundenFromRows(IList<DataRowView> rows, List<int> außenTätigkeitsartenIds, out float stundenSteuerfrei, out float stundenSteuerplichtig)
        {
            stundenSteuerfrei = 0;
            stundenSteuerplichtig = 0;
            
            if(rows.Count == 0)
            {
                return;
            }

            // With maxID 10, a new row with ID -2 sorts as 12, after every existing row.
            var maxID = rows.Select(r => (int)r["ID"]).Max();

            rows = rows
                .Select(row => new
                {
                    row,
                    id = (int)row["ID"]
                })
                .Select(a => new
                {
                    db = a,
                    oid = a.id < 0 ? -a.id + maxID : a.id,//falls neue statt bearbeitete Zeilen bei der Auswahl sind. Das muss immer hinten sein um korrekte Berechnung zu machen.
                })
                .Select(a => new
                {
                    de = a,
                    datum = (a.db.row["Start_Uhrzeit"] as DateTime?) ?? DateTime.MinValue
                })
                .OrderBy(a => a.datum)
                .ThenBy(a => a.de.oid)
                .Select(a => a.de.db.row)
                .ToList();

            var stundenInAußenTätigkeitsartenCount = 0f;
            var schwellwertErreicht = false;

            foreach (DataRowView row in rows)
            {
                var isAußenTätigkeit = row["#Tätigkeitsart"] is int && außenTätigkeitsartenIds.Contains((int)row["#Tätigkeitsart"]);

                var stdVonTätigkeit = row["_Ist#Dauer"] as float? ?? 0;

                // In a run of outside außerorts rows, hours are booked taxable while their sum
                // stays at or below 3. The row that would pass 3 moves those hours to tax-free
                // and, like later rows in the run, is booked tax-free. Example: 2 h, 1 h, 2 h
                // gives 5 tax-free, 0 taxable.
                if (isAußenTätigkeit && row["außerorts"] is bool tätigkeitIsAußerOrts)
                {
                    // This case books the row as taxable and clears the flag but keeps the 3-hour
                    // counter.
                    if (!tätigkeitIsAußerOrts || stundenSteuerfrei >= StundenSteuerfreiGrenze)
                    {
                        schwellwertErreicht = false;
                    }
                    else if (!schwellwertErreicht)
                    {
                        if (stundenInAußenTätigkeitsartenCount + stdVonTätigkeit <= 3f)
                        {
                            stundenInAußenTätigkeitsartenCount += stdVonTätigkeit;
                        }
                        else
                        {
                            stundenSteuerfrei += stundenInAußenTätigkeitsartenCount;
                            stundenSteuerplichtig -= stundenInAußenTätigkeitsartenCount;
                            stundenInAußenTätigkeitsartenCount = 0f;
                            schwellwertErreicht = true;
                        }
                    }

                    if (schwellwertErreicht)
                    {
                        stundenSteuerfrei += stdVonTätigkeit;
                    }
                    else
                    {
                        stundenSteuerplichtig += stdVonTätigkeit;
                    }
                }
                else
                {
                    // Any row that is not outside work, or has no bool außerorts, ends the run.
                    stundenInAußenTätigkeitsartenCount = 0;
                    schwellwertErreicht = false;
                }
            }

            // The 12-hour test in the loop runs before a row is added, so the total can overshoot;
            // 14.5 becomes 12 tax-free plus 2.5 taxable.
            if (stundenSteuerfrei > StundenSteuerfreiGrenze)
            {
                stundenSteuerplichtig += stundenSteuerfrei - StundenSteuerfreiGrenze;
                stundenSteuerfrei = StundenSteuerfreiGrenze;
            }
        }
    }
}

/*
 * Writes payroll export rows into the GBLohnexport table from a DataTable of per-employee totals.
 * DoExport first deals with rows still marked buchen=1, which are confirmed and deleted only when
 * the BS_LOHN module is licensed. It then resolves wage-type IDs through the nested Lohnart class
 * and writes one header row for the accounting period. Finally it calls ExportPersonalzeile for
 * every row of the table. ExportPersonalzeile turns each nonzero amount into a GBLohnexport row
 * through insertZeile, tagged with the matching wage-type ID. Lohnart looks up sixteen fixed
 * wage-type names in GBLohnart and inserts any that are missing, so each ID it exposes refers to
 * an existing row.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.ML;

// ReSharper disable once CheckNamespace
namespace VELVORA.GEObüro.IO
{
    public class LohnExport : ILohnExport
    {
        public class Lohnart : ILohnart
        {
            private readonly IDbConnector connector;
            public int Leer { get; private set; }
            public int Überstunden { get; private set; }
            public int Gesamtstunden { get; private set; }
            public int Zulage1 { get; private set; }
            public int Zulage2 { get; private set; }
            public int Zulage3 { get; private set; }
            public int TGsteuerpflichtig { get; private set; }
            public int TGsteuerfrei { get; private set; }
            public int Auslagen { get; private set; }
            public int Kilometergeld { get; private set; }
            public int Urlaubstage { get; private set; }
            public int Kranktage { get; private set; }
            public int Arbeitstage { get; private set; }
            public int Abrechnungszeitraum { get; private set; }
            public int Kurzarbeit { get; private set; }
            public int Nachtarbeit { get; private set; }
            public int Feiertagsarbeit { get; private set; }

            public Lohnart(IDbConnector connector)
            {
                this.connector = connector;
                // Keys are lower-case wage-type names, and -1 marks a name not yet found in the
                // table.
                var hashtable = new Hashtable();
                hashtable.Add("überstunden", -1);
                hashtable.Add("gesamtstunden", -1);
                hashtable.Add("zulage1", -1);
                hashtable.Add("zulage2", -1);
                hashtable.Add("zulage3", -1);
                hashtable.Add("tgsteuerpflichtig", -1);
                hashtable.Add("tgsteuerfrei", -1);
                hashtable.Add("auslagen", -1);
                hashtable.Add("kilometergeld", -1);
                hashtable.Add("urlaubstage", -1);
                hashtable.Add("kranktage", -1);
                hashtable.Add("arbeitstage", -1);
                hashtable.Add("abrechnungszeitraum", -1);
                hashtable.Add("kurzarbeit", -1);
                hashtable.Add("nachtarbeit", -1);
                hashtable.Add("feiertagsarbeit", -1);

                const string query = "SELECT ID, Name FROM GBLohnart;";

                using (var reader = this.connector.CreateCommand(query).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Names are lower-cased before lookup, so matching ignores case. Names
                        // outside the key set are ignored, and when several rows share a name the
                        // last one read wins.
                        string name = reader[1].ToString().ToLower();
                        if (hashtable.ContainsKey(name))
                        {
                            // The ID is stored as a boxed object, and the later (int) casts
                            // require it to be an Int32. Any other type throws
                            // InvalidCastException.
                            hashtable[name] = reader[0];
                        }
                    }
                }

                // The loop runs at most twice. If every name was found, the first pass assigns the
                // properties and ends. If some were missing, it inserts them, sets the flag, and a
                // second pass assigns the new IDs before the else branch clears the flag.
                bool emptyValueFound = false;
                do
                {
                    this.Überstunden = (int)hashtable["überstunden"];
                    this.Gesamtstunden = (int)hashtable["gesamtstunden"];
                    this.Zulage1 = (int)hashtable["zulage1"];
                    this.Zulage2 = (int)hashtable["zulage2"];
                    this.Zulage3 = (int)hashtable["zulage3"];
                    this.TGsteuerpflichtig = (int)hashtable["tgsteuerpflichtig"];
                    this.TGsteuerfrei = (int)hashtable["tgsteuerfrei"];
                    this.Auslagen = (int)hashtable["auslagen"];
                    this.Kilometergeld = (int)hashtable["kilometergeld"];
                    this.Urlaubstage = (int)hashtable["urlaubstage"];
                    this.Kranktage = (int)hashtable["kranktage"];
                    this.Arbeitstage = (int)hashtable["arbeitstage"];
                    this.Abrechnungszeitraum = (int)hashtable["abrechnungszeitraum"];
                    this.Kurzarbeit = (int)hashtable["kurzarbeit"];
                    this.Nachtarbeit = (int)hashtable["nachtarbeit"];
                    this.Feiertagsarbeit = (int)hashtable["feiertagsarbeit"];

                    if (!emptyValueFound && hashtable.ContainsValue(-1))
                    {
                        // Looping over a copy of the keys lets the hashtable be written inside the
                        // loop without enumerating a collection that is changing.
                        foreach (string key in new ArrayList(hashtable.Keys))
                        {
                            if ((int)hashtable[key] == -1)
                            {
                                // The batch inserts the name and returns the new row's ID, which
                                // replaces the -1 marker.
                                string queryEmpty =
                                    "insert into GBLohnart(Name) values (?); select coalesce(Scope_Identity(),@@IDENTITY);";
                                OleDbCommand empty = this.connector.CreateCommand(queryEmpty);
                                // Rebuilds the display name from the key by upper-casing its first
                                // letter, or its first two letters for "tg" keys. For example,
                                // "zulage1" becomes "Zulage1" and "tgsteuerfrei" becomes
                                // "TGsteuerfrei".
                                int start = 1;
                                if (key.StartsWith("tg"))
                                    start = 2;
                                string name = key.Substring(0, start).ToUpper() + key.Substring(start);
                                empty.Parameters.Add(this.connector.CreateParameter(name));
                                hashtable[key] = Convert.ToInt32(empty.ExecuteScalar());
                                emptyValueFound = true;
                            }
                        }
                    }
                    else
                    {
                        // Reached on the second pass, where clearing the flag ends the loop.
                        emptyValueFound = false;
                    }
                } while (emptyValueFound);
            }
        }

        private readonly IDbConnector connector;

        public LohnExport(IDbConnector connector)
        {
            this.connector = connector;
        }

        public void DoExport(DataTable liste, DateTime start, DateTime bis)
        {
            // Rows with buchen=1 are pending rows left from an earlier run. Without the BS_LOHN
            // module they are neither confirmed nor deleted, and new rows are added after them.
            if (!0.Equals(this.connector.CreateCommand("select count(*) from GBLohnexport where buchen=1").ExecuteScalar()))
            {
                if (GEObüroMain.LizenzManager.Module.BS_LOHN)
                {
                    // The wait dialog is hidden while the question is shown. The finally block
                    // restores its previous caption and description even when the user cancels and
                    // the exception propagates.
                    var wait = WaitView.WaitController;
                    var title = wait.Caption;
                    var desc = wait.Description;

                    try
                    {
                        wait.Hide();

                        if (!GBControl.ConfirmMessage(ml.ml_string(3264, "der Export für die letzte Auswertung wurde noch nicht durchgeführt !\nDie Daten gehen verloren. Dennoch fortsetzen ?"), ml.ml_string(1954, "Lohnexport")))
                        {
                            // Cancelling aborts the export through an exception before anything is
                            // deleted or written.
                            throw new ApplicationException(ml.ml_string(1955, "Auswertung abgebrochen"));
                        }
                    }
                    finally
                    {
                        wait.Show(title, desc);
                    }

                    this.connector.CreateCommand("delete from GBLohnexport where buchen=1").ExecuteNonQuery();
                }
            }

            // Creating Lohnart may insert missing wage types into GBLohnart before any export row
            // is written.
            Lohnart lohnart = new Lohnart(this.connector);
            // The header row has no employee. Its Menge holds the period as text, "start - bis" in
            // short-date format, and its Datum is the start date.
            OleDbCommand cmd =
                this.connector.CreateCommand(
                    "insert into GBLohnexport (#Lohnart,Menge,Datum,Buchen) values( ?,?,?,?)");
            cmd.Parameters.Add(this.connector.CreateParameter(lohnart.Abrechnungszeitraum));
            cmd.Parameters.Add(this.connector.CreateParameter(start.ToShortDateString() + " - " + bis.ToShortDateString()));
            cmd.Parameters.Add(this.connector.CreateParameter(start));
            cmd.Parameters.Add(this.connector.CreateParameter(true));

            cmd.ExecuteNonQuery();

            foreach (DataRow dr in liste.Rows)
            {
                // Every employee row is written with the period start as its date.
                this.ExportPersonalzeile(dr, start, lohnart);
            }
        }

        /// <summary>
        /// Skips rows whose #Mitarbeiter is null or negative. Optional columns that are absent
        /// count as zero. Present columns are unboxed directly, so their types must match exactly:
        /// decimal for the allowance and expense columns, int for Kilometer and _workedDays, and
        /// double for the rest. A DBNull value in a present column throws.
        /// </summary>
        public void ExportPersonalzeile(DataRow dr, DateTime datum, ILohnart lohnart)
        {
            // The null test short-circuits, so the int cast only runs on a non-null value.
            if (!(dr["#Mitarbeiter"] is DBNull) && (int)dr["#Mitarbeiter"] > -1)
            {
                var mitarbeiterId = (int)dr["#Mitarbeiter"];
                var _datum = datum;
                var ausbezahlen = dr.Table.Columns.Contains("ausbezahlen") ? (double)dr["ausbezahlen"] : 0.0;
                var gesamtstunden = dr.Table.Columns.Contains("Gesamtstunden") ? (double)dr["Gesamtstunden"] : 0.0;
                decimal zulage1 = dr.Table.Columns.Contains("Zulage1") ? (decimal)dr["Zulage1"] : 0.0M;
                decimal zulage2 = dr.Table.Columns.Contains("Zulage2") ? (decimal)dr["Zulage2"] : 0.0M;
                decimal zulage3 = dr.Table.Columns.Contains("Zulage3") ? (decimal)dr["Zulage3"] : 0.0M;
                decimal tgfrei = dr.Table.Columns.Contains("TGsteuerfrei") ? (decimal)dr["TGsteuerfrei"] : 0.0M;
                decimal tgpflicht = dr.Table.Columns.Contains("TGsteuerpflichtig") ? (decimal)dr["TGsteuerpflichtig"] : 0.0M;
                decimal auslagen = dr.Table.Columns.Contains("Auslagen") ? (decimal)dr["Auslagen"] : 0.0M;
                // Mileage money is kilometers times the Priv_Km setting. For example, 120 km at
                // 0.30 gives 36.00.
                decimal kmGeld = dr.Table.Columns.Contains("Kilometer") ? (int)dr["Kilometer"] * GEObüroMain.GBEinstellungen.Priv_Km : 0.0M;
                double urlaubstage = dr.Table.Columns.Contains("Urlaubstage") ? (double)dr["Urlaubstage"] : 0.0;
                double kranktage = dr.Table.Columns.Contains("_KrankTage") ? (double)dr["_KrankTage"] : 0.0;
                double arbeitstage = dr.Table.Columns.Contains("_workedDays") ? (int)dr["_workedDays"] : 0;
                double kurzarbeit = dr.Table.Columns.Contains("Kurzarbeit") ? (double)dr["Kurzarbeit"] : 0.0;
                double gesSfstunden = dr.Table.Columns.Contains("Sonn-/Feiertagsstunden") ? (double)dr["Sonn-/Feiertagsstunden"] : 0.0;
                double nachtarbeit = dr.Table.Columns.Contains("Nachtarbeit") ? (double)dr["Nachtarbeit"] : 0.0;
                // Payout hours are exported whenever they are nonzero, including negative values,
                // while every other quantity is exported only when it is positive.
                if (ausbezahlen != 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Überstunden, ausbezahlen, _datum);
                }
                if (gesamtstunden > 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Gesamtstunden, gesamtstunden, _datum);
                }
                if (zulage1 > 0.0M)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Zulage1, zulage1, _datum);
                }
                if (zulage2 > 0.0M)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Zulage2, zulage2, _datum);
                }
                if (zulage3 > 0.0M)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Zulage3, zulage3, _datum);
                }
                if (tgpflicht > 0.0M)
                {
                    this.insertZeile(mitarbeiterId, lohnart.TGsteuerpflichtig, tgpflicht, _datum);
                }
                if (tgfrei > 0.0M)
                {
                    this.insertZeile(mitarbeiterId, lohnart.TGsteuerfrei, tgfrei, _datum);
                }
                if (auslagen > 0.0M)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Auslagen, auslagen, _datum);
                }
                if (kmGeld > 0.0M)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Kilometergeld, kmGeld, _datum);
                }
                if (urlaubstage > 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Urlaubstage, urlaubstage, _datum);
                }
                if (kranktage > 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Kranktage, kranktage, _datum);
                }
                if (arbeitstage > 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Arbeitstage, arbeitstage, _datum);
                }
                if (kurzarbeit > 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Kurzarbeit, kurzarbeit, _datum);
                }

                // Sunday and holiday hours are booked under the Feiertagsarbeit wage type.
                if (gesSfstunden > 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Feiertagsarbeit, gesSfstunden, _datum);
                }

                if (nachtarbeit > 0.0)
                {
                    this.insertZeile(mitarbeiterId, lohnart.Nachtarbeit, nachtarbeit, _datum);
                }
            }
        }

        /// <summary>
        /// Writes one employee row marked Buchen=true, which makes it pending for the check at the
        /// start of the next DoExport.
        /// </summary>
        private void insertZeile(int _mitarbeiterID, int lohnart, object menge, DateTime _datum)
        {
            OleDbCommand cmd =
                this.connector.CreateCommand(
                    "insert into GBLohnexport (#Mitarbeiter,#Lohnart,Menge,Datum,Buchen) values( ?,?,?,?,?)");
            cmd.Parameters.Add(this.connector.CreateParameter(_mitarbeiterID));
            cmd.Parameters.Add(this.connector.CreateParameter(lohnart));
            // The quantity, decimal or double, is converted to double and stored as text with two
            // decimals in the current culture. For example, 7.5 becomes "7.50", or "7,50" under a
            // German culture.
            cmd.Parameters.Add(this.connector.CreateParameter(Convert.ToDouble(menge).ToString("F2")));
            cmd.Parameters.Add(this.connector.CreateParameter(_datum));
            cmd.Parameters.Add(this.connector.CreateParameter(true));

            cmd.ExecuteNonQuery();
        }
    }
}

/*
 * Writes payroll export rows into the GBLohnexport table from an evaluated list of employee rows.
 * DoExport first deals with rows still marked buchen=1: it asks the user before discarding them
 * and throws ApplicationException if the user declines. It then builds a Lohnart object, which
 * maps each fixed pay-type key to its ID in GBLohnart and inserts any missing pay types. Next it
 * writes one period row, then passes every list row to ExportPersonalzeile. That method reads the
 * optional columns of a row and calls insertZeile once for each value that qualifies, tagging each
 * row with the matching pay-type ID.
 */
using System;
using System.Collections;
using System.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.IO { public class LohnExport : VELVORA.GEObüro.Contracts.IO.ILohnExport {

      

    /// <summary>
    /// Resolves sixteen pay-type IDs, inserting missing names into GBLohnart, so every property
    /// holds a real database ID once the constructor returns.
    /// </summary>
    public class Lohnart : VELVORA.GEObüro.Contracts.IO.ILohnart {
        public Lohnart() {
            // Keys are lower-case so the names read from the database can be matched
            // case-insensitively; -1 marks a pay type not found yet.
            var lohnarten = new Hashtable();

            lohnarten.Add("überstunden", -1);
            lohnarten.Add("gesamtstunden", -1);
            lohnarten.Add("zulage1", -1);
            lohnarten.Add("zulage2", -1);
            lohnarten.Add("zulage3", -1);
            lohnarten.Add("tgsteuerpflichtig", -1);
            lohnarten.Add("tgsteuerfrei", -1);
            lohnarten.Add("auslagen", -1);
            lohnarten.Add("kilometergeld", -1);
            lohnarten.Add("urlaubstage", -1);
            lohnarten.Add("kranktage", -1);
            lohnarten.Add("arbeitstage", -1);
            lohnarten.Add("abrechnungszeitraum", -1);
            lohnarten.Add("kurzarbeit", -1);
            lohnarten.Add("nachtarbeit", -1);
            lohnarten.Add("feiertagsarbeit",-1);

            string query = "SELECT ID, Name FROM GBLohnart;";

            using(var reader = Data.OleDb.GBDB.Instance.CreateCommand(query).ExecuteReader()) {
                while(reader.Read()) {
                    // Names that are not among the sixteen keys are ignored; if several rows share
                    // a known name, the last one read wins.
                    string key = reader[1].ToString().ToLower();
                    if(lohnarten.ContainsKey(key)) {
                        lohnarten[key] = reader[0];
                    }
                }
            }

            // The loop runs at most twice. The first pass copies IDs and inserts any missing
            // names. If it inserted any, the second pass copies the new IDs, goes through the else
            // branch because insertQuery is already true, and ends the loop.
            bool insertQuery = false;

            do {


                Überstunden = (int)lohnarten["überstunden"];
                Gesamtstunden = (int)lohnarten["gesamtstunden"];
                Zulage1 = (int)lohnarten["zulage1"];
                Zulage2 = (int)lohnarten["zulage2"];
                Zulage3 = (int)lohnarten["zulage3"];
                TGsteuerpflichtig = (int)lohnarten["tgsteuerpflichtig"];
                TGsteuerfrei = (int)lohnarten["tgsteuerfrei"];
                Auslagen = (int)lohnarten["auslagen"];
                Kilometergeld = (int)lohnarten["kilometergeld"];
                Urlaubstage = (int)lohnarten["urlaubstage"];
                Kranktage = (int)lohnarten["kranktage"];
                Arbeitstage = (int)lohnarten["arbeitstage"];
                Abrechnungszeitraum = (int)lohnarten["abrechnungszeitraum"];
                Kurzarbeit = (int)lohnarten["kurzarbeit"];
                Nachtarbeit = (int)lohnarten["nachtarbeit"];
                Feiertagsarbeit = (int)lohnarten["feiertagsarbeit"];

                if(!insertQuery && lohnarten.ContainsValue(-1)) {
                    // The keys are copied into an ArrayList because the loop writes new values
                    // into the Hashtable while iterating.
                    foreach(string lohnart in new System.Collections.ArrayList(lohnarten.Keys)) {
                        if((int)lohnarten[lohnart] == -1) {
 
                            // The batch inserts the name and returns the new identity, read
                            // through Scope_Identity with @@IDENTITY as the fallback.
                            var insert = "insert into GBLohnart(Name) values (?); select coalesce(Scope_Identity(),@@IDENTITY);";
                            var cmdInsert = Data.OleDb.GBDB.Instance.CreateCommand(insert);

                            // The display name is rebuilt from the key by upper-casing its first
                            // letter, or its first two letters for keys starting with "tg". For
                            // example, "überstunden" becomes "Überstunden" and "tgsteuerfrei"
                            // becomes "TGsteuerfrei".
                            int charCount = 1;
                            if(lohnart.StartsWith("tg")) {
                                charCount = 2;                                
                            }
                            string lohnartName = lohnart.Substring(0, charCount).ToUpper() + lohnart.Substring(charCount);

                            cmdInsert.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(lohnartName));
                            lohnarten[lohnart] = Convert.ToInt32(cmdInsert.ExecuteScalar());

                            insertQuery = true;
                        }
                    }

                }
                else {
                    insertQuery = false;
                }
            }
            while(insertQuery);

        }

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
    }

    public void DoExport(DataTable liste, DateTime start, DateTime bis) {

        // Counts rows from an earlier run that are still marked for booking.
        object anz = Data.OleDb.GBDB.Instance.CreateCommand("select count(*) from GBLohnexport where buchen=1").ExecuteScalar();
        // The confirmation is shown only when such rows exist and the BS_LOHN module is licensed;
        // if the user declines, the exception stops the export before anything is deleted or
        // written.
        if(!0.Equals(anz) && Windows.Forms.GEObüroMain.LizenzManager.Module.BS_LOHN &&
            !Windows.Forms.Controls.GBControl.ConfirmMessage(ML.ml.ml_string(3264, "der Export für die letzte Auswertung wurde noch nicht durchgeführt !\nDie Daten gehen verloren. Dennoch fortsetzen ?"), ML.ml.ml_string(1954, "Lohnexport"))) {
            throw new System.ApplicationException(ML.ml.ml_string(1955, "Auswertung abgebrochen"));
        }
        // Pending rows are deleted under the same condition, so without BS_LOHN any old buchen=1
        // rows stay in the table alongside the new ones.
        if(!0.Equals(anz) && Windows.Forms.GEObüroMain.LizenzManager.Module.BS_LOHN) {
            Data.OleDb.GBDB.Instance.CreateCommand("delete from GBLohnexport where buchen=1").ExecuteNonQuery();
        }

        Lohnart lohnart = new Lohnart();

        // The period row has no employee; its quantity is the period as text, for example
        // "01.03.2024 - 31.03.2024" under a German culture, and its date is the start date.
        System.Data.OleDb.OleDbCommand cmd = Data.OleDb.GBDB.Instance.CreateCommand("insert into GBLohnexport (#Lohnart,Menge,Datum,Buchen) " + "values( ?,?,?,?)");
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(lohnart.Abrechnungszeitraum));
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(start.ToShortDateString() + " - " + bis.ToShortDateString()));
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(start));
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(true));
        cmd.ExecuteNonQuery();

        // Every row is stamped with the start date rather than a date of its own.
        foreach (DataRow dr in liste.Rows) {
            ExportPersonalzeile(dr, start, lohnart);
        }
    }

    /// <summary>
    /// Skips rows whose employee is DBNull or negative. Each optional column falls back to zero
    /// when the table lacks it, so a missing column produces no export row.
    /// </summary>
    public void ExportPersonalzeile(System.Data.DataRow dr, DateTime datum, Contracts.IO.ILohnart lohnart) {
        if (!(dr["#Mitarbeiter"] is DBNull) && (int)dr["#Mitarbeiter"] > -1) {

            int mitarbeiter_id = (int)dr["#Mitarbeiter"];
            DateTime date = datum;
            // Overtime is read from the "ausbezahlen" column and, unlike the other values, is
            // exported whenever it is non-zero, so negative overtime is written too.
            double überstunden = dr.Table.Columns.Contains("ausbezahlen") ? (double)dr["ausbezahlen"] : 0;
            double stunden = dr.Table.Columns.Contains("Gesamtstunden") ? (double)dr["Gesamtstunden"] : 0;
            double kurzarbeit;
            decimal zulage1 = dr.Table.Columns.Contains("Zulage1") ? (decimal)dr["Zulage1"] : decimal.Zero;
            decimal zulage2 = dr.Table.Columns.Contains("Zulage2") ? (decimal)dr["Zulage2"] : decimal.Zero;
            decimal zulage3 = dr.Table.Columns.Contains("Zulage3") ? (decimal)dr["Zulage3"] : decimal.Zero;
            decimal tgsteuerfrei = dr.Table.Columns.Contains("TGsteuerfrei") ? (decimal)dr["TGsteuerfrei"] : decimal.Zero;
            decimal tgsteuerpflichtig = dr.Table.Columns.Contains("TGsteuerpflichtig") ? (decimal)dr["TGsteuerpflichtig"] : decimal.Zero;
            decimal auslagen = dr.Table.Columns.Contains("Auslagen") ? (decimal)dr["Auslagen"] : decimal.Zero;
            // The kilometre value is converted to an amount with the private-kilometre rate from
            // the settings. For example, 120 km at a rate of 0.30 gives 36.00, which is written
            // under the Kilometergeld pay type.
            decimal kilometer = dr.Table.Columns.Contains("Kilometer") ? (int)dr["Kilometer"] * Windows.Forms.GEObüroMain.GBEinstellungen.Priv_Km : decimal.Zero;
            double urlaubstage = dr.Table.Columns.Contains("Urlaubstage") ? (double)dr["Urlaubstage"] : 0;

            double kranktage = dr.Table.Columns.Contains("_KrankTage") ? (double)dr["_KrankTage"] : 0;
            // Worked days are stored as an int in the row and widened to double here.
            double arbeitstage = dr.Table.Columns.Contains("_workedDays") ? (int)dr["_workedDays"] : 0;

            kurzarbeit = dr.Table.Columns.Contains("Kurzarbeit") ? (double)dr["Kurzarbeit"] : 0;
            double nachtarbeit = dr.Table.Columns.Contains("Nachtarbeit") ? (double)dr["Nachtarbeit"] : 0;
            double feiertagsarbeit = dr.Table.Columns.Contains("Sonn-/Feiertagsstunden") ? (double)dr["Sonn-/Feiertagsstunden"] : 0;
            if (überstunden != 0) {
                insertZeile(mitarbeiter_id, lohnart.Überstunden, überstunden, date);
            }
            // All values from here on are written only when positive.
            if (stunden > 0) {
                insertZeile(mitarbeiter_id, lohnart.Gesamtstunden, stunden, date);
            }
            if (zulage1 > decimal.Zero) {
                insertZeile(mitarbeiter_id, lohnart.Zulage1, zulage1, date);
            }
            if (zulage2 > decimal.Zero) {
                insertZeile(mitarbeiter_id, lohnart.Zulage2, zulage2, date);
            }
            if (zulage3 > decimal.Zero) {
                insertZeile(mitarbeiter_id, lohnart.Zulage3, zulage3, date);
            }
            if (tgsteuerpflichtig > decimal.Zero) {
                insertZeile(mitarbeiter_id, lohnart.TGsteuerpflichtig, tgsteuerpflichtig, date);
            }
            if (tgsteuerfrei > decimal.Zero) {
                insertZeile(mitarbeiter_id, lohnart.TGsteuerfrei, tgsteuerfrei, date);
            }
            if (auslagen > decimal.Zero) {
                insertZeile(mitarbeiter_id, lohnart.Auslagen, auslagen, date);
            }
            if (kilometer > decimal.Zero) {
                insertZeile(mitarbeiter_id, lohnart.Kilometergeld, kilometer, date);
            }
            if (urlaubstage > 0) {
                insertZeile(mitarbeiter_id, lohnart.Urlaubstage, urlaubstage, date);
            }
            if (kranktage > 0) {
                insertZeile(mitarbeiter_id, lohnart.Kranktage, kranktage, date);
            }
            if (arbeitstage > 0) {
                insertZeile(mitarbeiter_id, lohnart.Arbeitstage, arbeitstage, date);
            }
            if (kurzarbeit > 0) {
                insertZeile(mitarbeiter_id, lohnart.Kurzarbeit, kurzarbeit, date);
            }
            if (feiertagsarbeit > 0) { 
                insertZeile(mitarbeiter_id, lohnart.Feiertagsarbeit, feiertagsarbeit, date);
            }
            if (nachtarbeit > 0) { 
                insertZeile(mitarbeiter_id, lohnart.Nachtarbeit, nachtarbeit, date);
            }
        }
    }

    /// <summary>
    /// Writes one booking row; the quantity arrives as object so double and decimal values can
    /// share this method.
    /// </summary>
    private void insertZeile(int _mitarbeiterID, int lohnart, object menge, DateTime _datum) {

        System.Data.OleDb.OleDbCommand cmd = Data.OleDb.GBDB.Instance.CreateCommand("insert into GBLohnexport (#Mitarbeiter,#Lohnart,Menge,Datum,Buchen) " + "values( ?,?,?,?,?)");
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(_mitarbeiterID));
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(lohnart));
        // The quantity is stored as text with two decimals in the current culture's format. For
        // example, 7.5 becomes "7.50", or "7,50" under a German culture.
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(Convert.ToDouble(menge).ToString("F2")));
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(_datum));
        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(true));
        cmd.ExecuteNonQuery();


    }
}

}

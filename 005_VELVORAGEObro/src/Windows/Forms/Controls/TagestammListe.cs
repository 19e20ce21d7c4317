/*
 * Editable per-employee grid for one GBTagestamm record that fills in departure and return times
 * and computes daily allowances. When vonDatum is set, choosing an employee or adding a row
 * through AddRow looks up that employee's stored times for vonDatum or the range up to bisDatum.
 * Those paths and edits of Abfahrt or Rückkehr then call SetTagegeld. SetTagegeld turns the trip
 * hours into an amount through a tariff formula and splits it into a tax-free part, capped by a
 * reference tariff, and a taxable remainder. CheckAll reports true for invalid entries, and
 * SaveChanges writes nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using ML=VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class TagestammListe:TagebuchListe
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// DateTime.MinValue means no start date: TagestammEinlesen then does no lookup and
		/// computes no allowance.
		/// </summary>
		private DateTime vondatum = DateTime.MinValue;
        /// <summary>
        /// MinValue here means a single day: the lookup matches Datum = vonDatum instead of the
        /// range from vonDatum to bisDatum.
        /// </summary>
        private DateTime bisdatum = DateTime.MinValue;

		public TagestammListe():base()
		{
			InitializeComponent();
            // Gives the computed Privat KFZ column from SetSelect a localized header.
            MappingHeaderTextHash.Add("PRIVAT KFZ", ML.ml.ml_string(1905, "Privat KFZ"));
        }

		public DateTime vonDatum
		{
			set{vondatum=value;}
			get{return vondatum;}
		}

        public DateTime bisDatum
        {
            set { bisdatum = value; }
            get { return bisdatum; }
        }

        protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ((ISupportInitialize)(this.Grid)).BeginInit();
            ((ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // TagestammListe
            // 
            this.Name = "TagestammListe";
            ((ISupportInitialize)(this.Grid)).EndInit();
            ((ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        public override void SetSelect(SelectEventArgs e)
        {
            // The two cast columns are not read from the table: every row gets a null int for
            // #Mitarbeitergruppe#abrechnen_als and false for Privat KFZ, so the grid has these
            // columns to edit.
            string selectCommand = "select ID, #Mitarbeiter, Abfahrt, Rückkehr, TGsteuerfrei, TGsteuerpflichtig, Zulage1, Zulage2, Zulage3, Auslagen, cast(null as int) #Mitarbeitergruppe#abrechnen_als, cast(0 as bit) [Privat KFZ] from GBTagestamm where ID=" + e.ElementId;

            base.SetSelect(new SelectEventArgs(selectCommand));
        }

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs)
        {
            // This switch runs before the base call, so the editable flags, the default value and
            // the time column style are in place when the base builds the style; Privat KFZ
            // defaults to false in new rows.
            switch (c.ColumnName)
            {
				case "Abfahrt" :
				case "Rückkehr" :
					c.ReadOnly = false;
					// Time editor whose commit recalculates the allowance of the current row.
					cs = new DataGridTimeColumn();
					cs.AfterCommit += this.abfahrtRückkehr_AfterCommit;
					break;
				case "#Mitarbeitergruppe#abrechnen_als":
                    c.ReadOnly = false;
                    break;
                case "Privat KFZ":
                    c.DefaultValue = false;
                    c.ReadOnly = false;
                    break;
            }
            cs=base.CreateColumnStyle (c, cs);
            // Handlers are attached after the base call because they need the style the base
            // returns, which may differ from the one passed in.
            switch (c.ColumnName)
			{
				case "#Mitarbeiter":
                    cs.AfterCommit += this.mitarbeiter_AfterCommit;
					break;
				case "TGsteuerfrei":
				case "TGsteuerpflichtig":
                    // Users whose rights include Kein_Tagegeld cannot edit the allowance columns.
                    cs.ReadOnly = GEObüroMain.meineRechte.Kein_Tagegeld;
                    break;
			}
            return cs;
        }

        /// <summary>
        /// Prüft ob die eingegebenen Werte der Tagebucheinträge gültig sind.
        /// </summary>
        public override bool CheckAll()
        {
            // True means invalid. The row checks only run once the base check passed and the table
            // has at least one row.
            bool wrongTest = base.CheckAll();
			if(!wrongTest)
			{
				wrongTest = this.ds.Tables[0].Rows.Count == 0;
				if(wrongTest)
					ErrorMessage(ML.ml.ml_string(2714, "Bitte geben Sie Mitarbeiterdaten ein."));
			}
            if (!wrongTest)
            {
                ArrayList existingMitarbeiter = new ArrayList();
                // Every row is checked and marked through RowError, so one pass flags all faulty
                // rows rather than stopping at the first.
                foreach (DataRow row in this.ds.Tables[0].Rows)
                {
                    // A row that lacks either time may stay only if all amount columns are empty;
                    // for example, Auslagen filled with Rückkehr empty marks the row.
                    if (row["Abfahrt"] is System.DBNull || row["Rückkehr"] is System.DBNull)
                    {
                        if (!(row["TGsteuerfrei"] is System.DBNull) ||
                            !(row["TGsteuerpflichtig"] is System.DBNull) ||
                            !(row["Zulage1"] is System.DBNull) ||
                            !(row["Zulage2"] is System.DBNull) ||
                            !(row["Zulage3"] is System.DBNull) ||
                            !(row["Auslagen"] is System.DBNull))
                        {
                            row.RowError = ML.ml.ml_string(2718, "Die Werte für Abfahrt und Rückkehr müssen gesetzt sein!");
                            wrongTest = true;
                        }
                    }
                    object mitarbeiter = row["#Mitarbeiter"];
                    if (mitarbeiter is int)
                    {
                        // ArrayList.Contains compares boxed ints by value, so with two rows for
                        // employee 7 the second one is flagged as a duplicate.
                        if (existingMitarbeiter.Contains(mitarbeiter))
                        {
                            row.RowError = ML.ml.ml_string(2719, "Der Mitarbeiter existiert bereits in der Tabelle!");
                            wrongTest = true;
                        }
                        else
                            existingMitarbeiter.Add(mitarbeiter);
                    }
                    else
                    {
                        // DBNull or any value that is not an int counts as a missing employee.
                        row.RowError = ML.ml.ml_string(2721, "Sie müssen einen Mitarbeiter angeben!");
                        wrongTest = true;
                    }
                }
            }
            return wrongTest;
        }

        /// <summary>
        /// Empty override: calling SaveChanges on this list writes no rows to the database.
        /// </summary>
        public override void SaveChanges()
        {
        }

        public void AddRow(DataRow row)
        {
            // The handler is attached before Add so the RowChanged event raised by the add reaches
            // it; the row must come from this table's NewRow, because Rows.Add rejects rows that
            // belong to another table.
            this.DataSet.Tables[0].RowChanged += this.tagestammliste_RowChanged;
            this.DataSet.Tables[0].Rows.Add(row);
        }

        private void tagestammliste_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Detaches first because TagestammEinlesen writes fields of the row, which raises
            // RowChanged again and would otherwise re-enter this handler for each write.
            this.DataSet.Tables[0].RowChanged -= this.tagestammliste_RowChanged;
            TagestammEinlesen(e.Row);
        }

        private void TagestammEinlesen(DataRow eventRow)
        {
            //mal angenommen die Row wurde vom StundenErfassenDialog aus der Tabelle mit den vom Anwender modifizierten (neuen)
            //Werten eingetragen, dann wird zursätzlich die Tagestammerfassung mit den Stunden als Vorgabe aktuell gesetzt.
            if (this.vonDatum != DateTime.MinValue)
            {
                DataTable tab = new DataTable();
                // OLE DB placeholders are positional, so the parameters below must be added in the
                // order employee, von, bis; their names play no part in the matching.
                string stmt = "select ID, Abfahrt, Rückkehr from GBTagestamm where #Mitarbeiter = ?";

                if (this.bisDatum == DateTime.MinValue)
                    stmt += " and Datum = ?";
                else
                    stmt += " and Datum between ? and ?";
                using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(stmt))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@mitarbeiter", eventRow["#Mitarbeiter"]);
                    adapter.SelectCommand.Parameters.AddWithValue("@von", this.vonDatum.Date);
                    if (this.bisDatum != DateTime.MinValue)
                        adapter.SelectCommand.Parameters.AddWithValue("@bis", this.bisDatum.Date);
                    adapter.Fill(tab);
                }
                if (tab.Rows.Count > 0)
                {
                    // Only the first match is used, so with a date range covering several stored
                    // days the others are ignored. The row takes over the stored ID and times.
                    eventRow["ID"] = (int)tab.Rows[0]["ID"];
                    eventRow["Abfahrt"] = tab.Rows[0]["Abfahrt"];
                    eventRow["Rückkehr"] = tab.Rows[0]["Rückkehr"];
                }
                // Runs even when no record matched, computing the allowance from whatever times
                // the row already holds.
                if (eventRow["#Mitarbeiter"] is int)
                    SetTagegeld((int)eventRow["#Mitarbeiter"], eventRow);
            }
        }

        //Event handler für die Columnstyles

        private void mitarbeiter_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
        {
            // _bm.Current is the row being edited; after an employee is chosen, that employee's
            // stored times and allowance are loaded into it.
            DataRowView rv = this._bm.Current as DataRowView;
            if (rv != null)
                TagestammEinlesen(rv.Row);
        }

        private void abfahrtRückkehr_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
        {
            // Changed times only recompute the allowance; no stored record is read.
            DataRowView rv = this._bm.Current as DataRowView;
            if (rv.Row["#Mitarbeiter"] is int)
                SetTagegeld((int)rv.Row["#Mitarbeiter"], rv.Row);
        }

        /// <summary>
        /// Ermittelt ob das Übergebene Datum genau 00:00 ist
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static bool isStart(DateTime time)
        {
            // Seconds are ignored, so 00:00:45 also counts as a start at midnight.
            return time.Hour==0 && time.Minute==0;
        }

        /// <summary>
        /// Ermittelt ob das Übergebene Datum genau 23:59 ist
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static bool isEnd(DateTime time)
        {
            // As in isStart, seconds are ignored: 23:59:30 counts as the end of the day.
            return time.Hour == 23 && time.Minute == 59;
        }

        /// <summary>
        /// Rows without both times as DateTime values are left unchanged. A non-empty formel skips
        /// the lookup of the employee's tariff, and the formula of tariff ID 1 caps the tax-free
        /// part.
        /// </summary>
        public static void SetTagegeld(int mitarbeiterID, DataRow row, string formel=null)
        {
            if (row["Abfahrt"] is DateTime && row["Rückkehr"] is DateTime)
            {
                if (string.IsNullOrEmpty(formel))
                {
                    string stmt = "select formel from GBTagegeldtarif inner join GBMitarbeiter on GBTagegeldtarif.ID=GBMitarbeiter.#Tagegeldtarif where GBMitarbeiter.id=" + mitarbeiterID;
                    formel = GBDB.Instance.CreateCommand(stmt).ExecuteScalar() as string;
                }
                //hole die Formel der Bundefinanzverwaltung
                string bundFormel = GBDB.Instance.CreateCommand("select formel from GBTagegeldtarif where ID=1").ExecuteScalar().ToString();

                if (!string.IsNullOrEmpty(formel) && !string.IsNullOrEmpty(bundFormel))
                {
                    DateTime von = (DateTime)row["Abfahrt"];
                    DateTime bis = (DateTime)row["Rückkehr"];
                    double stunden = bis.Subtract(von).TotalHours;
                    // Rounds a full day up: 00:00 to 23:59 gives about 23.983 hours, which becomes
                    // 24.
                    if (stunden > 23.98)
                        stunden = 24;
                    // The cast unboxes, so an Unterbrechung column must hold double values; the
                    // break is subtracted from the hours.
                    if (row.Table.Columns.Contains("Unterbrechung") && !row.IsNull("Unterbrechung"))
                        stunden -= (double)row["Unterbrechung"];
                    bool startTag = isStart(von);
                    bool endTag = isEnd(bis);
                    // gibt es eine Einstellung ob und ab welcher Dauer mehrtägiges Tagegeld erfasst werden soll. Ansonsten wird eine kürzere mehrtägige Reise wie eine eintägige erfasst.
                    float minStunden = GEObüroMain.GBEinstellungen.MinStundenMehrtägigesTageGeld;
                    // A short span that starts at midnight or ends at 23:59, but not both, is
                    // raised to the minimum. Example: minimum 8, Abfahrt 00:00, Rückkehr 05:00
                    // gives 5 hours with startTag true and endTag false, so 8 hours are used.
                    if (stunden < minStunden)
                    {
                        if ((startTag && !endTag) || (!startTag & endTag))
                            stunden = minStunden;
                     }
                    try
                    {
                        double betrag = FindeMultiplyWert(stunden, formel);
                        double bundBetrag = FindeMultiplyWert(stunden, bundFormel);
                        // The tax-free part is the lower of the two amounts and the rest is
                        // taxable. Example: 28 against 24 gives 24 tax-free and 4 taxable; 20
                        // against 24 gives 20 and 0.
                        row["TGsteuerfrei"] = (decimal)Math.Min(betrag, bundBetrag);
                        row["TGsteuerpflichtig"] = (decimal)betrag - (decimal)row["TGsteuerfrei"];
                    }
                    catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
                    {
                        // A malformed formula leaves both amount columns as they were and shows an
                        // error dialog.
                        MessageBox.Show(GEObüroMain.gbform, ML.ml.ml_string(2722, "Die Definition des Tagegeldtarifs ist nicht korrekt."), ML.ml.ml_string(1255, "Tagegeldtarif"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Example: a matching rule value of *2,5 becomes *2.5, where the star marks a rate per
        /// hour, so 10 hours give 25; a value of 14€ gives a fixed 14. When no rule matches, the
        /// result is 0.
        /// </summary>
        public static double FindeMultiplyWert(double wert, string formel)
        {
            // beim Einlesen des Tx File wird beim Steuertarif von . auf , gemappt
            //Der Wert wird einfach nach einem Dezimaltrennzeichen geparst.
            formel = formel.Replace(',', '.');
            string multiplikator = FindeWert(wert, formel);
            if (multiplikator.Length == 0)
                return 0;
            bool regelDauer = multiplikator[0] == '*';			//kann auch nur die Fixe Pauschale der Reisestunden sein
            if (regelDauer)
                multiplikator = multiplikator.Substring(1);
            // Parsed with the invariant culture, which is why commas were turned into dots first.
            double result = Convert.ToDouble(multiplikator.Replace("€", ""), System.Globalization.CultureInfo.InvariantCulture);
            if (regelDauer)
                result = result * wert;
            return result;
        }

        private static string FindeWert(double wert, string formel)
        {
            // The formula is a list of threshold:value rules separated by spaces or semicolons;
            // empty pieces from doubled separators are skipped.
            string[] regeln = formel.Split(" ;".ToCharArray());
            // Scans from the last rule back and returns the first whose threshold is reached, so
            // rules must be written in ascending order. Example for 8:14;>14:28: 20 hours give 28,
            // exactly 14 hours give 14, and 5 hours give no value.
            for (int i = regeln.Length - 1; i >= 0 ; i--)
            {
                if (regeln[i].Length > 0)
                {
                    const double gleichBegrenzungGrad = 0.0000001;
                    double grad = gleichBegrenzungGrad;
                    regeln[i].Trim();
                    string[] regelParams = regeln[i].Split(':');
                    // Anything other than exactly one colon, such as 8-14, throws; SetTagegeld
                    // catches this, as it does the IndexOutOfRangeException from an empty
                    // threshold such as :14.
                    if (regelParams.Length != 2)
                        throw new ArgumentException(ML.ml.ml_string(2711, "ungültige Tagegeldformel"));
                    if (regelParams[0][0] == '>')
                    {
                        // The tolerance makes a plain threshold inclusive (wert at least schwelle,
                        // within 1e-7) and a > prefix strict (wert must exceed schwelle by more
                        // than 1e-7).
                        grad = -grad;
                        regelParams[0] = regelParams[0].Substring(1);
                    }
                    double schwelle = Convert.ToDouble(regelParams[0], System.Globalization.CultureInfo.InvariantCulture);
                    if (wert > (schwelle - grad))
                        return regelParams[1].Trim();
                }
            }
            return string.Empty;
        }
    }
}

/*
 * Editable grid of time-clock bookings from GBStechuhr for one month, optionally for one employee.
 * SetSelect builds the query and loads it through the GBBasisListe base, and isReadOnly and
 * CreateColumnStyle decide which cells can be edited and how. CheckAll validates and normalizes
 * added and changed rows. SaveChanges passes each added, changed or deleted row to the
 * ZeiterfassungsManager and then accepts the changes in the table.
 */
namespace VELVORA.Zeiterfassung.Windows.Forms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Core.Forms.Components;
    using Core.Forms.Controls;
    using VELVORA.GEObüro.Windows.Forms.Controls;
    using VELVORA.GEObüro.Windows.Forms.Components;
    using VELVORA.GEObüro.Data;
    using VELVORA.GEObüro.ML;
    
    public class ZeiterfassungListe : VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe
    {
        private ZeiterfassungsManager zeiterfassung;
        [DefaultValue(null)]
        public ZeiterfassungsManager ZeiterfassungsManager
        {
            get
            {
                // Created on first access when none was assigned, so save always has a manager to
                // call.
                if (this.zeiterfassung == null)
                    this.zeiterfassung = new ZeiterfassungsManager();
                return this.zeiterfassung;
            }
            set
            {
                this.zeiterfassung = value;
            }
        }

        /// <summary>
        /// At design time construction stops early, leaving ReadOnly and the grid permissions at
        /// their base values. With a logged-in user (UserID 0 or above), deleting and adding rows
        /// follow that user's rights for Zeiterfassung.
        /// </summary>
        public ZeiterfassungListe()
            : base()
        {
            // zum unvollständige Setzen im Designer. 
            // Wenn ausgewählt, gibt es hier noch keinen derzeitigen Benutzer.
            if (VELVORA.GEObüro.Windows.Forms.GEObüroMain.DesignTime) return;

            this.ReadOnly = false;
            if (VELVORA.GEObüro.Windows.Forms.GBForm.UserID >= 0)
            {
                // die Rechte des derzeitigen Benutzers werden auch bei Forms geprüft.
                GBZugriffsrecht recht = VELVORA.GEObüro.Windows.Forms.GEObüroMain.getZugriffsRecht("Zeiterfassung", true);
                this.Grid.AllowDelete = recht.Löschen.Erlaubt;
                this.Grid.AllowNew = recht.Neu.Erlaubt;
            }

            this.DataGrid.MultiSelect = true;
        }

        /// <summary>
        /// Existing rows allow editing only Uhrzeit and Info. In new rows manuell is never
        /// editable, and #Mitarbeiter is locked once SetSelect has set a default employee; other
        /// columns follow the base rule.
        /// </summary>
        protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
        {
            if (!isNeueZeile(row))
            {
                switch (cs.MappingName)
                {
                    case "Uhrzeit":
                    case "Info":
                        break;
                    default:
                        return true;
                }
            }
            else
            {
                switch (cs.MappingName)
                {
                    case "#Mitarbeiter":
                        return !this.ds.Tables[0].Columns["#Mitarbeiter"].DefaultValue.Equals(System.DBNull.Value);
                    case "manuell":
                        return true;
                }
            }
            return base.isReadOnly(cs, row);
        }

        public void SetSelect(DateTime date)
        {
            this.SetSelect(date, -1);
        }

        /// <summary>
        /// Reloads the bookings in the month containing date that lie after the employee's
        /// AusgewertetBis. A negative mitarbeiterID such as -1 loads all employees.
        /// </summary>
        public void SetSelect(DateTime date, int mitarbeiterID)
        {
            this.ds = null;

            // wichtige "Nebenbedingung":
            // Es wird einfach vom Büro-Server-Dienst angenommen, dass er als einzige Anwendung Zeiterfassungsdaten verändert.

            string SQL =
                "SELECT GBStechuhr.ID, #Mitarbeiter, Uhrzeit as Datum, Uhrzeit, manuell, Status, Info FROM GBStechuhr inner join gbmitarbeiter on gbmitarbeiter.id=#Mitarbeiter WHERE GBStechuhr.uhrzeit>gbmitarbeiter.AusgewertetBis AND datepart(yy, GBStechuhr.Uhrzeit) = datepart(yy, '{0}') AND datepart(mm, GBStechuhr.Uhrzeit) = datepart(mm, '{0}')";
            if (mitarbeiterID > -1)
                SQL += " AND GBStechuhr.#Mitarbeiter=" + mitarbeiterID.ToString();
            SQL += " order by Uhrzeit";
            // The invariant yyyyMMdd form fills both {0} placeholders, so the date text does not
            // depend on the current culture.
            SQL = string.Format(SQL, date.ToString("yyyyMMdd", CultureInfo.InvariantCulture));

            SelectEventArgs se = new SelectEventArgs(SQL);
            // The lines after this use ds.Tables[0] as filled by this base load. The default
            // employee is set only for IDs above 0.
            base.SetSelect(se);

            // Wenn eine neue Zeile eingefügt wird, soll die MitarbeiterID davon übernommen werden.
            if (mitarbeiterID > 0)
                this.ds.Tables[0].Columns["#Mitarbeiter"].DefaultValue = mitarbeiterID;

            // Editing Uhrzeit sets manuell to true, and CheckAll then requires a non-empty Info
            // for that row.
            this.ds.Tables[0].ColumnChanged += (s, e) =>
            {
                if (e.Column.ColumnName == "Uhrzeit")
                {
                    e.Row["manuell"] = true;
                }
            };
        }

        /// <summary>
        /// Status becomes an image combo, defaulting to Abwesend for new rows, and Uhrzeit becomes
        /// a time column. After the base call, the #Mitarbeiter combo it created is limited to
        /// current entries that have a Benutzer.
        /// </summary>
        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            switch (c.ColumnName)
            {
                case "Status":
                    cs = new GBDataGridImageColumnStyle(new GBComboboxZeiterfassungStatus());
                    c.DefaultValue = (int)STATUS.Abwesend;
                    break;
                case "Uhrzeit":
                    cs = new Core.Forms.Components.DataGridTimeColumn();
                    break;
            }
            cs = base.CreateColumnStyle(c, cs);
            if (c.ColumnName == "#Mitarbeiter")
            {
                GBComboBoxMitarbeiter box = (GBComboBoxMitarbeiter)cs.Control;
                box.ForceNurLaufendeEinträge = true;
                box.Filter = "#Benutzer is not null";
            }
            return cs;
        }

        /// <summary>
        /// A true result means an error. The own checks run only when the base found none; they
        /// clear every row's RowError and then check only added and modified rows.
        /// </summary>
        public override bool CheckAll()
        {
            bool err = base.CheckAll();

            if (!err)
            {
                foreach (DataRow row in this.ds.Tables[0].Rows)
                {
                    row.RowError = null;
                    if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                    {
                        # region Fehler vermeiden
                        // kein Info bei manuell veränderten Datensätzen
                        if (true.Equals(row["manuell"]) && row["Info"].ToString().Trim().Length == 0)
                        {
                            row.RowError = ml.ml_string(2783, "Info darf bei geänderten Zeilen nicht leer sein.");
                            err = true;
                        }

                        // Takes the day from Datum (or from Uhrzeit itself when Datum is not a
                        // DateTime) and the hour and minute from Uhrzeit, dropping seconds: Datum
                        // on day D with Uhrzeit 08:15:42 stores D 08:15:00, and that value is
                        // compared with now.
                        DateTime zeit = (DateTime)row["Uhrzeit"];
                        DateTime datum = row["Datum"] is DateTime ? (DateTime)row["Datum"] : zeit;
                        zeit = new DateTime(datum.Year, datum.Month, datum.Day, zeit.Hour, zeit.Minute, 0);
                        row["Uhrzeit"] = zeit;

                        // eintragungen sollen nicht von der Zukunft gelten.
                        if (zeit > DateTime.Now)
                        {
                            row.RowError = ml.ml_string(2784, "Datum und Uhrzeit dürfen nicht in der Zukunft liegen.");
                            err = true;
                        }
                        #endregion
                    }
                }
            }
            return err;
        }

        public override void SaveChanges()
        {
            this.save();
        }

        /// <summary>
        /// Each added or modified row goes to the manager as Add or Change, and each deleted row as
        /// Delete. AcceptChanges then marks the local table unchanged and drops the deleted rows.
        /// </summary>
        private void save()
        {
            DataTable table = this.ds.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Modified || row.RowState == DataRowState.Added)
                {
                    DateTime zeit = (DateTime)row["Uhrzeit"];
                    string info = row["Info"] as string;

                    if (row.RowState == DataRowState.Modified)
                        this.ZeiterfassungsManager.Change((int)row["ID"], (int)row["#Mitarbeiter"], zeit, (STATUS)row["Status"], info);
                    else if (row.RowState == DataRowState.Added)
                        this.ZeiterfassungsManager.Add((int)row["#Mitarbeiter"], zeit, (STATUS)row["Status"], info, true);
                }
                else if (row.RowState == DataRowState.Deleted)
                {
                    // A deleted row's current values can no longer be read, so its ID comes from
                    // the Original version.
                    this.ZeiterfassungsManager.Delete((int)row["ID", DataRowVersion.Original]);
                }
            }
            // da das Sortieren dabei nichts betrifft, müsste es Ok sein. Auch müssen keine Werte des zurackgegebenen
            // DataReaders abgeglichen werden, wenn AcceptChanges ausgeführt wird.
            table.AcceptChanges();
        }

        /// <summary>
        /// Designer-generated layout setup for the grid and its layout control.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // ZeiterfassungListe
            // 
            this.Name = "ZeiterfassungListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

/*
 * Edits one GBDienstreise record together with its GBDienstreiseMitarbeiter rows. pickerDatum sets
 * the filter of cboDienstreise, and a selection there calls SetSelect, which loads
 * gbreiseReisedaten and queries listeTeilnehmer by the record id. SaveChanges writes the detail
 * row first so its ID can reach the participant list. Delete removes the participant rows before
 * the record, and afterDeleted picks a neighbouring entry. The combo value -2 copies the loaded
 * rows into a new entry, and -1 marks an entry made by Addnew.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using VELVORA.Core.Data.EventArgs;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Controls.Datagrids;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDienstreise : GBObjekt
    {
        public GBDienstreise()
        {
            InitializeComponent();

            // Links the detail control to the same participant list that SetSelect and SaveChanges
            // drive.
            gbreiseReisedaten.listeTeilnehmer = listeTeilnehmer;

            // The menu handler puts the marker value -2 into the combo, and
            // cboDienstreise_SelectedValueChanged turns that value into a copy.
            cboDienstreise.ContextMenu = new ContextMenu();
            cboDienstreise.ContextMenu.MenuItems.Add(RM.T("Dienstreise kopieren", 1),
                new EventHandler(reiseKopieren_Click));

            // Marks the control as deletable; Delete and afterDeleted below carry out the
            // deletion.
            deleteable = true;
        }

        public override void InitializeForFirstUsage()
        {
	        base.InitializeForFirstUsage();
	        // Setting the date fires pickerDatum_ValueChanged, which filters and requeries the
	        // combo for today.
	        pickerDatum.Value = DateTime.Today;
        }

        #region " Others "
        /// <summary>
        /// Erstellt eine neue dienstreise aus den bestehenden values
        /// </summary>
        private void reiseKopieren_Click(object sender, System.EventArgs e)
		{
			// Changing SelectedValue to -2 raises cboDienstreise_SelectedValueChanged, which
			// copies the rows that are still loaded into a new entry.
			this.cboDienstreise.Items.Clear();
            this.cboDienstreise.Items.Add(new BaseComboBox.ComboItem("neuer Eintrag", -2));
			this.cboDienstreise.SelectedValue = -2;
        }

        #endregion

        #region " Overrides "

        #region Dispose(bool disposing)
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label2 = new VELVORA.Core.Forms.GBLabel();
			this.cboDienstreise = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxDienstreise();
			this.pickerDatum = new VELVORA.Core.Forms.GBDateTimePicker();
			this.label1 = new VELVORA.Core.Forms.GBLabel();
			this.groupBox2 = new VELVORA.Core.Forms.GBGroupBox();
			this.gbreiseReisedaten = new VELVORA.GEObüro.Windows.Forms.Controls.GBReise();
			this.groupBox3 = new VELVORA.Core.Forms.GBGroupBox();
			this.listeTeilnehmer = new VELVORA.GEObüro.Windows.Forms.Controls.GBTeilnehmerliste();
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Appearance.Options.UseTextOptions = true;
			this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label2.Location = new System.Drawing.Point(16, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Dienstreisen:";
			// 
			// cboDienstreise
			// 
			this.cboDienstreise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.cboDienstreise.AutoCompleteEnabled = false;
			this.cboDienstreise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDienstreise.Location = new System.Drawing.Point(104, 0);
			this.cboDienstreise.Name = "cboDienstreise";
			this.cboDienstreise.Size = new System.Drawing.Size(339, 21);
			this.cboDienstreise.TabIndex = 1;
			this.cboDienstreise.SelectedValueChanged += new System.EventHandler(this.cboDienstreise_SelectedValueChanged);
			// 
			// pickerDatum
			// 
			this.pickerDatum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pickerDatum.EditValue = null;
			this.pickerDatum.Location = new System.Drawing.Point(516, 0);
			this.pickerDatum.Name = "pickerDatum";
			this.pickerDatum.Size = new System.Drawing.Size(104, 20);
			this.pickerDatum.TabIndex = 4;
			this.pickerDatum.ValueChanged += new System.EventHandler(this.pickerDatum_ValueChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Appearance.Options.UseTextOptions = true;
			this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label1.Location = new System.Drawing.Point(468, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(18, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "am:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.gbreiseReisedaten);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(8, 40);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(636, 340);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.Text = "Dienstreise";
			// 
			// gbreiseReisedaten
			// 
			this.gbreiseReisedaten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbreiseReisedaten.Location = new System.Drawing.Point(2, 23);
			this.gbreiseReisedaten.Name = "gbreiseReisedaten";
			this.gbreiseReisedaten.Size = new System.Drawing.Size(632, 315);
			this.gbreiseReisedaten.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.listeTeilnehmer);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(8, 380);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(636, 195);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.Text = "Teilnehmer";
			// 
			// listeTeilnehmer
			// 
			this.listeTeilnehmer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listeTeilnehmer.EnableAnsichten = false;
			this.listeTeilnehmer.Location = new System.Drawing.Point(2, 23);
			this.listeTeilnehmer.Name = "listeTeilnehmer";
			this.listeTeilnehmer.Size = new System.Drawing.Size(632, 170);
			this.listeTeilnehmer.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cboDienstreise);
			this.panel1.Controls.Add(this.pickerDatum);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(636, 32);
			this.panel1.TabIndex = 12;
			// 
			// GBDienstreise
			// 
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.panel1);
			this.Name = "GBDienstreise";
			this.Padding = new System.Windows.Forms.Padding(8);
			this.Size = new System.Drawing.Size(652, 583);
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Loads the record named by e into the detail control and queries the participant rows
        /// whose #Dienstreise equals its id. A null ElementId becomes -1 for that query and
        /// disables both editors. e is kept in _currentelem so that Requery can reapply it.
        /// inSetSelect makes a nested call, for example one coming from combo events, return at
        /// once while this one runs.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
		{
			if (inSetSelect)
				return;
			_currentelem = e;
			inSetSelect = true;
			int eid = -1;
			if(e.ElementId != null)
				eid = Convert.ToInt32( e.ElementId );
			gbreiseReisedaten.SetSelect( e );
			listeTeilnehmer.SetSelect( new SelectEventArgs( String.Format( "select * from GBDienstreiseMitarbeiter where #Dienstreise={0}",
				eid ) ) );

			bool enabled = e.ElementId != null;
			listeTeilnehmer.DataGrid.Enabled = enabled;
			gbreiseReisedaten.Enabled = enabled;
			inSetSelect = false;
		}

		protected override void Requery()
		{
			base.Requery();
			if( _currentelem != null && _currentelem.ElementId == null ) // Ganz am ende wird die wohl gelöschte Dienstreise (mittels ElementId) selektiert, sollten sonst keine Dienstreisen mehr existieren, wird die Details-Ansicht gelöscht.
				SetSelect( _currentelem );
		}

		/// <summary>
		/// Reads the ID of the loaded detail row, then deletes its participant rows before the
		/// record itself with one two-statement command. Any exception, including one from an empty
		/// detail table, returns false instead of propagating.
		/// </summary>
		protected override bool Delete()
		{
			try
			{
				var sqlGetDienstreiseId = gbreiseReisedaten.DataSet.Tables[0].Rows[0]["ID"];
				string sql = string.Format( "DELETE FROM GBDienstreiseMitarbeiter WHERE #Dienstreise={0}; " +
					"DELETE FROM GBDienstreise WHERE ID={0}", sqlGetDienstreiseId);
				GBDB.Instance.CreateCommand( sql).ExecuteNonQuery();
			}
			catch
			{
				return false;
			}
			return true;
		}

		protected override void afterDeleted()
		{
            base.afterDeleted();
            // The index is captured before Requery because the requery rebuilds the item list.
            // Example: deleting the entry at index 3 selects index 2 afterwards, while deleting
            // index 0 keeps index 0, which is the entry that moved up.
            var idx = this.cboDienstreise.SelectedIndex; // Dienstreise item-index

            this.cboDienstreise.Requery();

            if(this.cboDienstreise.Items.Count > 0) // Sind Nach der Dienstreise noch Dienstreisen vorhanden?
            {
                // Selectiert die gleiche position in der Combobox
                int wert = -1;
                if (idx > 0) 
                    idx -= 1; // Ist nicht das erste Item, soll nach dem Löschen ein Item darüber angezeigt werden.
                else
                    idx = 0;

                // Assumes that every combo value is a boxed Int32.
                wert = (Int32)((BaseComboBox.ComboItem)this.cboDienstreise.Items[idx]).Wert;

                _currentelem = new SelectEventArgs( "Dienstreise", wert ); // Update the _currentelem in order to select it in Requery()
            }
            else
            {
                _currentelem = new SelectEventArgs( "Dienstreise", (string)null); // Set it to null so theres no Dienstreise Element seleceted and the Details-View will be cleared
            }
            
            Requery();
        }
        /// <summary>
        /// Steps through the combo entries first, and changes the day only from the first entry
        /// (prev) or the last entry (next). Example: with three entries and index 2, next calls
        /// nextDate(false).
        /// </summary>
        protected override void OnPrevNext(bool prev)
		{
			if (!prev && this.cboDienstreise.SelectedIndex < this.cboDienstreise.Items.Count - 1)
			{
				this.cboDienstreise.SelectedIndex++;
				return;
			}
			else if (prev && this.cboDienstreise.SelectedIndex > 0)
			{
				this.cboDienstreise.SelectedIndex--;
				return;
			}

			nextDate(prev);
        }

        /// <summary>
        /// Wechselt den Tag der Dienstreise auf den vorherigen bzw. nächsten
        /// </summary>
        private void nextDate(Boolean prev)
        {
            // The flag tells pickerDatum_ValueChanged to leave the index alone, so this method can
            // choose it. Going back selects the last entry of the earlier day, and going forward
            // selects the first entry of the next day.
            inPrevNext = true;
            // With no date set, the day stays the same, but the index is still moved.
            if (pickerDatum.Value is DateTime)
            {
                pickerDatum.Value = pickerDatum.DateTime.Date.AddDays(prev?-1:1);
            }
            if (prev)
            {
                if (cboDienstreise.Items.Count > 0) cboDienstreise.SelectedIndex = cboDienstreise.Items.Count - 1;
            }
            else 
            {
                if (cboDienstreise.Items.Count > 0) cboDienstreise.SelectedIndex = 0;
            }
            inPrevNext = false;
        }


        /// <summary>
        /// With a date D, the filter keeps entries where D &lt;= Datum and Datum - 1 day &lt; D,
        /// which together mean D &lt;= Datum &lt; D + 1 day. Example: D 14:00 passes both tests,
        /// and D+1 00:00 fails the second. With no date, it keeps entries dated after the current
        /// server time or with no Ende.
        /// </summary>
        private void pickerDatum_ValueChanged(object sender, System.EventArgs e)
        {
            // Combobody requery with a date filter
            if (pickerDatum.Value is System.DateTime)
                cboDienstreise.Filter = $"Datum >= '{pickerDatum.DateTime.Date.ToIso8601()}' and dateadd(DAY,-1,Datum)<'{pickerDatum.DateTime.Date.ToIso8601()}'";
            else
                cboDienstreise.Filter=@"Datum>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') or GBDienstreise.Ende is null";
            
            this.cboDienstreise.Requery();
            if(this.cboDienstreise.Items.Count > 0)
            {
                // During nextDate the index is chosen there, so it is not forced to 0 here.
                if (!inPrevNext) cboDienstreise.SelectedIndex = 0;
            } else
            {
                // With no entries, calling the handler directly runs SetSelect with the empty
                // selection, which clears and disables both editors.
                this.cboDienstreise_SelectedValueChanged(this, System.EventArgs.Empty) ;
            }
			
        }

        /// <summary>
        /// A null DataSet means nothing has been loaded, and an empty table means the selected id
        /// found no row. Both cases show a message and return false.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            if (gbreiseReisedaten.DataSet == null)
            {
                this.ErrorMessage("Keine Dienstreise ausgewählt!");
                return false;
            }
            if (gbreiseReisedaten.DataSet.Tables[0].Rows.Count == 0)
            {
                this.InfoMessage("Keine Daten gefunden");
                return false;
            }

            gbreiseReisedaten.WriteReport(rp);
            listeTeilnehmer.WriteReport(rp);

            return true;
        }

        /// <summary>
        /// Reports false while focus is in the date picker or the combo, whatever the editors hold.
        /// </summary>
        public override bool HasChanges()
        {
            if (this.ActiveControl == pickerDatum || this.ActiveControl == cboDienstreise)
                return false;
            return (this.gbreiseReisedaten.HasChanges() || this.listeTeilnehmer.HasChanges());
        }

        /// <summary>
        /// Returns true as soon as either child's CheckAll is true. Otherwise it also returns true
        /// when the participant DataSet has no tables, or, with an error message, when every
        /// participant row is Deleted or none exists. When a live row remains, it runs the two
        /// duplicate checks and returns false. Example: one Deleted row and one Added row lead to
        /// the checks and false.
        /// </summary>
        public override bool CheckAll()
        {
            bool result = (this.gbreiseReisedaten.CheckAll() || 
                this.listeTeilnehmer.CheckAll());

            if (result == false)
            {
                result = ((this.listeTeilnehmer.DataSet != null) && (this.listeTeilnehmer.DataSet.Tables.Count == 0));
                if (result == false)
                {
                    bool rowsInDataSet = false;
                    foreach(DataRow row in this.listeTeilnehmer.DataSet.Tables[0].Rows)
                    {
                        
                        // The loop stops at the first row that is not Deleted.
                        rowsInDataSet = (row.RowState != DataRowState.Deleted);
                        if (rowsInDataSet == true)
                            break;
                    }
                    result = !rowsInDataSet;
                    if (result == true)
                        this.ErrorMessage("Bitte geben Sie mindestens einen Mitarbeiter an.");
                    else
                    {
						PrüfeAnzahlDienstreisenJeMit();
						PrüfeAnzahlDienstreisenJeKfz();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Prüft ob für einen Mitarbeiter am selben Tag bereits eine Dienstreise eingetragen ist
        /// </summary>
        private void PrüfeAnzahlDienstreisenJeMit()
        {
			// For each participant row that is not Deleted, queries other GBDienstreise records on
			// the same date with the same #Mitarbeiter, excluding the row's own #Dienstreise (0
			// when null). Each hit only shows an info message, and CheckAll's result stays the
			// same.
			if (gbreiseReisedaten.DataSet.Tables[0].Rows.Count > 0 && listeTeilnehmer.DataSet.Tables[0].Rows.Count > 0)
			{
				var datum_gb = ((DateTime)gbreiseReisedaten.DataSet.Tables[0].Rows[0]["Datum"]).Date;
				//ID den personen auslesen und darauf prüfen, ob am datum eine Dienstreise eingetragen ist 
				string sql = @"
Select GBMitarbeiter.Name 
from GBDienstreise 
join GBDienstreiseMitarbeiter on GBDienstreise.ID = GBDienstreiseMitarbeiter.#Dienstreise 
join GBMitarbeiter on GBMitarbeiter.ID = GBDienstreiseMitarbeiter.#Mitarbeiter 
where Datum='{0}' and #Mitarbeiter={1} and GBDienstreise.ID != {2}";

				foreach (DataRow row in listeTeilnehmer.DataSet.Tables[0].Rows)
				{
					if (row.RowState != DataRowState.Deleted)
					{

						// The date is formatted yyyyMMdd with the invariant culture, so the
						// literal does not depend on the user's culture.
						string sqlZeile = string.Format(sql, datum_gb.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), row["#Mitarbeiter"], (row["#Dienstreise"] as int?).GetValueOrDefault());
						//diese Zeile mit datum von oben und #Mitarbeiter der row

						DataTable dt = new DataTable(); //ergebnis in dieser Tabelle abspeichern
						using (OleDbDataAdapter dataAdapter = GBDB.Instance.CreateDataAdapter(sqlZeile))
						{
							dataAdapter.Fill(dt);
						}
						if (dt.Rows.Count != 0) //falls resultat 0 ist, dann ist für diese Person am diesem Tag noch keine Dienstreise eingetragen
						{
							string Name = dt.Rows[0]["Name"].ToString();
							//falls nicht 0, Warnung mit dem Namen der Person anzeigen
							this.InfoMessage($"Am {datum_gb.ToShortDateString()} ist für {Name} bereits eine Dienstreise eingetragen!");
						}
					}
				}
			}
        }

        /// <summary>
        /// Prüft ob für das Fahrzeug am selben Tag bereits eine Dienstreise eingetragen ist
        /// </summary>
        private void PrüfeAnzahlDienstreisenJeKfz()
        {
            // Skipped when the detail row has no vehicle. The record's own ID is excluded from the
            // query, and a null ID becomes 0.
            if (gbreiseReisedaten.DataSet.Tables[0].Rows.Count > 0 && !gbreiseReisedaten.DataSet.Tables[0].Rows[0].IsNull("#Kraftfahrzeug"))
            {
				DataRow DataRow_Rows_0 = gbreiseReisedaten.DataSet.Tables[0].Rows[0];
	            
				// Only the date part is compared, with a yyyyMMdd string that does not depend on
				// the culture.
				DateTime datum_gb=((DateTime)DataRow_Rows_0["Datum"]).Date;
				//Fahrzeug auslesen und darauf prüfen, ob am datum eine Dienstreise eingetragen ist 
				string sql = string.Format(@"
Select GBKraftfahrzeug.Name 
from GBDienstreise 
join GBKraftfahrzeug on GBKraftfahrzeug.ID = GBDienstreise.#Kraftfahrzeug 
where Datum='{0}' and #Kraftfahrzeug={1} and GBDienstreise.ID != {2}"
                , datum_gb.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)
                , DataRow_Rows_0["#Kraftfahrzeug"]
				, (DataRow_Rows_0["ID"] as int?).GetValueOrDefault()
				);

				DataTable dt = new DataTable(); //ergebnis in dieser Tabelle abspeichern
                using (OleDbDataAdapter dataAdapter = GBDB.Instance.CreateDataAdapter(sql))
                {
                    dataAdapter.Fill(dt);
                }
                if (dt.Rows.Count != 0) //falls resultat 0 ist, dann ist für dieses Fahrzeug am diesem Tag noch keine Dienstreise eingetragen
                {
                    string Name = dt.Rows[0]["Name"].ToString();
                    //falls nicht 0, Warnung mit dem Namen des Fahrzeugs anzeigen
                    this.InfoMessage($"Am {datum_gb.ToShortDateString()} ist für {Name} bereits eine Dienstreise eingetragen!");
                }

            }
        }

        /// <summary>
        /// The detail row is saved first, and its ID read after that save is passed to the
        /// participant list before that list is saved. With an Ende value, setting pickerDatum to
        /// the row's Datum refilters the combo. The combo is then rebuilt and set to the saved ID,
        /// and its change handler reloads both editors.
        /// </summary>
        public override void SaveChanges()
        {
            gbreiseReisedaten.SaveChanges();

            object _id = gbreiseReisedaten.DataSet.Tables[0].Rows[0]["ID"];
            listeTeilnehmer.SetDienstreiseID( _id );

            listeTeilnehmer.SaveChanges();

            if (!gbreiseReisedaten.DataSet.Tables[0].Rows[0].IsNull("Ende"))
            {
                pickerDatum.Value = gbreiseReisedaten.DataSet.Tables[0].Rows[0]["Datum"];
            }
            else
                cboDienstreise.Requery();

            this.cboDienstreise.Items.Clear();
            this.cboDienstreise.Requery();
            this.cboDienstreise.SelectedValue = _id;
            cboDienstreise.Focus();
        }

        /// <summary>
        /// Setting -1 raises the selection handler, so SetSelect runs with id -1 and clears the
        /// participant query before OnNeu prepares the detail control. From the -2 path this
        /// happens while that handler is still running.
        /// </summary>
        protected override void Addnew()
        {
            this.cboDienstreise.Items.Clear();
            this.cboDienstreise.Items.Add(new BaseComboBox.ComboItem( "neuer Eintrag", -1 ));
			this.cboDienstreise.SelectedValue = -1;

			gbreiseReisedaten.OnNeu();

            // Focus stays in the date picker when the user is working there.
            if(ActiveControl != pickerDatum)
	            gbreiseReisedaten.Focus();

            this.listeTeilnehmer.DataGrid.Enabled = true ;
			gbreiseReisedaten.Enabled = true;
        }

        #endregion

        #region " Control Event Handlers "

        /// <summary>
        /// Returns null, so the base class gets no navigator combo from this control.
        /// </summary>
        public override GBComboBox Navigator
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region " Members "

        private System.ComponentModel.Container components = null;

        private GBLabel label2;
        private GBDateTimePicker pickerDatum;
        private GBLabel label1;
        private GBGroupBox groupBox2;
        private GBGroupBox groupBox3;
        private GBComboBoxDienstreise cboDienstreise;
        private GBReise gbreiseReisedaten;
        private GBTeilnehmerliste listeTeilnehmer;
        private GBPanel panel1;

        #endregion

        /// <summary>
        /// For -2, both current tables are copied before Addnew replaces the loaded data, and the
        /// copies are then added back as new rows. Any other value, including null, goes to
        /// SetSelect.
        /// </summary>
        private void cboDienstreise_SelectedValueChanged(object sender, EventArgs e)
        {
            var item = this.cboDienstreise.SelectedValue;
			string SelectedValue = item == null ? null : item.ToString();
            if (SelectedValue == "-2")
            {
                var nData = gbreiseReisedaten.DataSet.Tables[0].Copy();
				var pData = listeTeilnehmer.DataSet.Tables[0].Copy();
                Addnew();
                this.werteKopieren(nData,gbreiseReisedaten.Bm);
                this.werteKopieren(pData, listeTeilnehmer.Bm);
            }
            else
			    this.SetSelect( new SelectEventArgs( "Dienstreise", SelectedValue ) );
        }

        /// <summary>
        /// Removes the first row bound to bm, then adds one row per old row with its values and the
        /// ID -1, -2 and so on. Example: two participant rows get the IDs -1 and -2.
        /// </summary>
        private void werteKopieren(DataTable alteDaten,BindingManagerBase bm)
        {
            //Neue Zeile (alle erbenwerte gelöscht)
            if (bm.Count > 0)
                bm.RemoveAt(0);
            //alle Zeilen kopieren
            for(int i = 0;i < alteDaten.Rows.Count;i++)
            {
                //Datarow erzeugen
                bm.AddNew();
                var row = bm.Current as DataRowView;
                row.BeginEdit();
                //untereign die Alten Datarow übergeben
                row.Row.ItemArray = alteDaten.Rows[i].ItemArray;
                row.Row["ID"] = -1*(i+1);// neuer Eintrag, also neue ID
                row.EndEdit();
            }
        }



        #region " Member "
        /// <summary>
        /// Set only while SetSelect runs.
        /// </summary>
        private bool inSetSelect;
		/// <summary>
		/// Set only while nextDate changes the date and the index.
		/// </summary>
		private bool inPrevNext;
        #endregion
    }
}

/*
 * Edits a single trip record in a form that the GBUniversal base builds from a column list,
 * replacing the Beginn and Ende editors with time boxes and the Version editor with a version
 * combo. The vehicle combo drives the rest of the form. Its handler is also called from SetSelect
 * and after a version change. It adds a driver to an empty participant list, sets the instrument
 * on new rows, shows or enables the reason and private-km controls, and clears values that no
 * longer apply. The inSetSelect flag holds back combo events raised while a record loads, so that
 * one explicit call does this work instead. A ColumnChanged handler carries the begin time,
 * vehicle and next day over as defaults for the next new record, and CheckAll adds extra checks on
 * top of the base validation.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class GBReise : GBUniversal {
        GBComboBoxKraftfahrzeug comboKfz;
        GBComboBox comboInstrument;
        GBComboBox comboReise;
        GBComboBoxDienstreiseVersion comboVersion;

        /// <summary>
        /// Label/editor pairs kept from CreateColumnControl so the visibility and enable helpers
        /// can switch both parts; those helpers index elements 0 and 1 of each pair.
        /// </summary>
        Control[] erheblichesDienstlichesInteresseControls;
        Control[] begründungControls;
        Control[] kmPrivatControls;
        Control[] gepäckControls;
        Control[] kmUnbefestigteStraßenControls;

        /// <summary>
        /// Must be set by the owner before a vehicle change is handled, because the vehicle handler
        /// reads its DataSet directly.
        /// </summary>
        public GBTeilnehmerliste listeTeilnehmer;

        /// <summary>
        /// True while SetSelect loads a record, so that combo change events raised by data binding
        /// are ignored until the explicit refresh at the end.
        /// </summary>
        bool inSetSelect;

        public GBReise() {
            // Column list for the base form; the names matched in CreateColumnControl, CheckAll
            // and the vehicle handler must appear here.
            what = "ID,Datum,#Gemarkung,Beginn,Ende,#Reiseart,#Auftrag,#Instrument,Version,#Kraftfahrzeug,#Fachamtskennnummer,#Begründung,km_privat,km_unbefestigte_Straßen,Gepäck,erhebliches_dienstliches_Interesse,Bemerkung";
        }

        public override string Typ => null;

        public override void SetSelect(SelectEventArgs e) {
            // A null element clears the rows of the current table, leaving an empty form, and
            // skips the load.
            if (e.ElementId == null) {
                if (ds != null) { ds.Tables[0].Rows.Clear(); }
                return;
            }

            inSetSelect = true;
            // Any pending edit on the previous record is dropped before the base class loads the
            // new one.
            if (ds != null) { _bm.CancelCurrentEdit(); }

            base.SetSelect(e);

            // A null sender passes the inSetSelect guard, so visibilities, the instrument and
            // cleared fields are refreshed once for the loaded record.
            comboKfz_SelectedValueChanged(null, null);

            // Removing before adding keeps exactly one subscription, however often SetSelect runs
            // on the same table.
            ds.Tables[0].ColumnChanged -= GBReise_ColumnChanged;
            ds.Tables[0].ColumnChanged += GBReise_ColumnChanged;
            inSetSelect = false;
        }

        /// <summary>
        /// Element 0 of the base result is the label and element 1 the editor; some columns get
        /// their editor replaced, and others have the pair stored for later enabling.
        /// </summary>
        protected override Control[] CreateColumnControl(DataColumn col) {
            Control[] controls = base.CreateColumnControl(col);
            if (controls == null || controls.Length == 0) { return controls; }

            switch (col.ColumnName) {
                case "Datum":
                    // Drops the time part of the column's default date; the cast expects the
                    // default to already be a DateTime.
                    col.DefaultValue = ((DateTime)col.DefaultValue).Date;
                    break;
                case "Beginn":
                case "Ende":
                    // The replacement copies the state, name and tab order of the old editor and
                    // takes over its binding, so the old editor no longer writes to the column.
                    Control c = new GBTimeTextBox();
                    c.Enabled = controls[1].Enabled;
                    c.Name = controls[1].Name;
                    c.TabIndex = controls[1].TabIndex;
                    controls[1].DataBindings.Clear();
                    c.DataBindings.Add(new Binding("Text", col.Table, col.ColumnName));
                    c.TabStop = c.Enabled;
                    controls[1] = c;
                    break;
                case "#Kraftfahrzeug":
                    comboKfz = controls[1] as GBComboBoxKraftfahrzeug;
                    comboKfz.SelectedValueChanged += comboKfz_SelectedValueChanged;
                    // The vehicle combo's label is shown as "Fahrzeug:".
                    RenameKraftfahrzeugLabelToFahrzeug(controls);
                    break;
                case "#Instrument":
                    comboInstrument = controls[1] as GBComboBox;
                    break;
                case "#Reiseart":
                    comboReise = controls[1] as GBComboBox;
                    comboReise.Requery();
                    break;
                case "Version":
                    controls[1] = CreateComboBoxDienstreiseVersion(col, controls[1]);
                    // New rows start as the classic version.
                    col.DefaultValue = (int)DienstreiseVersion.Klassisch;
                    break;
                case "erhebliches_dienstliches_Interesse":
                    erheblichesDienstlichesInteresseControls = controls;
                    break;
                case "#Begründung":
                    begründungControls = controls;
                    break;
                case "km_privat":
                    kmPrivatControls = controls;
                    break;
                case "Gepäck":
                    gepäckControls = controls;
                    break;
                case "km_unbefestigte_Straßen":
                    kmUnbefestigteStraßenControls = controls;
                    break;
            }

            return controls;
        }

        private void RenameKraftfahrzeugLabelToFahrzeug(Control[] controls) {
            GBUniversalLabel label = controls[0] as GBUniversalLabel;
            if (label != null) {
                label.Text = "Fahrzeug:";
            }
        }

        /// <summary>
        /// Built like the time box: same enabled state, name and tab order, binding moved to
        /// SelectedValue. A version change re-runs the vehicle handler, because the enabled private
        /// fields depend on the version.
        /// </summary>
        private GBComboBoxDienstreiseVersion CreateComboBoxDienstreiseVersion(DataColumn col, Control control) {
            comboVersion = new GBComboBoxDienstreiseVersion();
            comboVersion.Enabled = control.Enabled;
            comboVersion.Name = control.Name;
            comboVersion.TabIndex = control.TabIndex;
            control.DataBindings.Clear();
            comboVersion.DataBindings.Add(new Binding("SelectedValue", col.Table, col.ColumnName));
            comboVersion.TabStop = comboVersion.Enabled;
            comboVersion.SelectedValueChanged += ComboVersion_SelectedValueChanged;
            return comboVersion;
        }

        private void ComboVersion_SelectedValueChanged(object sender, EventArgs e) {
            if (_bm.Position < 0) { return; }
            // Like the vehicle handler, ignores events raised while a record loads but still runs
            // when called with a null sender.
            if (inSetSelect && sender != null) { return; }

            comboKfz_SelectedValueChanged(null, null);
        }

        /// <summary>
        /// A true result means an error was found. The vehicle and distance checks run only when
        /// the base checks passed, and the time-order check only when everything before it passed.
        /// </summary>
        public override bool CheckAll() {
            bool b = base.CheckAll();
            DataRowView dv = (DataRowView)_bm.Current;

            if (!b) {
                GBComboBoxKraftfahrzeug.ComboItemKraftfahrzeug it = comboKfz.SelectedItem as GBComboBoxKraftfahrzeug.ComboItemKraftfahrzeug;
                if (it != null && it.Begründung_nötig && dv["#Begründung"] == DBNull.Value) {
                    ErrorMessage("Begründung fehlt !");
                    b = true;
                }

				if (IsKmUnbefestigeStraßenGreaterThanKmPrivat(dv, it)) {
					ErrorMessage("Die Strecke der 'unbefestigte Straßen' kann nicht die 'Privaten' übersteigen!");
					b = true;
				}
			}

			// Compares only when both times are stored as float; equal begin and end values also
			// count as an error.
			if (!b && dv["Beginn"] is float && dv["Ende"] is float && (float)dv["Beginn"] >= (float)dv["Ende"]) {
                ErrorMessage("Beginn muss vor Ende liegen");
                b = true;
            }

            return b;
        }

		/// <summary>
		/// Applies only to private vehicles with both distances stored as int. For example,
		/// km_privat 10 and km_unbefestigte_Straßen 12 gives true; a missing value gives false.
		/// </summary>
		private bool IsKmUnbefestigeStraßenGreaterThanKmPrivat(DataRowView dv, GBComboBoxKraftfahrzeug.ComboItemKraftfahrzeug it) {
			if (it == null) { return false; }
			if (!it.Privat) { return false; }

			int kmPrivat, kmUnbefestigeStraße;
			object o = dv["km_privat"];
			if (o is int) {
				kmPrivat = (int)o;
				o = dv["km_unbefestigte_Straßen"];
				if (o is int) {
					kmUnbefestigeStraße = (int)o;
					return kmUnbefestigeStraße > kmPrivat;
				}
			}

			return false;
		}

		/// <summary>
		/// Wraps the base output in a table element and ends it with a newline.
		/// </summary>
		public override bool WriteReport(ReportWriter rp) {
            rp.OpenTag("table");
            base.WriteReport(rp);
            rp.CloseTag();
            rp.Write("\n");
            return true;
        }

        private void comboKfz_SelectedValueChanged(object sender, EventArgs e) {
            if (_bm.Position < 0) { return; }
            if (inSetSelect && sender != null) { return; }

            // If the bound vehicle is not in the loaded list, the list is reloaded for that value
            // and its first entry is selected.
            if (comboKfz.SelectedIndex == -1 && comboKfz.SelectedValue != null) {
                comboKfz.LoadComboList(comboKfz.SelectedValue);
                comboKfz.SelectedIndex = 0;
            }

            GBComboBoxKraftfahrzeug.ComboItemKraftfahrzeug selectedKfz = comboKfz.SelectedItem as GBComboBoxKraftfahrzeug.ComboItemKraftfahrzeug;
            if (selectedKfz != null) {
                // The vehicle's assigned employee is added as driver only when the participant
                // list is empty, so existing participants are never changed.
                if (selectedKfz.Mitarbeiter > 0 && listeTeilnehmer.DataSet != null) {
                    DataTable dt = listeTeilnehmer.DataSet.Tables[0];
                    if (dt.Rows.Count == 0) {
                        DataRow row = dt.NewRow();
                        row["#Mitarbeiter"] = selectedKfz.Mitarbeiter;
                        row["Fahrer"] = true;
                        dt.Rows.Add(row);
                    }
                }

                DataRowView dv = (DataRowView)_bm.Current;
                // Only new rows take the vehicle's instrument, or DBNull when it has none; saved
                // trips keep their instrument.
                if (dv.IsNew) {
                    object val = (selectedKfz.Instrument > 0) ? selectedKfz.Instrument : DBNull.Value;
                    comboInstrument.SelectedValue = val;
                    dv["#Instrument"] = val;
                }
            }

            SetBegründungVisibility(selectedKfz);
            SetPrivatVisibilities(selectedKfz);

            // Values hidden or disabled for the chosen vehicle are cleared, so the row does not
            // keep a reason or private distance and luggage that no longer apply.
            if (selectedKfz == null || !selectedKfz.Begründung_nötig) {
                setrow("#Begründung", DBNull.Value);
            }
            if (selectedKfz == null || !selectedKfz.Privat) {
                setrow("km_privat", DBNull.Value);
                setrow("Gepäck", false);
            }
        }

        private void SetBegründungVisibility(GBComboBoxKraftfahrzeug.ComboItemKraftfahrzeug it) {
            for (int i = 0; i < 2; i++) {
                begründungControls[i].Visible = (it != null && it.Begründung_nötig);
            }
        }

        /// <summary>
        /// The private distance follows only the vehicle. Luggage also needs the new version, and
        /// unpaved-road distance and the official-interest flag need the classic version.
        /// </summary>
        private void SetPrivatVisibilities(GBComboBoxKraftfahrzeug.ComboItemKraftfahrzeug it) {
            bool enablePrivat = (it != null && it.Privat);
            DienstreiseVersion dienstreiseVersion = (DienstreiseVersion)comboVersion.SelectedValue; ;
            for (int i = 0; i < 2; i++) {
                kmPrivatControls[i].Enabled = enablePrivat;
                gepäckControls[i].Enabled = enablePrivat && dienstreiseVersion == DienstreiseVersion.Neu;
                kmUnbefestigteStraßenControls[i].Enabled = enablePrivat && dienstreiseVersion == DienstreiseVersion.Klassisch;
                erheblichesDienstlichesInteresseControls[i].Enabled = enablePrivat && dienstreiseVersion == DienstreiseVersion.Klassisch;
            }
        }

        private void setrow(string column, object value) {
            DataRowView dv = (DataRowView)_bm.Current;
            // Skips the write when the value already matches, so no edit is made to a row that
            // does not change.
            if (dv[column].Equals(value)) { return; }

            dv[column] = value;
        }

        protected override void Addnew() {
            base.Addnew();
            if (ds != null) {
                DataColumn dateColumn = ds.Tables[0].Columns["Datum"];

                // Moves the date default one more day after the base call adds the row.
                if (dateColumn.DefaultValue is DateTime) {
                    dateColumn.DefaultValue = ((DateTime)dateColumn.DefaultValue).AddDays(1);
                }

                comboVersion.SetSelected(DienstreiseVersion.Klassisch);

                // Selects the first trip type whose name contains "Vermessung", if there is one.
                foreach (GBComboBox.ComboItem cbi in comboReise.Items) {
                    if (cbi.Name.IndexOf("Vermessung") >= 0) {
                        comboReise.Text = cbi.Name;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets defaults for the next new row from the values entered. For example, entering a date
        /// of 14 May makes 15 May the next default, while Beginn and the vehicle carry over
        /// unchanged.
        /// </summary>
        private void GBReise_ColumnChanged(object sender, DataColumnChangeEventArgs e) {
            switch (e.Column.ColumnName) {
                case "Beginn":
                case "#Kraftfahrzeug":
                    e.Column.DefaultValue = e.ProposedValue;
                    break;
                case "Datum":
                    if (e.ProposedValue is DateTime) {
                        e.Column.DefaultValue = ((DateTime)e.ProposedValue).Date.AddDays(1);
                    }
                    break;
            }
        }
    }
}

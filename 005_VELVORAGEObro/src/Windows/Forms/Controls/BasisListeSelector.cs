/*
 * Filters and selects rows of a GBBasisListe grid from a one-row filter form. When the attached
 * list's grid gets a new data source, a filter table is cloned from its columns and bound to
 * panelFilter: only SpaltenNamen columns are kept, dates are split into _von/_bis and '#' ID
 * columns become text. Each change in a combo box or date picker of that panel turns the filter
 * row into a DataTable.Select expression and selects exactly the matching grid rows. The two
 * buttons then write the Auswahl column of the selected rows. FilterChanged on the list narrows
 * the combo boxes and date ranges to the values still present in the grid's view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using System.Data;
using VELVORA.Core.Forms;
using System.Text;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class BasisListeSelector : UserControl
	{
        /// <summary>
        /// One-row table bound to panelFilter; its single row holds the filter values, with DBNull
        /// meaning no filter for that column. It is only built in DataGrid_DataSourceChanged, so
        /// createRowFilter and setSelection depend on that event having run first.
        /// </summary>
        private DataTable filterTable;
        private ISelectorListe selectorListe;

        private System.ComponentModel.IContainer components;
        private GBGroupBox groupBox1;
        private VELVORA.GEObüro.Windows.Forms.CustomTableUniversal panelFilter;
        private VELVORA.Core.Forms.GBPanel panel2;
        private DevExpress.XtraEditors.SimpleButton buttonDeSelect;
        private DevExpress.XtraEditors.SimpleButton buttonSelect;

        [System.ComponentModel.DefaultValue(null)]
        public ISelectorListe SelektorListe
        {
            get
            { return selectorListe; }
            // Unhooks the previous list before replacing it, so its grid and filter events stop
            // reaching this control, then hooks the new one. The status label is shown only while
            // a list is attached, and assigning null just detaches.
            set
            {
                if (selectorListe != null)
                {
                    selectorListe.Instance.DataGrid.DataSourceChanged -= DataGrid_DataSourceChanged;
                    selectorListe.FilterChanged -= selectorListe_FilterChanged;
                    selectorListe.StatusLabelVisible = false;
                }

                selectorListe = value;

                if (selectorListe != null)
                {
                    selectorListe.Instance.DataGrid.DataSourceChanged += DataGrid_DataSourceChanged;
                    selectorListe.FilterChanged += selectorListe_FilterChanged;
                    selectorListe.StatusLabelVisible = true;
                }
            }
        }

        public BasisListeSelector()
		{			
			InitializeComponent();
		}

        private void selectorListe_FilterChanged(object sender, EventArgs e)
        {
            RefreshFilter();
        }

        /// <summary>
        /// Rebuilds the filter schema from the grid's table. Example: with SpaltenNamen {"Datum",
        /// "#Auftrag"} and table columns Datum (DateTime), #Auftrag (int) and Name, the filter
        /// table gets Datum_von, Datum_bis and #Auftrag (string), and Name is dropped. Nothing
        /// happens while SpaltenNamen is null.
        /// </summary>
        private void DataGrid_DataSourceChanged(object sender, EventArgs e)
        {
            DataTable table = getTable();
            if (table != null && selectorListe.SpaltenNamen != null)
            {
                List<string> ColumnNames = new List<string>(selectorListe.SpaltenNamen);
                // Clone copies only the schema with no rows, which is why column types can still
                // be changed below.
                filterTable = table.Clone();

                foreach (DataColumn column in table.Columns)
                {
                    if (!ColumnNames.Contains(column.ColumnName))
                    {
                        // Spalte gar nicht anzeigen
                        filterTable.Columns.Remove(column.ColumnName);
                        continue;
                    }

                    DataColumn refColumn = filterTable.Columns[column.ColumnName];

                    if (filterTable.Columns[column.ColumnName].DataType == typeof(DateTime))
                    {
                        // Datum als Von-Bis Spalte
                        DataColumn bis = filterTable.Columns.Add(refColumn.ColumnName + "_bis", refColumn.DataType);
                        refColumn.ColumnName += "_von";
                        // Places the _bis column directly after the renamed _von column so the
                        // pair appears side by side.
                        bis.SetOrdinal(refColumn.Ordinal + 1);
                        continue;
                    }
                    else if (column.ColumnName.StartsWith("#"))
                    {
                        // # Zeichen im Spaltenname dient als Markierung für eine ID-Spalte
                        refColumn.DataType = typeof(string);

                        if (column.ColumnName == "#Auftrag")
                        {
                            refColumn.SetOrdinal(2);        // Layout anpassen
                        }
                    }
                }

                // One empty row, all DBNull, so an untouched filter produces no conditions and
                // matches every row.
                filterTable.Rows.Add(filterTable.NewRow());
                panelFilter.SetDataSource(filterTable);
            }
        }

        /// <summary>
        /// Builds a DataTable.Select expression from the filter row, with one condition per
        /// non-null column joined by AND. Example: Datum_von set to a date, #Auftrag "3,7" and Name
        /// "O'Neil" give [Datum]&gt;='&lt;short date&gt;' AND [#Auftrag] in (3,7) AND
        /// [Name]='O''Neil'. If every column is null, the result is an empty string.
        /// </summary>
        private string createRowFilter()
        {
            // Wert aus dem Control lesen
            foreach (Control con in panelFilter.Controls[0].Controls)
                if (con.DataBindings.Count > 0)
                    con.DataBindings[0].WriteValue();


            DataRow filterRow = filterTable.Rows[0];
            StringBuilder filter = new StringBuilder();

            foreach (DataColumn column in filterTable.Columns)
            {
                object value = filterRow[column];

                if (value is DBNull)
                    // nicht filtern
                    continue;

                if (filter.Length > 0)
                    // vorher ist ein Filter, also AND einfügen
                    filter.Append(" AND ");

                filter.Append("[");

                // Date columns are named X_von/X_bis in the filter table but X in the grid table,
                // so the suffix is stripped to hit the real column.
                if (value is DateTime)
                    filter.Append(column.ColumnName.Replace("_von", "").Replace("_bis", ""));
                else
                   filter.Append(column.ColumnName);

                filter.Append("]");

                if (value is DateTime)
                {
                    if (column.ColumnName.EndsWith("_von"))
                        filter.Append(">=");
                    else
                        filter.Append("<=");

                    DateTime date = (DateTime)value;
                    // Nur Datum betrachten
                    filter.Append("'");
                    filter.Append(date.ToShortDateString());
                    filter.Append("'");
                    continue;
                }

                else if (column.ColumnName.StartsWith("#"))
                {
                    // Extrawurst für IN-Bedingung, da immer ein Ungleichheitsfilter angenommen wird
                    filter.Append(" in (");
                    filter.Append(value);
                    filter.Append(")");
                    continue;
                }

                if (value is string)
                {
                    // Wenn String 
                    filter.Append("=");
                    filter.Append("'");
                    // Single quotes are doubled so the value stays inside the quoted literal.
                    filter.Append(((string)value).Replace("'", "''"));
                    filter.Append("'");
                }
                else
                {
                    // alles andere Standard
                    filter.Append("=");
                    // Other types are appended unquoted, as their default ToString text.
                    filter.Append(value);
                }
            }
            return filter.ToString();
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            setAuswahl(true);
        }

        private void buttonDeSelect_Click(object sender, EventArgs e)
        {
            setAuswahl(false);
        }

        /// <summary>
        /// Writes the given value into the Auswahl column of every row the grid marks as selected.
        /// Position i is used both for the grid's IsSelected query and for indexing its current
        /// DataView.
        /// </summary>
        private void setAuswahl(bool auswählen)
        {

            DataView dataView = selectorListe.Instance.DataGrid.CurrencyManager.List as DataView;
            for (int i = 0; i < dataView.Count; i++)
            {
                if (selectorListe.Instance.DataGrid.IsSelected(i))
                {
                    dataView[i]["Auswahl"] = auswählen;
                }
            }
        }

        private DataTable getTable()
        {
            // Table selber holen kann Nothing bringen, da in der Basisliste DateGrid und DataView referenziert werden.
            DataTable table = selectorListe.Instance.DataGrid.DataSource as DataTable;
            if (table == null)
            {
                table = (selectorListe.Instance.DataGrid.DataSource as DataView).Table;
            }
            return table;
        }

        /// <summary>
        /// Selects in the grid exactly the rows matching the filter and unselects all others.
        /// Select runs on the whole table while the loop walks only the grid's current view, so
        /// rows outside the view are untouched. When nothing matches, the existing selection is
        /// left as it is and the status label is not refreshed.
        /// </summary>
        private void setSelection()
        {
            DataRow[] refRows = getTable().Select(createRowFilter());
            if (refRows.Length > 0)
            {
                List<DataRow> refRowList = new List<DataRow>();
                refRowList.AddRange(refRows);

                // Passende Zeilen auswählen, alle anderen abwählen (direkt über das DataGrid)
                DataView dataView = selectorListe.Instance.DataGrid.CurrencyManager.List as DataView;
                for (int i = 0; i < dataView.Count; i++)
                {
                    DataRowView rowView = dataView[i];
                    if (refRowList.Contains(rowView.Row))
                        this.selectorListe.Instance.DataGrid.Select(i);
                    else
                        this.selectorListe.Instance.DataGrid.UnSelect(i);
                }
                this.SelektorListe.RefreshStatusLabel();
            }
        }

        /// <summary>
        /// Narrows each filter control to the values left in the grid's current view; ToTable
        /// copies only the rows that the view shows. Only the children of the panel's first control
        /// are visited, and nothing happens while the grid has no view.
        /// </summary>
        public void RefreshFilter()
        {
            if (this.SelektorListe.Instance.DataGrid.DataView != null)
            {
                DataTable table =
                    this.SelektorListe.Instance.DataGrid.DataView.ToTable();

                foreach (Control control in panelFilter.Controls[0].Controls)
                {
                    refreshFilter(table, control);
                }
            }
        }

        private void setDateTimePicker(GBDateTimePicker dtPicker, DataTable table, string tableColumnName)
        {
            // Example: column Datum gives the format {0}(Datum), hence Min(Datum) and Max(Datum).
            // On a table with no rows Compute returns DBNull, so the picker keeps its previous
            // bounds.
            string minmax = "{0}" + string.Format("({0})", tableColumnName);
            string minquery = string.Format(minmax, "Min");

            object result = table.Compute(minquery, string.Empty);
            if (result is DateTime)
                dtPicker.Properties.MinValue = (DateTime)result;

            string maxquery = string.Format(minmax, "Max");
            result = table.Compute(maxquery, string.Empty);
            if (result is DateTime)
                dtPicker.Properties.MaxValue = (DateTime)result;
        }

        // Spalte wird im Moment nur beachtet wenn Typ DateTime | int
        private void refreshFilter(DataTable table, Control control)
        {
            // Spaces become underscores so the control name can be used as a column name below.
            string name = control.Name.Replace(' ', '_');
            // The _von and _bis suffixes have the same length, so cutting four characters yields
            // the grid column for either picker of a pair.
            if (control is GBDateTimePicker)
            {
                // Namensgebung Bsp: _Funktionsbeginn_von
                string columnName = name.Substring(0, name.Length - "_bis".Length);

                GBDateTimePicker dtpicker = (GBDateTimePicker)control;
                // Immer die selbe Spalte 
                setDateTimePicker(dtpicker, table, columnName);
            }
            else if (control is GBComboBox)
            {
                GBComboBox dropDown = (GBComboBox)control;

                // IN-Abfrage basteln, Spaltenname im Form ColumnName + ID
                string format = "{0}.ID IN ({1})";
                // Example: control name Auftrag reads column #Auftrag, and IDs 3 and 7 in the view
                // give the filter GBAuftrag.ID IN (3,7). With no IDs, -1 is used so the IN list is
                // never empty.
                string ids = getIDs(table, "#" + name);
                if (ids == string.Empty)
                    ids = "-1";
                dropDown.Filter = string.Format(format, "GB" + name, ids);
            }


        }

        /// <summary>
        /// Distinct values in first-seen order, joined with commas. A DBNull value is skipped.
        /// </summary>
        private string getIDs(DataTable table, string columnName)
        {
            List<string> ids = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                if (row[columnName] is DBNull)
                    continue;
                string id = row[columnName].ToString();
                if (!ids.Contains(id))
                    ids.Add(id);
            }
            return string.Join(",", ids.ToArray());
        }

        /// <summary>
        /// Runs for each control the filter panel creates. Combo boxes and date pickers are wired
        /// so that any value change reruns setSelection, and a label reading exactly "Auftrag:" is
        /// retitled through ml.ml_string(4522, "Abschnitt:").
        /// </summary>
        private void panelFilter_ColumnControlCreated(object sender, ControlEventArgs e)
        {
            if (e.Control is GBComboBox)
            {
                ((GBComboBox)e.Control).SelectedValueChanged += new EventHandler(BasisListeSelector_ValueChanged);
            }
            else if (e.Control is GBDateTimePicker)
            {
                ((GBDateTimePicker)e.Control).ValueChanged += new EventHandler(BasisListeSelector_ValueChanged);
            }
            else if (e.Control is GBLabel && e.Control.Text == "Auftrag:")
            {
                e.Control.Text = ml.ml_string(4522, "Abschnitt:");
            }
        }

        private void BasisListeSelector_ValueChanged(object sender, EventArgs e)
        {
            setSelection();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and texts come from the resource file via ApplyResources; the button
        /// clicks and panelFilter.ColumnControlCreated are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasisListeSelector));
            this.groupBox1 = new GBGroupBox();
            this.panelFilter = new VELVORA.GEObüro.Windows.Forms.CustomTableUniversal();
            this.panel2 = new VELVORA.Core.Forms.GBPanel();
            this.buttonDeSelect = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSelect = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelFilter);
            this.groupBox1.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // panelFilter
            // 
            resources.ApplyResources(this.panelFilter, "panelFilter");
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.ColumnControlCreated += new System.EventHandler<System.Windows.Forms.ControlEventArgs>(this.panelFilter_ColumnControlCreated);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonDeSelect);
            this.panel2.Controls.Add(this.buttonSelect);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // buttonDeSelect
            // 
            resources.ApplyResources(this.buttonDeSelect, "buttonDeSelect");
            this.buttonDeSelect.Name = "buttonDeSelect";
            this.buttonDeSelect.Click += new System.EventHandler(this.buttonDeSelect_Click);
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // BasisListeSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "BasisListeSelector";
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Contract for a list this selector can drive. Instance supplies the grid, SpaltenNamen
        /// names the grid columns offered as filters, and FilterChanged triggers RefreshFilter. The
        /// selector toggles StatusLabelVisible and calls RefreshStatusLabel after selecting.
        /// </summary>
        public interface ISelectorListe
        {
            event EventHandler FilterChanged;
            GBBasisListe Instance { get; }
            string[] SpaltenNamen { get; }
            bool StatusLabelVisible { get; set; }
            void RefreshStatusLabel();
        }
	}
}

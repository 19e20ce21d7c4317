/*
 * Provides data-bound "user data" editors that show one row of a table named "GB" plus a type
 * name, keyed by a "_#" key column. GBUserdaten loads the table schema once to build one input
 * control per column, then binds the row for a given element id, adding a new row when none exists
 * and the editor is writable. The subclasses fix the table and key: one narrows the loaded columns
 * to those configured for an order type, and one copies changed values from the shown address row
 * to other addresses' rows.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Controls.Winforms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    /// <summary>
    /// Abstract editor for one userdata row; tableName and columnName are fixed in the constructor
    /// and are used by every query built below.
    /// </summary>
    public abstract class GBUserdaten : GBUniversal {
        protected string tableName;
        protected string columnName;
        public override GBComboBox Navigator {
            get {
                return null;
            }
        }
        /// <summary>
        /// Column list put into the select; it only takes effect on the next SetSelect call.
        /// </summary>
        protected string Columns = "*";
        public GBUserdaten(string typ, string columnName) : base(typ) {
            tableName = "GB" + typ;
            this.columnName = "_#" + columnName;
            // In the designer no database access or control creation happens.
            if(Designer.DesignMode)
                return;
            DataTableDefaultValues.ResetValuesFor(tableName);
            EnableUmbruch = false;
            // Loads with key -1 so the table schema is there to build the controls before any
            // element is selected.
            SetSelect(null);
        }
        /// <summary>
        /// With null, runs the -1 query and builds the controls if the panel has none yet.
        /// Otherwise it queries by e.ElementId; if that id is null, the caller's arguments are
        /// passed on unchanged.
        /// </summary>
        public override void SetSelect(SelectEventArgs e) {
            string select = "select " + Columns + " from {0} where {1}={2}";
            if(e == null) {
                select = string.Format(select, tableName, columnName, -1);
                base.SetSelect(new SelectEventArgs(select));
                if(panel.Controls.Count == 0)
                    CreateControls(ds.Tables[0]);
            } else {
                string id = e.ElementId;
                select = String.Format(select, tableName, columnName, id);
                if(id != null)
                    e = new SelectEventArgs(select);
                base.SetSelect(e);
                // When a writable editor finds no row for the element, AddNew creates one whose
                // key column defaults to the element id, so saving links it to that element.
                if(!ReadOnly && ds.Tables[0].Rows.Count == 0) {
                    ds.Tables[0].Columns[columnName].DefaultValue = id;
                    _bm.AddNew();
                }
            }
            // Lets rows exist before a key is assigned, for example before SetID is called.
            ds.Tables[0].Columns[columnName].AllowDBNull = true;
        }
        /// <summary>
        /// Writes the id into the key column of the row the binding manager currently points at; it
        /// does nothing if there is no binding manager.
        /// </summary>
        public void SetID(int id) {
            if(ExistBindingManager()) {
                ((DataRowView)_bm.Current)[columnName] = id;
            }
        }
        protected override System.Windows.Forms.Control[] CreateColumnControl(DataColumn col) {
            Control[] controls = base.CreateColumnControl(col);
            // Swaps the base TextBox for a GBComboBoxUserdaten, but only for string columns with a
            // finite MaxLength. The combo takes the TextBox's enabled state, name, tab index and
            // length limit, and its Text binding replaces the TextBox's.
            if(controls != null && controls.Length != 0 && controls[1] is TextBox && col.MaxLength < Int32.MaxValue && col.DataType == typeof(string)) {
                GBComboBoxUserdaten combo = new GBComboBoxUserdaten(col.ColumnName, Typ);
                combo.Enabled = controls[1].Enabled;
                combo.Name = controls[1].Name;
                combo.TabStop = combo.Enabled;
                combo.TabIndex = controls[1].TabIndex;
                combo.MaxLength = col.MaxLength;
                controls[1].DataBindings.Clear();
                combo.DataBindings.Add("Text", col.Table, col.ColumnName);
                controls[1] = combo;
                SetLabelHeight(controls[0], controls[1]);
                ((GBUniversalLabel)controls[0]).SettingsControl = combo;
            }
            return controls;
        }
        /// <summary>
        /// Erzeugt die Controls
        /// </summary>
        private void CreateControls(DataTable tab) {
            // Read-only mode sets any control's ReadOnly property by reflection, and disables
            // controls that have no such property.
            foreach(DataColumn col in tab.Columns) {
                Control[] controls = CreateColumnControl(col);
                if(controls != null) {
                    if(ReadOnly) {
                        foreach(Control ct in controls) {
                            PropertyInfo prop = ct.GetType().GetProperty("ReadOnly");
                            if(prop != null) {
                                prop.SetValue(ct, true, null);
                            } else
                                ct.Enabled = false;
                        }
                    }
                    panel.Controls.AddRange(controls);
                }
            }
            panel.Show();
            // Runs the resize logic once so the new controls are laid out.
            GBUniversal_Resize(null, null);
        }
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.SuspendLayout();
            // 
            // GBUserdaten
            // 
            this.Name = "GBUserdaten";
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.ResumeLayout(false);

        }
    }
    public class GBMitarbeiterUserdaten : GBUserdaten {
        public GBMitarbeiterUserdaten() : base("MitarbeiterUserdaten", "Mitarbeiter") { }
    }

    public class GBAuftragUserdaten : GBUserdaten {
        private List<string> tableColumns;
        /// <summary>
        /// Order types whose _Auftragsdaten column holds a comma-separated list of column names; it
        /// is read once when the control is built.
        /// </summary>
        readonly DataTable arten = new DataTable();
        public GBAuftragUserdaten() : base("AuftragUserdaten", "Auftrag") {
            if(!Designer.DesignMode)
                ReadAuftragsarten();
        }
        private void ReadAuftragsarten() {
            using(OleDbDataAdapter adaptAuftragsart = GBDB.Instance.CreateDataAdapter("select id, _Auftragsdaten from GBAuftragsart where _Auftragsdaten is not null"))
                adaptAuftragsart.Fill(arten);
        }
        /// <summary>
        /// The base load logic runs only when the control is inside a form.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            if(FindForm() != null) {
                base.OnLoad(e);
            }
        }
        /// <summary>
        /// Chooses the columns for the next SetSelect. An unknown type loads all columns; a known
        /// type loads the key column plus its configured columns that still exist. The command
        /// builder schema is refreshed so update commands match the new column set.
        /// </summary>
        public void SetAuftragsart(int art) {
            var auftragsArt= arten.Select("id=" + art);
            if(auftragsArt.Length == 0) {
                Columns = "*";
            } else {
                Columns = columnName;
                string spalten = GetSpaltenFromAuftragsart(auftragsArt);
                AddColumnsForAuftragsart(spalten);
            }

            commandBuilder?.RefreshSchema();
        }

        /// <summary>
        /// Example: "A,B,C," becomes "A,B,C", then "A],[B],[C". If only A and C exist, Columns
        /// becomes "_#Auftrag, [A],[C]".
        /// </summary>
        private void AddColumnsForAuftragsart(string spalten) {
            if(spalten == null || spalten.Length == 0)
                return;

            string spaltenCuted = RemoveLastComma(spalten);
            string spaltenMasked = MaskEveryColumnName(spaltenCuted);
            string spaltenText = RemoveDroppedColumns(spaltenMasked);
            if(spaltenText.Length != 0)
                Columns += ", [" + spaltenText + "]";
        }
        private string RemoveDroppedColumns(string spaltenMasked) {
            string[] columnNames = ExtractColumnNames(spaltenMasked);
            var existColumnNames = GetExistingColumnList(columnNames);
            var existColumnText = JoinColumns(existColumnNames);
            // If no configured column exists any more, this yields an empty string and nothing
            // is appended to Columns.
            return MaskEveryColumnName(existColumnText);
        }
        private string JoinColumns(List<string> existColumnNames) {
            return string.Join(",", existColumnNames);
        }
        /// <summary>
        /// Matching ignores case but keeps the spelling from the configuration.
        /// </summary>
        private List<string> GetExistingColumnList(string[] columnNames) {
            var existColumns = GetTableColumns();
            var existColumnNames = new List<string>();
            foreach(var columnName in columnNames) {
                if(existColumns.Contains(columnName, StringComparer.OrdinalIgnoreCase))
                    existColumnNames.Add(columnName);
            }

            return existColumnNames;
        }
        /// <summary>
        /// Reads the real column names once through a query with key -1 and caches them for the
        /// life of the control.
        /// </summary>
        private List<string> GetTableColumns() {
            if(tableColumns != null)
                return tableColumns;
            var dropColumnSql = @"
SELECT *
FROM " + tableName + @"
WHERE " + columnName + @" = -1;";
            using(DataTable dbColumns = new DataTable()) {
                using(OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(dropColumnSql)) {
                    adapter.Fill(dbColumns);
                    tableColumns = dbColumns.Columns.Cast<DataColumn>().Select(col => col.ColumnName).ToList();
                    return tableColumns;
                }
            }
        }
        /// <summary>
        /// Removes the outer brackets, then splits on "],[" into plain names, dropping empty
        /// entries.
        /// </summary>
        private string[] ExtractColumnNames(string spaltenMasked) {
            return GetSplittableMaskedColumns(spaltenMasked)
                    .Split(new string[] { "],[" }, StringSplitOptions.RemoveEmptyEntries);
        }



        private string GetSplittableMaskedColumns(string spaltenMasked) {
            return spaltenMasked.TrimEnd(']').TrimStart('[');
        }

        /// <summary>
        /// Collapses any existing "],[" to "," first, so already masked text is not bracketed
        /// twice.
        /// </summary>
        private string MaskEveryColumnName(string spaltenText) {
            return spaltenText.Replace("],[", ",").Replace(",", "],[");
        }

        private string RemoveLastComma(string spalten) {
            return spalten.TrimEnd(',');
        }

        /// <summary>
        /// Uses the first matching row; index 1 is the _Auftragsdaten column from the query in
        /// ReadAuftragsarten.
        /// </summary>
        private string GetSpaltenFromAuftragsart(DataRow[] rows) {
            return rows[0][1].ToString().Trim();
        }
    }
    public class GBAdresseUserdaten : GBUserdaten {
        public GBAdresseUserdaten() : base("AdresseUserdaten", "Adresse") { }
        /// <summary>
        /// Schreibt die geänderten Werte der ersten Zeile von ds in die Zeilen mit den angegebenen ids
        /// </summary>
        /// <param name="ids">ids der Adressen</param>
        public void SaveToSubAdresses(int[] ids) {
            if(ds.Tables[0].Rows.Count > 0) {
                string updateQuery = "select * from GBAdresseUserdaten where _#adresse IN ({0})";
                updateQuery = string.Format(updateQuery, GBDB.GetIdAuflistung(ids));
                DataTable updateData = new DataTable();
                using(OleDbDataAdapter adapt = GBDB.Instance.CreateDataAdapter(updateQuery,
                    (sender) => {
                        new CommandBuilder(sender, true, false);
                    })) {
                    adapt.Fill(updateData);
                    // After this loop idList holds only the ids that have no userdata row yet.
                    List<int> idList = new List<int>(ids);
                    DataRow newRow = ds.Tables[0].Rows[0];
                    foreach(DataRow row in updateData.Rows) {
                        idList.Remove((int)row["_#Adresse"]);
                    }
                    foreach(DataColumn c in ds.Tables[0].Columns) {
                        if(c.ColumnName == columnName)
                            continue;
                        object originalValue = DBNull.Value;
                        object currentValue = DBNull.Value;
                        // A newly added row has no original version, so each of its set fields
                        // counts as changed from DBNull.
                        if(newRow.HasVersion(DataRowVersion.Original))
                            originalValue = newRow[c, DataRowVersion.Original];
                        if(newRow.RowState != DataRowState.Deleted)
                            currentValue = newRow[c];
                        if(!originalValue.Equals(currentValue)) {
                            // A field filled for the first time also creates the missing rows,
                            // once for all later columns, because idList is cleared. The new rows
                            // have DBNull in the field, so the loop below fills them. Ortsteil is
                            // skipped in this case and is not copied.
                            if(originalValue == DBNull.Value) {
                                if(c.ColumnName == "Ortsteil")
                                    continue;
                                foreach(int id in idList) {
                                    DataRow newSubRow = updateData.NewRow();
                                    newSubRow["_#Adresse"] = id;
                                    updateData.Rows.Add(newSubRow);
                                }
                                idList.Clear();
                            }
                            // Example: changing "X" to "Y" updates sub-rows holding "X"; a sub-row
                            // holding "Z" keeps its own value.
                            foreach(DataRow dbRow in updateData.Rows) {
                                if(originalValue.Equals(dbRow[c.ColumnName])) {
                                    dbRow[c.ColumnName] = currentValue;
                                }
                            }
                        }
                    }
                    // Writes the changed and new rows through the command builder attached in the
                    // adapter callback.
                    adapt.Update(updateData);
                }
            }
        }
    }

}

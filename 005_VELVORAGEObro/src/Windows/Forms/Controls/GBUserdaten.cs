/*
 * Abstract editor for the user-defined extra columns of table "GB"+typ, linked to the owning
 * element through the column "_#"+columnName. Columns holds the select list: "*" for all columns,
 * null for none, or the link column followed by bracketed names that the repository confirms
 * exist. SetSelect builds a select on that list, lets the base class load and build, and on an
 * editable view adds a new row carrying the element id when none exists. CreateColumnControl swaps
 * plain string text boxes for a GBComboBoxUserdaten bound to the same column.
 * SetUserdatenRepository must be called before SetSpaltenReihenfolge, which reads the repository's
 * table columns and stored column parameter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public abstract class GBUserdaten : GBUniversal
    {
        protected string tableName;
        /// <summary>
        /// The link column name is prefixed with "_#", so a columnName of "Projekt" becomes
        /// "_#Projekt".
        /// </summary>
        protected string columnName;
        /// <summary>
        /// Source of the table's real column names and the stored column order;
        /// GetExistingColumnList and SetSpaltenReihenfolgeByParameter read it.
        /// </summary>
        private ZusätzlicheDatenParameterRepository userdatenRepository;

        private const string ShowNoControls = null;
        private const string ShowAllControls = "*";

        public override GBComboBox AuswahlComboBox
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Starts as "*", so every column is selected until SetSpaltenReihenfolge narrows the list.
        /// </summary>
        protected string Columns = ShowAllControls;

        public GBUserdaten(string typ, string columnName)
            : base(typ)
        {
            tableName = "GB" + typ;
            this.columnName = "_#" + columnName;

            //Die Designsicht soll weiterhin mit dem Default sein
            if (Designer.DesignMode)
            {
                // In design mode the constructor stops here, so the default values are not reset
                // and wrapping stays enabled.
                return;
            }

            // Outside design mode the table's defaults are reset and wrapping is turned off, so
            // all editors stack in a single column.
            DataTableDefaultValues.ResetValuesFor(tableName);
            EnableUmbruch = false;
        }

        public void SetUserdatenRepository(ZusätzlicheDatenParameterRepository repo)
        {
            this.userdatenRepository = repo;
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // A null Columns value means nothing is loaded and no controls are built.
            if (Columns == ShowNoControls)
            {
                return;
            }
            // With Columns "*", table "GBProjekt", link "_#Projekt" and id 5, this produces
            // "select * from GBProjekt where _#Projekt=5".
            var daselect = "select " + Columns + " from {0} where {1}={2}";
            if (e == null)
            {
                // Without arguments, id -1 is used, and controls are built through this class's
                // CreateControls when the panel is still empty.
                daselect = string.Format(daselect, tableName, this.columnName, -1);
                var newe = new SelectEventArgs(daselect);
                base.SetSelect(newe);

                if (panel.Controls.Count == 0)
                {
                    CreateControls(ds.Tables[0]);
                }
            }
            else
            {
                // A non-numeric id becomes -1. A null id leaves the arguments unchanged, so the
                // base receives the caller's own select.
                string id = e.ElementId;
                if (id != null) {
                    int elementId;
                    if (!int.TryParse(id, out elementId)) {
                        elementId = -1;
                    }
                    daselect = string.Format(daselect, tableName, this.columnName, elementId);
                    e = new SelectEventArgs(e, daselect);
                }
                base.SetSelect(e);

                if (ReadOnly == false) {
                    // If an editable view finds no row for the element, a new row is added whose
                    // link column defaults to the element id.
                    if (ds.Tables[0].Rows.Count == 0) {
                        ds.Tables[0].Columns[this.columnName].DefaultValue = id;
                        this._bm.AddNew();
                    }
                }
            }

            // The link column is always allowed to be null after a load.
            ds.Tables[0].Columns[this.columnName].AllowDBNull = true;
        }

        public void SetID(int id)
        {
            // Writes the id into the current row's link column, but only when a binding manager
            // exists.
            if (ExistBindingManager())
            {
                ((DataRowView)this._bm.Current)[columnName] = id;
            }
        }

        protected override Control[] CreateColumnControl(DataColumn col)
        {
            var ca = base.CreateColumnControl(col);
            // The base result is the label at index 0 and the editor at index 1. Only a text-box
            // editor on a string column below the MaxLength limit is replaced; for example,
            // MaxLength 50 gives a combo box with MaxLength 50.
            if (ca != null && ca.Length > 0) {
                var comboBoxControl = ca[1] as TextBox;
                //über ein MaxLength von int.MaxValue als TextBox soll einfach das GBComboBoxUserdaten nicht geladen werden
                if (comboBoxControl != null && col.MaxLength < int.MaxValue && col.DataType == typeof(string)) {
                    var comboBox = new GBComboBoxUserdaten(col.ColumnName, Typ);
                    comboBox.Enabled = ca[1].Enabled;
                    comboBox.Name = ca[1].Name;
                    comboBox.TabStop = comboBox.Enabled;
                    comboBox.TabIndex = ca[1].TabIndex;
                    comboBox.MaxLength = col.MaxLength;

                    // The text box's binding is removed and the combo box is bound to the same
                    // column through Text. The label's height and SettingsControl are then
                    // updated, so its default-value menu acts on the combo box.
                    ca[1].DataBindings.Clear();
                    comboBox.DataBindings.Add("Text", col.Table, col.ColumnName);

                    ca[1] = comboBox;
                    SetLabelHeight(ca[0], ca[1]);
                    ((GBUniversalLabel)ca[0]).SettingsControl = comboBox;
                }
            }
            return ca;
        }

        private void CreateControls(DataTable tab)
        {
            // Unlike fillControls, read-only mode also marks labels read-only or disables them.
            // The panel is then shown and laid out.
            foreach (DataColumn col in tab.Columns)
            {
                var controls = CreateColumnControl(col);
                if (controls != null) {
                    if (ReadOnly) {
                        foreach (Control ct in controls) {
                            var property = ct.GetType().GetProperty("ReadOnly");
                            if (property != null) {
                                property.SetValue(ct, true, null);
                            }
                            else {
                                ct.Enabled = false;
                            }
                        }
                    }
                    panel.Controls.AddRange(controls);
                }
            }
            panel.Show();
            GBUniversal_Resize(null, null);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.SuspendLayout();
            // 
            // GBUserdaten
            // 
            this.Name = "GBUserdaten";
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.ResumeLayout(false);
        }

        private bool ExistsColumnsFromReihenfolge(string reihenfolge)
        {
            // Returns true when at least one comma-separated name, with spaces turned into
            // underscores, matches a repository column ignoring case. For example, "Bau Jahr,Foo"
            // is checked as "Bau_Jahr" and "Foo".
            if (string.IsNullOrWhiteSpace(reihenfolge))
            {
                return false;
            }

            string[] separatedColumnNames = ReplaceSpacesWithUnderscores(reihenfolge).Split(
                new char[] { ',' },
                StringSplitOptions.RemoveEmptyEntries);
            var columns = GetExistingColumnList(separatedColumnNames);
            return columns.Count > 0;
        }

        private void AddColumns(string spalten)
        {
            // For example, with Columns "_#Projekt" and spalten "Bau Jahr,Fläche," where only
            // Bau_Jahr exists, the text becomes "[Bau_Jahr],[Fläche]", is filtered to
            // "[Bau_Jahr]", and Columns ends as "_#Projekt,[Bau_Jahr]".
            if (IsSortierungreihenfolgeExists(spalten))
            {
                return;
            }

            string withoutLastComma = RemoveLastComma(spalten);
            string spaltenText = ReplaceSpacesWithUnderscores(withoutLastComma);
            string spaltenMasked = MaskEveryColumnName(spaltenText);
            string dropedColumns = RemoveDroppedColumns(spaltenMasked);
            Columns += string.IsNullOrWhiteSpace(dropedColumns) ? string.Empty : "," + dropedColumns;
        }

        private bool IsSortierungreihenfolgeExists(string spalten)
        {
            // Returns true for null or empty input, which makes AddColumns add nothing.
            return spalten == null || spalten.Length == 0;
        }

        private string RemoveLastComma(string spalten)
        {
            return spalten.TrimEnd(new char[] { ',' });
        }

        private string ReplaceSpacesWithUnderscores(string value)
        {
            return value.Replace(" ", "_");
        }

        private string MaskEveryColumnName(string spaltenText)
        {
            // Wraps each name in brackets: "a,b" becomes "[a],[b]".
            return "[" + spaltenText.Replace(",", "],[") + "]";
        }

        private string RemoveDroppedColumns(string spaltenMasked)
        {
            string[] columnNames = ExtractColumnNames(spaltenMasked);
            var existColumnNames = GetExistingColumnList(columnNames);
            string joinedColumns = JoinColumns(existColumnNames);//With Delemiter
            if (!string.IsNullOrWhiteSpace(joinedColumns))
            {
                return MaskEveryColumnName(joinedColumns);
            }
            return string.Empty;
        }

        private string[] ExtractColumnNames(string spaltenMasked)
        {
            return GetSplittableMaskedColumns(spaltenMasked)
                .Split(new string[] { "],[" }, StringSplitOptions.RemoveEmptyEntries);
        }

        private string GetSplittableMaskedColumns(string spaltenMasked)
        {
            // Strips only the outermost brackets, so splitting on "],[" recovers the plain names.
            return spaltenMasked.TrimEnd(new[] { ']' }).TrimStart(new[] { '[' });
        }

        private string JoinColumns(System.Collections.Generic.List<string> existColumnNames)
        {
            return string.Join(",", existColumnNames);
        }

        private System.Collections.Generic.List<string> GetExistingColumnList(string[] columnNames)
        {
            // Names are kept in the caller's order and spelling; the repository's spelling is used
            // only for the case-insensitive match. The repository must already be set.
            var tableColumns = this.userdatenRepository.TableColumns;
            var existingColumnList = new System.Collections.Generic.List<string>();
            foreach (var columnName in columnNames)
            {
                if (tableColumns.Any(tc => string.Equals(tc, columnName, StringComparison.OrdinalIgnoreCase)))
                {
                    existingColumnList.Add(columnName);
                    continue;
                }
            }
            return existingColumnList;
        }

        /// <summary>
        /// Setzt die Gezeigten Spalten bzw. ihre Reihenfolge
        /// </summary>
        /// <param name="reihenfolge">A String with every columnName separated by ,</param>
        public void SetSpaltenReihenfolge(string reihenfolge = null)
        {
            // If any listed column exists, the list itself sets the order; otherwise the stored
            // parameter or a fixed mapping decides. RefreshSchema then runs so the command builder
            // picks up the new column set.
            if(this.ExistsColumnsFromReihenfolge(reihenfolge))
            {
                this.SetSpaltenReihenfolgeBySortOrder(reihenfolge);
            }
            else
            {
                this.SetSpaltenReihenfolgeByParameter(reihenfolge);
            }
            RefreshSchema();
        }

        protected void RefreshSchema()
        {
            // Has no effect while no command builder exists.
            commandBuilder?.RefreshSchema();
        }

        private void SetSpaltenReihenfolgeByParameter(string reihenfolge)
        {
            string parameterValue = this.userdatenRepository.GetSpaltenNamen(this.typ);
            bool parameterExists = string.IsNullOrEmpty(parameterValue) == false;
            // The stored column names are used only when the caller passed null. Otherwise, or
            // when nothing is stored, null maps to "*", an empty string to no columns, and any
            // other text is used as the select list unchanged.
            if (parameterExists && reihenfolge == null)
            {
                SetSpaltenReihenfolgeBySortOrder(parameterValue);
            }else{
                Columns = GetColumnsFromReihenfolge(reihenfolge);
            }
        }

        private string GetColumnsFromReihenfolge(string reihenfolge){
            if (reihenfolge == null) {
                return ShowAllControls;
            }
            if (reihenfolge == string.Empty) {
                return ShowNoControls;
            } else
            {
                return reihenfolge;
            }
        }

        private void SetSpaltenReihenfolgeBySortOrder(string sordOrder)
        {
            // Columns is reset to the link column alone, so the link column always comes first,
            // before the sorted columns are appended.
            Columns = this.columnName;
            this.AddColumns(sordOrder);
        }
    }
}

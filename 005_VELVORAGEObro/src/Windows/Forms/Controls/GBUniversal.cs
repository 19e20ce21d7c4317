/*
 * Builds a data-entry form at runtime from the first table of the loaded dataset. Each column gets
 * an editor from GBEditorFactory and a GBUniversalLabel, and the two are added to the panel as a
 * label/editor pair. SetSelect loads data through the base class; when the panel is empty it names
 * the table and calls createControls, which disposes old children, runs fillControls and then lays
 * out through GBUniversal_Resize. Layout walks the panel children in order, can wrap them into
 * columns half the panel wide, and stretches text boxes, combo boxes and date pickers to fill the
 * column. IsSameSelect disposes the dataset and every control when the select changes, so the next
 * SetSelect rebuilds the form. SetDefaultValues pre-fills search editors, and WriteReport renders
 * the controls into a report table.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Suche.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBUniversal : GBObjekt
    {
        protected Core.Forms.GBPanel panel;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Column names listed here get no label or editor in CreateColumnControl; the two-argument
        /// constructor adds "#Nebenkosten".
        /// </summary>
        protected ArrayList hideColumnList = new ArrayList();
        /// <summary>
        /// Typ returns this field only for an instance whose runtime type is exactly GBUniversal;
        /// subclasses derive their type from the class name instead.
        /// </summary>
        protected string typ;
        /// <summary>
        /// When false, SetSelect passes the base the id "-1" instead of the requested element,
        /// while keeping the element type.
        /// </summary>
        private bool loadData = true;
        private GBEditorFactory editorFactory = new GBEditorFactory();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                // The panel is disposed here together with the editors and labels it still holds.
                panel.Dispose();
            }
            base.Dispose(disposing);
        }

        // Zeichenabstand von dem außen
        protected int rand = 8;

        // Abstand zwischen den Zeilen
        protected int zeilenabstand = 4;

        // Breite des Labels
        protected int labelwidth = 100;

        /// <summary>
        /// When true, the layout starts a new column once the next control would pass the bottom of
        /// the panel.
        /// </summary>
        private bool enableUmbruch = true;

        public override string Typ
        {
            get
            {
                // Subclasses drop the first two characters of their class name, so GBUserdaten
                // yields "Userdaten".
                if (GetType() == typeof(GBUniversal)) {
                    return typ;
                }
                return this.GetType().Name.Substring(2);
            }
        }

        [DefaultValue(100)]
        public int LabelWidth
        {
            // Write-only; it affects only labels created afterwards and the next layout pass.
            set { labelwidth = value; }
        }

        public DataRow DataRow
        {
            get
            {
                // Returns the first row of the first table, or null only while no dataset is
                // loaded.
                if (ds != null) {
                    return ds.Tables[0].Rows[0];
                }
                return null;
            }
        }

        public GBUniversal()
            : this(null)
        {
        }

        public GBUniversal(string typ)
        {
            InitializeComponent();
            this.typ = typ;
        }

        public GBUniversal(string typ, bool selectable)
            : this(typ)
        {
            // A non-selectable instance never loads the requested element and always hides the
            // "#Nebenkosten" column.
            this.loadData = selectable;
            hideColumnList.Add("#Nebenkosten");
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBUniversal));
            this.panel = new VELVORA.Core.Forms.GBPanel();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            resources.ApplyResources(this.panel, "panel");
            this.panel.Name = "panel";
            this.panel.Resize += new System.EventHandler(this.GBUniversal_Resize);
            // 
            // GBUniversal
            // 
            this.Controls.Add(this.panel);
            this.Name = "GBUniversal";
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.ResumeLayout(false);
        }

        [DefaultValue(true)]
        public bool EnableUmbruch
        {
            get
            {
                return enableUmbruch;
            }
            set
            {
                enableUmbruch = value;
            }
        }

        public override bool HasChanges()
        {
            // A missing table, or one with at most one column such as a bare selection result,
            // never reports changes. Otherwise the decision is left to the base class.
            var dataTable = GetCurrentDataTable();
            if (dataTable == null)
            {
                return false;
            }
            // Auswahl
            if (dataTable.Columns.Count <= 1)
            {
                return false;
            }
            return base.HasChanges();
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // With loading disabled, only the element type is kept and the id becomes "-1".
            if (e.ElementTyp != null && loadData == false) {
                base.SetSelect(new SelectEventArgs(e.ElementTyp, "-1"));
            }
            else {
                base.SetSelect(e);
            }

            // Controls are built only while the panel is empty; IsSameSelect empties it whenever
            // the select changes, so a new select triggers a rebuild.
            if (panel.Controls.Count == 0) {
                // The table name is set before the controls are built from the table.
                TrySetDataTableTableName(e);
                createControls();
                // The extra layout pass runs only once the control sits on a VELVORAForm, since
                // createControls has already laid out once.
                if (this.FindForm() is VELVORAForm) {
                    rearrangeControls();
                }
            }
        }

        private void TrySetDataTableTableName(SelectEventArgs e)
        {
            // Without an element type no name is set and the table keeps its current name.
            var tableName = GetTableName(e);
            if (!string.IsNullOrEmpty(tableName)) {
                GetCurrentDataTable().TableName = tableName;
            }
        }

        private string GetTableName(SelectEventArgs e)
        {
            if (e.ElementTyp == null) {
                return null;
            }
            // Adds a "GB" prefix unless it is already there: "Projekt" becomes "GBProjekt", and
            // "GBProjekt" stays unchanged.
            if (e.ElementTyp.StartsWith("GB")) {
                return e.ElementTyp;
            } else {
                return "GB" + e.ElementTyp;
            }
        }

        /// <summary>
        /// Erwartet wird eine 2-dimensionales Array mit den Columnnamen(wie in der DB) und dem Wert
        /// </summary>
        public void SetDefaultValues(SelectEventArgs e)
        {
            // Only SuchSelectEventArgs carry default values; each entry is an array holding the
            // column name at index 0 and the value at index 1.
            var suchBeding = e as SuchSelectEventArgs;
            if (suchBeding == null) {
                return;
            }
            if (suchBeding.DefaultValues == null) {
                return;
            }
            if (suchBeding.DefaultValues.Length == 0) {
                return;
            }
            foreach (object[] items in suchBeding.DefaultValues) {
                string columnname = items[0].ToString();
                object value = items[1];

                // The column is looked up in the first table, and its editor is found under the
                // name the factory gives it.
                DataColumn col = ds.Tables[0].Columns[columnname];

                Control c = FindControlByColumn(col);
                {
                    var textbox = c as TextBox;
                    if (textbox != null) {
                        // A value that is not a string leaves the text box empty.
                        textbox.Text = value as string;
                        SetCompareToEqual(c);
                        continue;
                    }
                }
                {
                    var cb = c as GBComboBox;
                    if (cb != null) {
                        // An int is used as is, and a string is parsed, so "12" becomes 12.
                        // Anything else, or an unparsable string, selects -1.
                        int selectValue = -1;
                        if (value is int) {
                            var finalValue = (int)value;
                            selectValue = finalValue;
                        }
                        else {
                            var finalValue = value as string;
                            if (finalValue != null && int.TryParse(finalValue, out var finalValue1)) {
                                selectValue = finalValue1;
                            }
                        }
                        // The list is loaded with the chosen value first, and only then is that
                        // value selected.
                        cb.LoadComboList(selectValue);
                        cb.SelectedValue = selectValue;
                        SetCompareToEqual(c);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// The editor's parent must be a SuchPanel, because the cast throws otherwise; its operator
        /// combobox is set to GLEICH.
        /// </summary>
        private void SetCompareToEqual(Control control)
        {
            ((SuchPanel)control.Parent).Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.GLEICH;
        }

        protected override bool IsSameSelect(string select, string daSelect)
        {
            // When the base reports a different select, the dataset, the current element and all
            // panel children are discarded, which leaves the panel empty for the next SetSelect.
            var isSameValue = base.IsSameSelect(select, daSelect);
            if (isSameValue == false) {
                if (ds != null) {
                    ds.Dispose();
                }
                ds = null;
                _currentelem = null;

                panel.SuspendLayout();
                // The children are copied to an array before Clear, so they can be disposed after
                // the panel's own collection has been emptied.
                Control[] ca = new Control[panel.Controls.Count];
                panel.Controls.CopyTo(ca, 0);
                panel.Controls.Clear();

                foreach (Control c in ca)
                {
                    c.Dispose();
                }
                panel.ResumeLayout();
            }
            return isSameValue;
        }

        protected void createControls()
        {
            // Requires ds to be loaded; the form is built from its first table only.
            DataTable tab = ds.Tables[0];
            try
            {
                // Drawing and layout are resumed in the finally block, so an exception in
                // fillControls does not leave the control frozen.
                SuspendDrawing();
                panel.SuspendLayout();
                Control[] ca = new Control[panel.Controls.Count];
                panel.Controls.CopyTo(ca, 0);
                panel.Controls.Clear();

                foreach (Control c in ca)
                {
                    c.Dispose();
                }
                fillControls(tab);
                rearrangeControls();
            }
            finally
            {
                panel?.ResumeLayout();
                ResumeDrawing();
            }
        }

        protected virtual void rearrangeControls()
        {
            // Layout reuses the resize handler, so a rebuild and a panel resize place controls the
            // same way.
            GBUniversal_Resize(null, null);
        }

        protected virtual void fillControls(DataTable tab)
        {
            foreach (DataColumn col in tab.Columns)
            {
                Control[] c = CreateColumnControl(col);
                if (c != null)
                {
                    // In read-only mode labels are skipped. Any other control that has a ReadOnly
                    // property gets it set to true through reflection, and controls without one
                    // are disabled.
                    if (ReadOnly || col.ReadOnly)
                    {
                        foreach (Control ct in c)
                        {
                            if (ct is Label || ct is DevExpress.XtraEditors.LabelControl)
                            {
                                continue;
                            }
                            var property = ct.GetType().GetProperty("ReadOnly");
                            if (property != null)
                            {
                                property.SetValue(ct, true, null);
                            }
                            else
                            {
                                ct.Enabled = false;
                            }
                        }
                    }
                    // Adding the pair in order keeps each label directly before its editor, which
                    // the layout relies on.
                    panel.Controls.AddRange(c);
                }
            }
        }

        protected Control FindControlByColumn(DataColumn col)
        {
            // Uses the same naming rule as the factory, searches nested controls and returns the
            // first match, or null.
            var controlname = this.editorFactory.GetControlName(col);
            return FindInsidePanel(panel, controlname);
        }

        protected Control FindInsidePanel(Control panel, string name)
        {
            return panel.Controls.Find(name, true).FirstOrDefault();
        }

        protected virtual Control[] CreateColumnControl(DataColumn col)
        {
            // Hidden columns return null, so fillControls adds nothing for them.
            if (hideColumnList.Contains(col.ColumnName) == false)
            {
                Control edit = editorFactory.CreateColumnControl(col, ReadOnly, Combo_Click);
                if (edit != null)
                {
                    edit.TabStop = edit.Enabled;
                    edit.TabIndex = panel.Controls.Count + 1; //Das Label ist auch mit dabei, daher das +1
                    // The caption comes from the column-name resources, looked up by the
                    // upper-cased editor name. If none is found, underscores become spaces, so
                    // "Plan_Nr" is shown as "Plan Nr:".
                    string caption = GBBasisListe.ColumnNameResourceManager.GetString(edit.Name.ToUpper());
                    if (caption == null)
                    {
                        caption = edit.Name.Replace("_", " ");
                    }
                    GBUniversalLabel label = new GBUniversalLabel();
                    label.Text = caption + ":";
                    label.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
                    // Multi-line editors get a top-aligned label; all others are centred
                    // vertically.
                    label.TextAlign = edit is GBMultiLineTextBox ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft;
                    label.Name = edit.Name + "Label";
                    SetLabelHeight(label, edit);
                    Size bestSize = label.CalcBestSize();
                    // A label whose text needs 130 pixels becomes 130 wide; shorter text still
                    // gets the labelwidth minimum.
                    label.Width = Math.Max(labelwidth, bestSize.Width);
                    // Links the label to its editor so that its context menu can store a default
                    // value for that editor.
                    label.SettingsControl = edit;
                    return new[] { label, edit };
                }
            }
            return null;
        }

        protected void SetLabelHeight(Control label, Control c)
        {
            label.Height = c.Height + zeilenabstand;
        }

        /// <summary>
        /// Labels take the current ypos without advancing it, and each editor then moves ypos down
        /// by its height plus zeilenabstand. For example, with rand 8 and 20-pixel editors in a
        /// 300-pixel panel, editors start at 8, 32, 56 and so on. At 272, 272 + 30 exceeds 300, so
        /// the next control wraps to a new column half the panel width to the right.
        /// </summary>
        protected void GBUniversal_Resize(object sender, EventArgs e)
        {
            //Mit Umbruch
            int ypos = this.rand;
            int xpos = this.rand;
            int zeilen = 1;

            panel.SuspendLayout();
            panel.AutoScroll = true;
            for (int i = 0; i < this.panel.Controls.Count; i++)
            {
                Control c = this.panel.Controls[i];
                if (enableUmbruch)
                {
                    if (ypos + c.Height + 10 > this.panel.Height)
                    {
                        ypos = rand;
                        xpos += this.panel.Width / 2;
                        zeilen++;
                    }
                }

                if (c is GBLabel)
                {
                    c.Top = ypos - zeilenabstand / 2;
                    c.Left = xpos;
                    // The widened labelwidth also stays in effect for all later layout passes.
                    labelwidth = Math.Max(labelwidth, c.Width);
                }
                else
                {
                    c.Top = ypos;
                    c.Left = xpos + labelwidth;
                    ypos += c.Height + zeilenabstand;
                }
            }
            // Die Tab Indexe setzen
            int nummer = 0;
            // zeilen counts columns here. For example, a 600-pixel panel with one column and
            // labelwidth 100 gives 600 - 100 - 16 = 484, or 464 when wrapping is off.
            int width = (this.panel.Width / zeilen) - labelwidth - 2 * rand;
            if (!enableUmbruch)
            {
                width -= 20;
            }
            foreach (Control c in this.panel.Controls)
            {
                // Tab order is renumbered in child order, replacing the TabIndex that
                // CreateColumnControl assigned.
                c.TabIndex = nummer++;
                if (c is TextBox || c is ComboBox || c is GBDateTimePicker)
                {
                    if (c.Width != width)
                    {
                        c.Width = width;
                    }
                }
            }
            panel.ResumeLayout();
        }

        public Control GetControl(string s)
        {
            // Searches only direct children of the panel, by exact name.
            foreach (Control c in this.panel.Controls)
            {
                if (c.Name == s)
                {
                    return c;
                }
            }
            return null;
        }

        public void InsertControl(int index, Control c)
        {
            // Inserts a label, captioned with the control's name, at child position index*2 and
            // the control at index*2+1, which keeps the label/editor pairing. Layout is not redone
            // here.
            var l = new GBLabel();
            l.Text = c.Name + ":";
            l.Height = c.Height;
            l.Width = labelwidth;
            panel.Controls.Add(l);
            panel.Controls.SetChildIndex(l, index * 2);
            panel.Controls.Add(c);
            panel.Controls.SetChildIndex(c, index * 2 + 1);
        }

        public override bool WriteReport(ReportWriter rp)
        {
         // The controls are written inside a table tag before the base class writes its own part.
         rp.OpenTag("table");
         WriteControl (this, rp);
         rp.CloseTag();
         return base.WriteReport (rp);
        }

        public void WriteControl(Control c , ReportWriter rp)
        {
          // Date pickers are skipped together with their children. GBBasisListe children are
          // written as their data grid; every other child is written as a pair and then searched
          // recursively.
          if (c is GBDateTimePicker) return;
          foreach (Control ct in c.Controls )
          {
            if (ct is GBBasisListe )
            {
              rp.Write ((SelectableDataGrid)((GBBasisListe)ct).DataGrid );
            }
            else
            {
              rp.WritePaar (ct, false);
              if (ct.Controls.Count > 0) WriteControl(ct, rp);
            }
          }
        }
    }
}

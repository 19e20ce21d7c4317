/*
 * Implements a control that adds, changes and drops extra columns on the database table passed to
 * its constructor. The upper group of fields collects a column name, data type, length,
 * nullability and default value. SaveChanges checks these, builds an ALTER TABLE … ADD statement,
 * runs it, then runs a default-value insert and resets the cached defaults for the table. The
 * nested grid lists the table's current columns from sp_columns and hides the primary-key column.
 * Its context menu changes nullability and default constraints by calling back into the outer
 * control's MaskValue and CreateAlterTableCommandText. Both parts share the `types` array, which
 * the grid searches by SQL type name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using GBmlmngr = VELVORA.GEObüro.ML.ml;
using queries = VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBZusätzlichedaten : GBControl
    {
        private GBTextBox Spaltenname;
        private BaseComboBox cboDatentyp;
        private GBCheckBox chkNULL;
        private GBIntegerTextBox txtLänge;
        private GBTextBox txtStandard;
        /// <summary>
        /// Grid of existing columns; the constructor gives it the table, the primary-key column and
        /// a back reference after InitializeComponent has run.
        /// </summary>
        private AuftragUserdatenListe listeSpalten;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Target table name, concatenated directly into every SQL statement built here and in the
        /// nested grid.
        /// </summary>
        private string tableName;
        /// <summary>
        /// Only passed on to the default-value insert query; no other code here reads it.
        /// </summary>
        private string fkTableName;
        private string pkColumnName;
        private DevExpress.XtraLayout.LayoutControl GBControllayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup groupBox2item;
        private DevExpress.XtraLayout.LayoutControlItem GBBasisListeitem;
        private DevExpress.XtraLayout.LayoutControlGroup groupBox1item;
        private DevExpress.XtraLayout.LayoutControlItem txtStandarditem;
        private DevExpress.XtraLayout.LayoutControlItem txtLängeitem;
        private DevExpress.XtraLayout.LayoutControlItem chkNULLitem;
        private DevExpress.XtraLayout.LayoutControlItem cboDatentypitem;
        private DevExpress.XtraLayout.LayoutControlItem Spaltennameitem;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        /// <summary>
        /// Inserted before "kriterium" in the delete confirmation text.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// The grid properties must be set after InitializeComponent, because the designer code
        /// sets TableName, PkColumnName and Zusätzlichedaten to null. initDataTypeCombo also needs
        /// cboDatentyp to exist.
        /// </summary>
        public GBZusätzlichedaten(string tableName, string fkTableName, string pkColumnName, string name)
        {
            this.tableName = tableName;
            this.fkTableName = fkTableName;
            this.pkColumnName = pkColumnName;
            this.name = name;
            InitializeComponent();
            deleteable = true;

            initDataTypeCombo();

            listeSpalten.TableName = this.tableName;
            listeSpalten.PkColumnName = this.pkColumnName;
            listeSpalten.Zusätzlichedaten = this;
            // Reloads the column list every time the event fires, whatever the new ready state is.
            this.ReadyForLoadingChanged += new EventHandler((_, __) =>
            {
                SetSelect(null);
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Group one holds the five input fields and group two holds the grid. txtLänge starts
        /// read-only and chkNULL starts checked, so a new column allows NULL by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBZusätzlichedaten));
            this.txtStandard = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.txtLänge = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
            this.chkNULL = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.cboDatentyp = new VELVORA.Core.Forms.Controls.BaseComboBox();
            this.Spaltenname = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.listeSpalten = new VELVORA.GEObüro.Windows.Forms.Controls.GBZusätzlichedaten.AuftragUserdatenListe();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            this.GBControllayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.groupBox2item = new DevExpress.XtraLayout.LayoutControlGroup();
            this.groupBox1item = new DevExpress.XtraLayout.LayoutControlGroup();
            this.GBBasisListeitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.txtStandarditem = new DevExpress.XtraLayout.LayoutControlItem();
            this.txtLängeitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.chkNULLitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cboDatentypitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.Spaltennameitem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.chkNULL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControllayoutControl1ConvertedLayout)).BeginInit();
            this.GBControllayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBBasisListeitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStandarditem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLängeitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNULLitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDatentypitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Spaltennameitem)).BeginInit();
            this.SuspendLayout();
            // 
            // txtStandard
            // 
            resources.ApplyResources(this.txtStandard, "txtStandard");
            this.txtStandard.Name = "txtStandard";
            this.txtStandard.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // txtLänge
            // 
            resources.ApplyResources(this.txtLänge, "txtLänge");
            this.txtLänge.Name = "txtLänge";
            this.txtLänge.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.txtLänge.ReadOnly = true;
            // 
            // chkNULL
            // 
            this.chkNULL.Checked = true;
            resources.ApplyResources(this.chkNULL, "chkNULL");
            this.chkNULL.Name = "chkNULL";
            this.chkNULL.Properties.Caption = resources.GetString("chkNULL.Properties.Caption");
            this.chkNULL.Properties.ValueGrayed = false;
            this.chkNULL.StyleController = this.GBControllayoutControl1ConvertedLayout;
            this.chkNULL.ThreeState = false;
            this.chkNULL.UseVisualStyleBackColor = false;
            this.chkNULL.CheckedChanged += new System.EventHandler(this.chkNULL_CheckedChanged);
            // 
            // cboDatentyp
            // 
            resources.ApplyResources(this.cboDatentyp, "cboDatentyp");
            this.cboDatentyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatentyp.Name = "cboDatentyp";
            this.cboDatentyp.SelectedIndexChanged += new System.EventHandler(this.cboDatentyp_SelectedIndexChanged);
            // 
            // Spaltenname
            // 
            resources.ApplyResources(this.Spaltenname, "Spaltenname");
            this.Spaltenname.Name = "Spaltenname";
            this.Spaltenname.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // listeSpalten
            // 
            resources.ApplyResources(this.listeSpalten, "listeSpalten");
            this.listeSpalten.DockManager = null;
            this.listeSpalten.EnableAnsichten = false;
            this.listeSpalten.ForceReadOnly = null;
            this.listeSpalten.Name = "listeSpalten";
            this.listeSpalten.PkColumnName = null;
            this.listeSpalten.ReadOnly = true;
            this.listeSpalten.SelectParameter = null;
            this.listeSpalten.StandardQuer = false;
            this.listeSpalten.TableName = null;
            this.listeSpalten.TrimbleAnalyticsGroupName = null;
            this.listeSpalten.Zusätzlichedaten = null;
            // 
            // GBControllayoutControl1ConvertedLayout
            // 
            this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.listeSpalten);
            this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.txtStandard);
            this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.txtLänge);
            this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.chkNULL);
            this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.cboDatentyp);
            this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.Spaltenname);
            resources.ApplyResources(this.GBControllayoutControl1ConvertedLayout, "GBControllayoutControl1ConvertedLayout");
            this.GBControllayoutControl1ConvertedLayout.Name = "GBControllayoutControl1ConvertedLayout";
            this.GBControllayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupBox2item,
            this.groupBox1item});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(371, 352);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // groupBox2item
            // 
            this.groupBox2item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.GBBasisListeitem});
            this.groupBox2item.Location = new System.Drawing.Point(0, 166);
            this.groupBox2item.Name = "groupBox2item";
            this.groupBox2item.Size = new System.Drawing.Size(351, 166);
            resources.ApplyResources(this.groupBox2item, "groupBox2item");
            // 
            // groupBox1item
            // 
            this.groupBox1item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.txtStandarditem,
            this.txtLängeitem,
            this.chkNULLitem,
            this.cboDatentypitem,
            this.Spaltennameitem});
            this.groupBox1item.Location = new System.Drawing.Point(0, 0);
            this.groupBox1item.Name = "groupBox1item";
            this.groupBox1item.Size = new System.Drawing.Size(351, 166);
            resources.ApplyResources(this.groupBox1item, "groupBox1item");
            // 
            // GBBasisListeitem
            // 
            this.GBBasisListeitem.Control = this.listeSpalten;
            this.GBBasisListeitem.Location = new System.Drawing.Point(0, 0);
            this.GBBasisListeitem.Name = "GBBasisListeitem";
            this.GBBasisListeitem.Size = new System.Drawing.Size(327, 121);
            this.GBBasisListeitem.TextSize = new System.Drawing.Size(0, 0);
            this.GBBasisListeitem.TextVisible = false;
            // 
            // txtStandarditem
            // 
            this.txtStandarditem.Control = this.txtStandard;
            this.txtStandarditem.Location = new System.Drawing.Point(0, 97);
            this.txtStandarditem.Name = "txtStandarditem";
            this.txtStandarditem.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.txtStandarditem, "txtStandarditem");
            this.txtStandarditem.TextLocation = DevExpress.Utils.Locations.Left;
            this.txtStandarditem.TextSize = new System.Drawing.Size(103, 13);
            // 
            // txtLängeitem
            // 
            this.txtLängeitem.Control = this.txtLänge;
            this.txtLängeitem.Location = new System.Drawing.Point(0, 49);
            this.txtLängeitem.Name = "txtLängeitem";
            this.txtLängeitem.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.txtLängeitem, "txtLängeitem");
            this.txtLängeitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.txtLängeitem.TextSize = new System.Drawing.Size(103, 13);
            // 
            // chkNULLitem
            // 
            this.chkNULLitem.Control = this.chkNULL;
            this.chkNULLitem.Location = new System.Drawing.Point(0, 73);
            this.chkNULLitem.Name = "chkNULLitem";
            this.chkNULLitem.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.chkNULLitem, "chkNULLitem");
            this.chkNULLitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.chkNULLitem.TextSize = new System.Drawing.Size(103, 13);
            // 
            // cboDatentypitem
            // 
            this.cboDatentypitem.Control = this.cboDatentyp;
            this.cboDatentypitem.Location = new System.Drawing.Point(0, 24);
            this.cboDatentypitem.Name = "cboDatentypitem";
            this.cboDatentypitem.Size = new System.Drawing.Size(327, 25);
            resources.ApplyResources(this.cboDatentypitem, "cboDatentypitem");
            this.cboDatentypitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.cboDatentypitem.TextSize = new System.Drawing.Size(103, 13);
            // 
            // Spaltennameitem
            // 
            this.Spaltennameitem.Control = this.Spaltenname;
            this.Spaltennameitem.Location = new System.Drawing.Point(0, 0);
            this.Spaltennameitem.Name = "Spaltennameitem";
            this.Spaltennameitem.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.Spaltennameitem, "Spaltennameitem");
            this.Spaltennameitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.Spaltennameitem.TextSize = new System.Drawing.Size(103, 13);
            // 
            // GBZusätzlichedaten
            // 
            this.Controls.Add(this.GBControllayoutControl1ConvertedLayout);
            this.Name = "GBZusätzlichedaten";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.chkNULL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControllayoutControl1ConvertedLayout)).EndInit();
            this.GBControllayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBBasisListeitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStandarditem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLängeitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNULLitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDatentypitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Spaltennameitem)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Builds the nine type descriptors. intDataType is captured inline because columns whose
        /// name starts with '#' are always created as int. Only varchar has a non-zero MaxLength,
        /// so it is the only type that enables the length box and gets "(n)" appended to its type
        /// name.
        /// </summary>
        private void initDataTypeCombo()
        {
            types = new[]
            {
                new GBDataType("bit", "Checkbox", false, 0, "0", ColumnDataType.Bool),
                intDataType = new GBDataType("int", "Ganzzahl", false, 0, "0", ColumnDataType.Zahl),
                new GBDataType("datetime", "Datum", false, 0, "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')", ColumnDataType.Datum),
                new GBDataType("smalldatetime", "Datum ohne Sekunden", false, 0, "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')", ColumnDataType.Datum),
                new GBDataType("money", GBmlmngr.ml_string(2317, "Währungswert"), false, 0, "0", ColumnDataType.Fließkomma),
                new GBDataType("real", "Zahl mit 7 Nachkommastellen", false, 0, "0", ColumnDataType.Fließkomma),
                new GBDataType("float", "Zahl mit 14 Nachkommastellen", false, 0, "0", ColumnDataType.Fließkomma),
                new GBDataType("varchar", GBmlmngr.ml_string(2320, "Text (begrenzt)"), true, 8000, "", ColumnDataType.Text),
                new GBDataType("text", GBmlmngr.ml_string(2321, "Text (unbegrenzt)"), true, 0, "", ColumnDataType.Text)
            };
            this.cboDatentyp.Items.AddRange(types);
            cboDatentyp.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDatentyp.MaxDropDownItems = types.Length;
            // Index 8 is "text", the last entry. Setting it raises
            // cboDatentyp_SelectedIndexChanged, which empties and locks txtLänge and checks
            // chkNULL because the index is not 0.
            cboDatentyp.SelectedIndex = 8;
        }

        /// <summary>
        /// Clears the input fields before the base class starts a new entry.
        /// </summary>
        protected override void Addnew()
        {
            ClearFields();
            base.Addnew();
        }

        /// <summary>
        /// Ignores the arguments and reloads the column grid.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            listeSpalten.SetSelect(null);
        }

        private void ClearFields()
        {
            Spaltenname.Text = null;
            txtStandard.Text = null;
            // An index of -1 raises SelectedIndexChanged with a null SelectedItem, which the
            // handler skips, so the length box keeps its previous read-only state.
            cboDatentyp.SelectedIndex = -1;
            txtLänge.Text = "";
            // Re-checking chkNULL raises chkNULL_CheckedChanged, which sets txtStandard back to
            // null.
            this.chkNULL.EditValue = true;
        }

        /// <summary>
        /// Returns true as soon as a check fails and shows the message on the name field; false
        /// comes only from the base class. Allowed characters are letters, digits, '_', ' ' and
        /// '#'. For example, "a-b" fails on '-', and "2Feld" passes the character loop but fails
        /// the digit test.
        /// </summary>
        public override bool CheckAll()
        {
            if (CheckNotEmpty(Spaltenname)) return true;

            var spaltenname = this.Spaltenname.Text.ToString();
            var mitZiffer = !string.IsNullOrEmpty(spaltenname) && char.IsDigit(spaltenname[0]);
            foreach (var c in spaltenname)
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == ' ' || c == '#'))
                {
                    ErrorMessage(Spaltenname, string.Format(GBmlmngr.ml_string(2322, "Zeichen '{0}' im Feldnamen ist nicht erlaubt"), c));
                    return true;
                }

            // Computed before the loop but reported after it, so an invalid character is reported
            // ahead of a leading digit.
            if (mitZiffer)
            {
                ErrorMessage(Spaltenname,
                    GBmlmngr.ml_string(2023, "Feldname darf nicht mit einer Zahl beginnen"));
                return true;
            }

            return base.CheckAll();
        }

        /// <summary>
        /// Does nothing when the name is blank. A '#' name is accepted even with no type selected,
        /// because its type is forced to int. The '#' test uses the raw text, while the statement
        /// uses GetSpaltenName.
        /// </summary>
        public override void SaveChanges()
        {
            if (!ExistSpaltenname())
            {
                return;
            }

            if (IsFremdschlüsssel(this.Spaltenname.Text.ToString()) || IsDatentypAusgewählt())
            {
                if (BenutzerBestätigtAnlegenDerSpalte())
                {
                    var columnName = GetSpaltenName();
                    var isNotNullCheck = IsNotNullCheck();
                    var defaultValue = GetDefaultValue();
                    var columnDataType = (GBDataType)cboDatentyp.SelectedItem;
                    // An empty length box gives null, which GetTypname uses only for varchar.
                    var length = txtLänge.TextLength > 0 ? txtLänge.Value.ToString() : null;
                    var sqlcode = CreateAlterTableCommandText(columnName, columnDataType, length, isNotNullCheck, defaultValue);

                    try
                    {
                        // The ALTER runs first. If it throws, the fields stay filled so the user
                        // can correct them. Once it succeeds the fields are cleared before the
                        // insert runs, so an insert failure leaves the new column in place with
                        // empty fields.
                        GBDB.Instance.ExecuteNonQuery(sqlcode);
                        ClearFields();
                        var sqlcode1 = CreateInsertDefaultValueCommandText();
                        GBDB.Instance.ExecuteNonQuery(sqlcode1);
                        DataTableDefaultValues.ResetValuesFor(tableName);
                    }
                    catch (Exception e)
                    {
                        ErrorMessage(GBmlmngr.ml_string(3946, "Es ist folgender Fehler aufgetreten:\n\n") + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the shared query builder with the table, foreign-key table and primary-key
        /// column names.
        /// </summary>
        private string CreateInsertDefaultValueCommandText()
        {
            return queries.ZusätzlicheDaten.CreateInsertDefaultValueCommandText(tableName, fkTableName, pkColumnName);
        }

        /// <summary>
        /// Example with add=true: "Notiz", varchar, length "50", not null and no default give
        /// "alter table T add [Notiz] varchar(50)". Then " not null " is added, def becomes
        /// varchar's "", and MaskValue turns it into "''", giving "… not null  default ''". For '#'
        /// columns the type is int, no NOT NULL is added and a default is used only if one was
        /// entered. With add=false (ALTER COLUMN), no default clause is ever added.
        /// </summary>
        private string CreateAlterTableCommandText(string spaltenName, GBDataType columnDataType, string länge, bool isNotNull, string def, bool add = true)
        {
            var isFremdschlüsssel = IsFremdschlüsssel(spaltenName);
            var dataType = GetDataTyp(isFremdschlüsssel, columnDataType);
            var typname = GetTypname(dataType, länge);
            var alterColumnCommand = add ? "add" : "ALTER COLUMN";
            var sqlcode = "alter table " + tableName + " " + alterColumnCommand + " [" + spaltenName + "] " + typname;
            if (!isFremdschlüsssel)
            {
                if (isNotNull)
                {
                    sqlcode += " not null ";
                    if (def == null && add)
                    {
                        def = dataType.DefaultValue;
                    }
                }
            }

            if (def != null && add)
            {
                var def1 = MaskValue(def, dataType);
                sqlcode = sqlcode + " default " + def1;
            }

            return sqlcode;
        }

        /// <summary>
        /// Strips the first and last character when the value starts with a quote or parenthesis,
        /// so "'abc'" becomes "abc" and "(0)" becomes "0". Only the start is tested; the last
        /// character is removed in either case.
        /// </summary>
        private string RemoveMaskValue(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            if (value.StartsWith("'") || value.StartsWith("("))
            {
                var length = value.Length - 2;
                return value.Substring(1, length);
            }
            return value;
        }

        /// <summary>
        /// String types not already quoted have inner quotes doubled and are wrapped in quotes, so
        /// O'Neil becomes 'O''Neil'. Date types are not strings: a value that parses with one of
        /// the four patterns is rewritten as a quoted "yyyyMMdd HH:mm:ss" literal; any other value
        /// only has its dots turned into slashes, so a CONVERT expression passes through unchanged.
        /// Float types turn "1,5" into "1.5". For bit, JA/J/YES/Y become 1 and NEIN/N/NO become 0,
        /// and other input stays upper-cased. Int values pass through unchanged.
        /// </summary>
        private string MaskValue(string defaultValue, GBDataType typ)
        {
            var formatString = typ.IsString && !defaultValue.StartsWith("'") ? "'{0}'" : "{0}";
            if (typ.IsString && !defaultValue.StartsWith("'"))
            {
                defaultValue = defaultValue.Replace("'", "''");
            }

            switch (typ.ColumnDataType)
            {
                case ColumnDataType.Datum:
                    DateTime datum;
                    if (DateTime.TryParseExact(defaultValue, new[] { "d.M.yyyy", "d.M.yyyy H:mm", "d.M.yyyy H:mm:ss", "yyyyMMdd HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out datum))
                        defaultValue = "'" + datum.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                    else
                        defaultValue = defaultValue.Replace(".", "/");
                    break;
                case ColumnDataType.Fließkomma:
                    defaultValue = defaultValue.Replace(",", ".");
                    break;
                case ColumnDataType.Bool:
                    defaultValue = defaultValue.ToUpper();
                    if (defaultValue == "JA" || defaultValue == "J" || defaultValue == "YES" || defaultValue == "Y")
                    {
                        defaultValue = "1";
                    }
                    else
                    {
                        if (defaultValue == "NEIN" || defaultValue == "N" || defaultValue == "NO")
                        {
                            defaultValue = "0";
                        }
                    }
                    break;
            }

            return string.Format(formatString, defaultValue);
        }

        /// <summary>
        /// Null while chkNULL is checked, because the checkbox handler then clears txtStandard, so
        /// a nullable column gets no default clause unless one was typed afterwards.
        /// </summary>
        private string GetDefaultValue()
        {
            return txtStandard.Text as string;
        }

        private bool BenutzerBestätigtAnlegenDerSpalte()
        {
            return ConfirmMessage(string.Format("Neues Kriterium '{0}' wirklich anlegen?", this.Spaltenname.Text));
        }

        private bool IsDatentypAusgewählt()
        {
            return cboDatentyp.SelectedItem != null;
        }

        private bool ExistSpaltenname()
        {
            return !string.IsNullOrWhiteSpace(this.Spaltenname.Text as string);
        }

        /// <summary>
        /// The checkbox means "allow empty field", so NOT NULL applies when it is not checked.
        /// </summary>
        private bool IsNotNullCheck()
        {
            return chkNULL.CheckState != CheckState.Checked;
        }

        /// <summary>
        /// Columns starting with '#' always use the int descriptor, whatever is selected.
        /// </summary>
        private GBDataType GetDataTyp(bool isFremdschlüsssel, GBDataType columnDataType)
        {
            return isFremdschlüsssel ? intDataType : columnDataType;
        }

        /// <summary>
        /// For example, varchar with "50" gives "varchar(50)"; every other type uses its bare name.
        /// </summary>
        private string GetTypname(GBDataType typ, string länge)
        {
            var typname = typ.Name;
            if (typ.MaxLength != 0)
                typname = typname + "(" + länge + ")";
            return typname;
        }
        /// <summary>
        /// Removes dots and turns spaces into underscores, so "Neue Spalte" becomes "Neue_Spalte";
        /// a leading '#' is kept.
        /// </summary>
        private string GetSpaltenName()
        {
            return this.Spaltenname.Text.ToString().Replace(".", "").Replace(' ', '_');
        }

        private bool IsFremdschlüsssel(string spaltenName)
        {
            return spaltenName.StartsWith("#");
        }

        /// <summary>
        /// Immutable descriptor for a selectable SQL type. ToString returns Beschreibung, so the
        /// combo box shows the description rather than the SQL name.
        /// </summary>
        private class GBDataType
        {
            public readonly string Name;
            public readonly string Beschreibung;
            public readonly int MaxLength;
            public readonly bool IsString;
            public readonly string DefaultValue;
            public readonly ColumnDataType ColumnDataType;

            public GBDataType(string name, string beschreibung, bool stringtyp, int maxlength, string defaultValue, ColumnDataType columnDataType)
            {
                Name = name;
                Beschreibung = beschreibung;
                MaxLength = maxlength;
                IsString = stringtyp;
                DefaultValue = defaultValue;
                ColumnDataType = columnDataType;
            }

            public override string ToString()
            {
                return Beschreibung;
            }
        }

        /// <summary>
        /// Set inside initDataTypeCombo; it is the same instance as the "int" entry in types.
        /// </summary>
        private GBDataType intDataType;

        /// <summary>
        /// Also read by the nested grid, which finds a column's descriptor by SQL name with Single.
        /// A column whose type is not one of the nine names therefore throws there.
        /// </summary>
        private GBDataType[] types;

        /// <summary>
        /// Works on the grid's current row and returns false when there is none or the user
        /// cancels.
        /// </summary>
        protected override bool Delete()
        {
            if (!(this.listeSpalten.DataGrid.CurrencyManager.Current is DataRowView currentRow)) return false;

            var spalte = currentRow["COLUMN_NAME"].ToString();
            if (!ConfirmMessage(string.Format(GBmlmngr.ml_string(2325, "Soll das {0}kriterium '{1}' wirklich gelöscht werden?"), name, spalte)))
                return false;
            try
            {
                var spalteLiteral = spalte.Replace("'", "''");
                var dt = new DataTable();
                // Collects every constraint bound to the column through the old system tables
                // sysobjects, sysconstraints and syscolumns. SQL Server does not drop a column
                // that still has, for example, a default constraint.
                var sql = "select c_obj.name as CONSTRAINT_NAME from sysobjects c_obj join sysobjects t_obj on c_obj.parent_obj=t_obj.id " +
                          " join sysconstraints con on c_obj.id=con.constid join syscolumns col on t_obj.id=col.id and con.colid=col.colid " +
                          "where t_obj.name='" + tableName + "' and col.name='" + spalteLiteral + "'";
                using (var oa = GBDB.Instance.CreateDataAdapter(sql))
                    oa.Fill(dt);

                // The constraints are dropped one by one before the column itself.
                foreach (DataRow dr in dt.Rows)
                {
                    sql = string.Format("alter table {0} drop constraint [" + dr[0] + "]", tableName);
                    GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
                }

                sql = string.Format("alter table {0} drop column [{1}];", tableName, spalte);
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
                // Removes "name," from _Auftragsdaten in every gbauftragsart row. Statements that
                // already ran stay applied if a later one throws; the catch only reports the error
                // and returns false.
                sql = "update gbauftragsart set _Auftragsdaten=replace(_Auftragsdaten,'" + spalteLiteral + ",', '')";
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ErrorMessage(GBmlmngr.ml_string(3946, "Es ist folgender Fehler aufgetreten:\n\n") + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only varchar enables the length box, with 50 preset. Every type except bit (index 0)
        /// checks "allow empty". Unchecking for bit raises chkNULL_CheckedChanged, which fills a
        /// default of "0" when none is set.
        /// </summary>
        private void cboDatentyp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var type = cboDatentyp.SelectedItem as GBDataType;
            if (type != null)
            {
                if (type.MaxLength == 0)
                {
                    this.txtLänge.ReadOnly = true;
                    this.txtLänge.Text = string.Empty;
                }
                else
                {
                    this.txtLänge.ReadOnly = false;
                    this.txtLänge.Text = 50;
                }
                chkNULL.Checked = cboDatentyp.SelectedIndex != 0;
            }
        }

        /// <summary>
        /// Read-only grid of the table's columns. Every context action reads and writes the grid's
        /// CurrentRow and uses the outer control's helpers through Zusätzlichedaten.
        /// </summary>
        private class AuftragUserdatenListe : GBBasisListe
        {
            private readonly IUserCommunicator userCommunicator;

            public GBZusätzlichedaten Zusätzlichedaten { get; set; }

            public string TableName { get; set; }

            public string PkColumnName { get; set; }

            public AuftragUserdatenListe()
            {
                #region Spaltenüberschriften und Parameter festlegen

                // In design mode the headers, the user communicator and the context menu are all
                // skipped.
                if (System.Windows.Forms.Designer.DesignMode) return;

                MappingHeaderTextHash.Add("COLUMN_NAME", GBmlmngr.ml_string(1118, "Name"));
                MappingHeaderTextHash.Add("TYPE_NAME", GBmlmngr.ml_string(1569, "Datentyp"));
                MappingHeaderTextHash.Add("PRECISION", GBmlmngr.ml_string(1736, "Länge"));
                MappingHeaderTextHash.Add("NULLABLE", GBmlmngr.ml_string(2327, "leeres Feld zulassen"));
                MappingHeaderTextHash.Add("COLUMN_DEF", GBmlmngr.ml_string(2328, "Standardwert"));

                ReadOnly = true;
                DataGrid.AllowNew = false;
                InternalDefaultView = true;

                #endregion
                userCommunicator = CoreFactory.CreateUserCommunicator();
                ActivateContextMenu();
            }

            /// <summary>
            /// A nullable column gets the "do not allow empty" item and a non-nullable one gets
            /// "allow empty". "Set default" is always offered, and "drop default" only when the row
            /// already has a default.
            /// </summary>
            protected override MenuItem[] CreateMenu(DataRow currentRow)
            {
                var mis = new List<MenuItem>(base.CreateMenu(currentRow));
                var cnMenuItem = IsColumnNullable() ? CreateMakeNotNullableContextMenu() : CreateMakeNullableContextMenu();
                mis.Add(cnMenuItem);

                var defaultMenuItem = CreateDefaultValueContextMenu();
                mis.Add(defaultMenuItem);

                if (ExistDefaultValue())
                {
                    var dropDefaultMenuItem = CreateDropDefaultValueContextMenu();
                    mis.Add(dropDefaultMenuItem);
                }

                return mis.ToArray();
            }

            private MenuItem CreateMakeNotNullableContextMenu()
            {
                // NOT NULL needs a default to fill existing NULLs: either the current one or one
                // entered now, stored without a reload. A null input result leaves the column
                // unchanged.
                return CreateContextMenu("leeres Feld nicht zulassen", null, (_, __) =>
                {
                    if (ExistDefaultValue() || SetStandardwert(false))
                    {
                        LeeresFeldNichtZulassen();
                        Requery();
                    }
                });
            }

            private MenuItem CreateMakeNullableContextMenu()
            {
                return CreateContextMenu("leeres Feld zulassen", null, (_, __) =>
                {
                    LeeresFeldZulassen();
                });
            }

            private MenuItem CreateDefaultValueContextMenu()
            {
                return CreateContextMenu("Standardwert setzen", null, (_, __) =>
                {
                    SetStandardwert();
                });
            }

            private MenuItem CreateDropDefaultValueContextMenu()
            {
                return CreateContextMenu("Standardwert löschen", null, (_, __) =>
                {
                    DropStandardwert();
                });
            }

            private void DropStandardwert()
            {
                var name = GetColumnName();
                var sql = queries.Constraint.Drop(queries.Constraint.ConstraintType.DEFAULT, TableName, name);
                ExecuteSql(name, sql);
                Requery();
            }

            /// <summary>
            /// A null result from the input dialog changes nothing and returns false. The caller
            /// uses false to stop the NOT NULL change.
            /// </summary>
            private bool SetStandardwert(bool requery = true)
            {
                var defaultValue = UserInputDefaultValue();
                if (defaultValue != null)
                {
                    SetStandardwert(defaultValue);
                    if (requery)
                        Requery();
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Drops any existing default and adds the new one in a single batch. COLUMN_DEF is
            /// updated in the form the server reports, wrapped in parentheses, so
            /// GetColumnDefaultValue and ExistDefaultValue see the new value before the next
            /// reload.
            /// </summary>
            private void SetStandardwert(string defaultValue)
            {
                var columnDataType = GetColumnDataType();
                var maskedDefaultValue = Zusätzlichedaten.MaskValue(defaultValue, columnDataType);
                var name = GetColumnName();
                var dropDefaultValueString = ExistDefaultValue() ? queries.Constraint.Drop(queries.Constraint.ConstraintType.DEFAULT, TableName, name) : string.Empty;
                var setValueString = Table.AddDefault(TableName, name, maskedDefaultValue);
                var sql = "\r\n" + dropDefaultValueString + "\r\n" + setValueString + "\r\n";
                ExecuteSql(name, sql);
                CurrentRow["COLUMN_DEF"] = "(" + maskedDefaultValue + ")";
            }

            /// <summary>
            /// Reports errors to the user without rethrowing, so callers go on to update CurrentRow
            /// and reload even after a failure.
            /// </summary>
            private void ExecuteSql(string columnName, string sql)
            {
                try
                {
                    GBDB.Instance.ExecuteNonQuery(sql);
                }
                catch (Exception e)
                {
                    userCommunicator.Error("Ändern eines zusätzlichen Datenfeldes", $"Beim Ändern des zusätzlichen Datenfeldes '{columnName}' trat ein Fehler auf.", e);
                }
            }

            private bool ExistDefaultValue()
            {
                return !string.IsNullOrEmpty(GetColumnDefaultValue());
            }

            /// <summary>
            /// Reads the bool NULLABLE column that SetSelect builds from sp_columns.
            /// </summary>
            private bool IsColumnNullable()
            {
                return (bool)CurrentRow["NULLABLE"];
            }

            /// <summary>
            /// The row flag must be set first, because AlterTable reads it to choose between NULL
            /// and NOT NULL.
            /// </summary>
            private void LeeresFeldZulassen()
            {
                CurrentRow["NULLABLE"] = true;
                AlterTable();
                Requery();
            }

            /// <summary>
            /// The row is changed only after the user agrees to fill existing NULLs with the
            /// default.
            /// </summary>
            private void LeeresFeldNichtZulassen()
            {
                var add = AskUserForAddDefaultValues();
                if (add)
                {
                    CurrentRow["NULLABLE"] = false;
                    AlterTable();
                    this.Requery();
                }
            }

            private string UserInputDefaultValue()
            {
                var defaultValue = GetColumnDefaultValueOrDefaultFromDataType();
                var columnName = GetColumnName();
                return userCommunicator.Input("Ändern eines zusätzlichen Datenfeldes", $"Standardwert für {columnName}:", defaultValue, false, false);
            }

            private bool AskUserForAddDefaultValues()
            {
                var defaultValue = GetColumnDefaultValueOrDefaultFromDataType();
                var columnName = GetColumnName();
                return userCommunicator.Question("Ändern eines zusätzlichen Datenfeldes", $"Mit diesem Vorgang werden die bisher undefinierte Werte des Feldes '{columnName}' auf '{defaultValue}' gesetzt.\n\nMöchten Sie fortfahren?");
            }

            private string GetColumnName()
            {
                return CurrentRow["COLUMN_NAME"].ToString();
            }

            private string GetColumnLänge()
            {
                return CurrentRow["PRECISION"].ToString();
            }

            /// <summary>
            /// Example for a non-nullable int "Menge" with no default: the type default "0" gives
            /// "UPDATE [T] SET [Menge]=0 where [Menge] is NULL;" followed by "alter table T ALTER
            /// COLUMN [Menge] int not null ". The UPDATE comes first so existing NULLs do not block
            /// the NOT NULL change. When the column is nullable, only the ALTER runs, without "not
            /// null".
            /// </summary>
            private void AlterTable()
            {
                var columnName = GetColumnName();
                var columnLength = GetColumnLänge();
                var defaultValue = GetColumnDefaultValueOrDefaultFromDataType();
                var columnDataType = GetColumnDataType();
                var maskedValue = Zusätzlichedaten.MaskValue(defaultValue, columnDataType);
                var isNullable = IsColumnNullable();
                var dafaultValueUpdateCommand = "\r\nUPDATE [" + TableName + "]\r\nSET [" + columnName + "]=" + maskedValue + "\r\nwhere [" + columnName + "] is NULL;\r\n";
                var alterColumnCommand = Zusätzlichedaten.CreateAlterTableCommandText(columnName, columnDataType, columnLength, !isNullable, defaultValue, false);
                var commandText = isNullable ? alterColumnCommand : dafaultValueUpdateCommand + " " + alterColumnCommand;
                ExecuteSql(columnName, commandText);
            }

            /// <summary>
            /// A server default such as "('abc')" loses its parentheses in GetColumnDefaultValue
            /// and its quotes here, giving "abc", which MaskValue can quote again. "((0))" becomes
            /// "(0)" and then "0".
            /// </summary>
            private string GetColumnDefaultValueOrDefaultFromDataType()
            {
                var defaultValue = GetColumnDefaultValue();
                if (string.IsNullOrEmpty(defaultValue))
                {
                    defaultValue = GetColumnDataType().DefaultValue;
                }

                return Zusätzlichedaten.RemoveMaskValue(defaultValue);
            }

            private GBDataType GetColumnDataType()
            {
                var typ = GetColumnTyp();
                return Zusätzlichedaten.types.Where(t => t.Name == typ).Single();
            }

            private string GetColumnTyp()
            {
                return CurrentRow["TYPE_NAME"].ToString();
            }
            /// <summary>
            /// COLUMN_DEF comes wrapped in parentheses, so one leading and one trailing character
            /// are removed. An empty value is returned unchanged.
            /// </summary>
            private string GetColumnDefaultValue()
            {
                var rawDefaultValue = CurrentRow["COLUMN_DEF"].ToString();
                if (string.IsNullOrEmpty(rawDefaultValue))
                {
                    return rawDefaultValue;
                }

                var interim = rawDefaultValue.Substring(1);
                return interim.Substring(0, interim.Length - 1);
            }

            /// <summary>
            /// Existing tables are cleared so the reload does not keep old results. sp_columns
            /// reports NULLABLE as a short, so that column is renamed to NULL and a bool NULLABLE
            /// is added, with 1 mapping to true. The row filter then hides the primary-key column.
            /// </summary>
            public override void SetSelect(SelectEventArgs e)
            {
                if (ds != null) ds.Tables.Clear();
                var sql = $"exec sp_columns @table_name= {TableName}";

                base.SetSelect(new SelectEventArgs(sql));
                InternalDefaultView = true;

                ds.Tables[0].Columns["NULLABLE"].ColumnName = "NULL";
                ds.Tables[0].Columns.Add("NULLABLE", typeof(bool));

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dr["NULLABLE"] = dr["NULL"].Equals((short)1);
                }

                if (DataGrid.CurrencyManager.List is DataView dataView)
                {
                    dataView.RowFilter = $"COLUMN_NAME <> '{PkColumnName}'";
                }
            }

            /// <summary>
            /// Only these five columns get a style and NULLABLE is drawn as a checkbox column;
            /// every other column, including the renamed NULL, gets null.
            /// </summary>
            protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
            {
                switch (c.ColumnName)
                {
                    case "COLUMN_NAME":
                    case "COLUMN_DEF":
                    case "TYPE_NAME":
                    case "PRECISION":
                        cs = base.CreateColumnStyle(c, cs);
                        break;
                    case "NULLABLE":
                        cs = base.CreateColumnStyle(c, new GBDataGridBoolColumn());
                        break;
                    default:
                        return null;
                }
                return cs;
            }
        }

        /// <summary>
        /// Category that decides how MaskValue rewrites a default value.
        /// </summary>
        public enum ColumnDataType
        {
            Datum = 0,
            Zahl,
            Fließkomma,
            Bool,
            Text
        }

        /// <summary>
        /// Reloads the column grid instead of reading the input fields again.
        /// </summary>
        protected override void Requery()
        {
            SetSelect(null);
        }

        /// <summary>
        /// When "allow empty" is unchecked and no default has been entered, a default is filled in:
        /// the CONVERT expression for smalldatetime, "0" for any other non-string type (datetime
        /// included), and "" for strings. A default the user typed is kept. Checking the box again
        /// clears the default.
        /// </summary>
        private void chkNULL_CheckedChanged(object sender, EventArgs e)
        {
            if (false.Equals(chkNULL.Checked))
            {
                var dataType = cboDatentyp.SelectedItem as GBDataType;
                if (txtStandard.Text == null && dataType != null)
                {
                    if (dataType.Name == "smalldatetime")
                    {
                        txtStandard.Text = "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')";
                        return;
                    }
                    else if (!dataType.IsString)
                    {
                        txtStandard.Text = "0";
                        return;
                    }

                    txtStandard.Text = string.Empty;
                    return;
                }
            }
            else
            {
                txtStandard.Text = null;
            }
        }
    }
}

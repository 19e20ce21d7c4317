/*
 * Shows the rows of a "GB"-prefixed table as a checklist, with each item showing one display
 * column and carrying a return value (by default ID). The items are loaded once, when the control
 * is first created. Entries whose value equals one of checkedWerte start out checked. After the
 * dialog closes, ResultArray returns the checked entries and ToString joins their values.
 * Mitarbeiter uses its own query, which ignores the configured columns.
 */
using VELVORA.Core.Data;
using System;
using System.Collections;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormObjektAuswahl : Core.Forms.ModalForm
    {
        private System.ComponentModel.Container components = null;
        private Core.Forms.GBPanel panel1;
        private CheckedListBox listObjekte;
        protected Core.Forms.Controls.GBButton btnClose;

        private string _anzeigeSpalte;
        private string _elementTyp;
        private string _rückgabeWert;    // Unterschiedliche Werte zur Anzeige und zur Rückgabe ermöglichen, wahlweise auch Id als Wert möglich. Wichtig: Auf korrekten Namen achten, da nichts geprüft wird!
        private string[] _checkedWerte;
        /// <summary>
        /// Guards loadObjects so the list is filled only once, even if OnCreateControl runs again.
        /// </summary>
        private bool isCreateControl;

        /// <summary>
        /// Defaults: Name as the display column and ID as the return value.
        /// </summary>
        public FormObjektAuswahl(string elementTyp)
            : this(elementTyp, "Name")
        {
        }

        public FormObjektAuswahl(string elementTyp, string anzeigeSpalte)
            : this(elementTyp, anzeigeSpalte, "ID")
        {
        }

        public FormObjektAuswahl(string elementTyp, string anzeigeSpalte, string rückgabeWert)
        {
            InitializeComponent();
            this._elementTyp = elementTyp;
            this._anzeigeSpalte = anzeigeSpalte;
            this._rückgabeWert = rückgabeWert;
            this.Text = elementTyp;
        }

        public FormObjektAuswahl(string elementTyp, string anzeigeSpalte, string rückgabeWert, string[] checkedWerte)
            : this(elementTyp, anzeigeSpalte, rückgabeWert)
        {
            this._checkedWerte = checkedWerte;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormObjektAuswahl));
            listObjekte = new CheckedListBox();
            panel1 = new Core.Forms.GBPanel();
            btnClose = new Core.Forms.Controls.GBButton();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // listObjekte
            // 
            listObjekte.CheckOnClick = true;
            resources.ApplyResources(listObjekte, "listObjekte");
            listObjekte.Name = "listObjekte";
            // 
            // panel1
            // 
            panel1.Controls.Add(btnClose);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.Name = "btnClose";
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // FormObjektAuswahl
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(listObjekte);
            Controls.Add(panel1);
            Name = nameof(FormObjektAuswahl);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Skips loading in the designer, where there is no database query.
            if (DesignMode)
                return;
            if (this.isCreateControl)
                return;

            this.isCreateControl = true;
            loadObjects();
        }

        public ArrayList ResultArray
        {
            get
            {
                // A snapshot of the entries checked at the time of the call; its elements are
                // ElementEntry instances.
                return new ArrayList(this.listObjekte.CheckedItems);
            }
        }

        private void loadObjects()
        {
            string strSelectCmd = null;
            if (this._elementTyp == "Mitarbeiter")
            {
                // The value is the employee's Name, and the text is the Name, two tabs and the
                // Person expression. Only employees whose gesperrt is null or later than the
                // current time in that zone are included.
                strSelectCmd = "select GBMitarbeiter.Name, GBMitarbeiter.Name + '\t\t' + " + new Data.AdressDataManager().Person + " " +
                "from GBMitarbeiter " +
                "join GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID " +
                "where gesperrt>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" +
                " or gesperrt is null";
            }
            else
            {
                // Column 0 is the return value and column 1 is the text. With the defaults and
                // element type T this becomes "select ID, Name as Text from GBT".
                strSelectCmd = "select " + this._rückgabeWert + ", " + this._anzeigeSpalte + " as Text from GB" + this._elementTyp;
            }
            using (var oleDbCommand = Data.OleDb.GBDB.Instance.CreateCommand(strSelectCmd))
            using (var reader = oleDbCommand.ExecuteReader())
            {
                while (reader.Read() == true)
                {
                    // The text comes from column 1 and the value from column 0, matching both
                    // queries.
                    this.addObject(reader.GetValue(1).ToString(), reader.GetValue(0));
                }
            }
        }

        /// <summary>
        /// Public, so callers can add entries beyond those loaded from the database.
        /// </summary>
        public void addObject(string text, object wert)
        {
            var check = System.Windows.Forms.CheckState.Unchecked;     // Standardwert
            if (this._checkedWerte != null && this.preSelectEntry(wert))   // Vorbelegung checked
                check = System.Windows.Forms.CheckState.Checked;

            this.listObjekte.Items.Add(new ElementEntry(text, wert), check);
        }

        private bool preSelectEntry(object wert)
        {
            foreach (string ws in this._checkedWerte)
            {
                // The comparison uses object.Equals with a string, so a match needs wert itself to
                // be an equal string; a boxed number never equals a string.
                if (wert.Equals(ws))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the values of the checked entries, each followed by "; ". Values that are blank
        /// after trimming are skipped. Example: checked values 3 and 8 give "3; 8; ".
        /// </summary>
        public override string ToString()
        {
            string strAgent = String.Empty;
            foreach (ElementEntry ele in this.ResultArray)
            {
                if (ele._wert.ToString().Trim().Length > 0)
                    strAgent += ele._wert.ToString() + "; ";
            }
            return strAgent;
        }
        #region Nested type: ElementEntry

        private class ElementEntry
        {
            public string _text;
            public object _wert;

            public ElementEntry(string text, object wert)
            {
                this._text = text;
                this._wert = wert;
            }

            /// <summary>
            /// CheckedListBox displays each item through ToString, so the list shows _text while
            /// _wert stays hidden.
            /// </summary>
            public override string ToString()
            {
                return this._text;
            }
        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

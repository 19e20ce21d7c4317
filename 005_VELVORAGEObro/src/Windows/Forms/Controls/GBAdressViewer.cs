/*
 * Shows an address in a read-only text box and opens its detail form on a click. SetSelect builds
 * the text from the first row of the base class's data set after calling base.SetSelect, and
 * stores the element id. The telefon and anrede flags decide whether phone numbers from the
 * database and a salutation are appended. The constructor fixes whether a single or a double click
 * opens the form with that id.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using GBGui = VELVORA.GEObüro.Windows.Forms.GEObüroMain;
using ml = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAdressViewer : GBControl
    {
        private System.Windows.Forms.TextBox tb_AdrView;
        private System.ComponentModel.IContainer components = null;
        private bool _anrede = false;
        private bool _telefon = false;
        private string elemID;

        public GBAdressViewer()
            : base()
        {
            InitializeComponent();

            // nur AdrView neusetzen, wenn kein DesignMode aktiv ist.
            if (System.Windows.Forms.Designer.DesignMode)
                return;

            // The setting is read once here, so changing it later does not rewire a viewer that
            // already exists.
            if (GBGui.GBEinstellungen.ÖffnenMitDoppelklick)
            {
                this.tb_AdrView.DoubleClick += new System.EventHandler(this.AdrView_Click);
            }
            else
            {
                this.tb_AdrView.Click += new System.EventHandler(this.AdrView_Click);
            }
        }

        public bool anrede
        {
            get { return _anrede; }
            set { _anrede = value; }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool telefon
        {
            get { return _telefon; }
            set { _telefon = value; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAdressViewer));

            this.SuspendLayout();
            tb_AdrView = new System.Windows.Forms.TextBox();
            // 
            // tb_AdrView
            // 
            this.tb_AdrView.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.tb_AdrView, "tb_AdrView");
            this.tb_AdrView.Name = "tb_AdrView";
            this.tb_AdrView.ReadOnly = true;

            this.Controls.Add(this.tb_AdrView);
            // 
            // GBAdressViewer
            // 
            this.Name = "GBAdressViewer";
            resources.ApplyResources(this, "$this");

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public override void SetSelect(SelectEventArgs e)
        {
            // Null, empty or "-1" ids show the placeholder text, skip base.SetSelect and clear
            // elemID, so a click then opens nothing.
            if (e.ElementId == null
                || e.ElementId == string.Empty
                || e.ElementId == "-1")
            {
                this.tb_AdrView.Text = ml.ml_string(2119, "keine Adressdetails verfügbar!");
                this.elemID = "";
                return;
            }
            else
                this.elemID = e.ElementId;

            base.SetSelect(e);

            string txt = "";
            // Only the first row of the first table is used, and an empty table would throw here.
            System.Data.DataRow row = ds.Tables[0].Rows[0];

            txt = Data.RTF.Symbols.Adresse.AdresseFormat(row, "%1N%2N%3N%4N%5N");
            txt = txt.Replace("\n", Environment.NewLine);

            string hausnr = row["Hausnr"].ToString();

            // Example: Hausnr "12" becomes " 12", giving "Hauptstr 12", while an empty number
            // leaves no trailing space after the street.
            if (hausnr.Length > 0)
            {
                hausnr = " " + hausnr;
            }

            // An empty line separates the street line from the postcode and city line.
            txt += "\r\n" + row["Strasse"].ToString() + hausnr + "\r\n" +
                "\r\n" + row["PLZ"].ToString() + " " + row["Ort"].ToString();

            if (_telefon)
            {
                // OleDb placeholders are positional, so the parameters must be added in the order
                // typ, then address id, and their names are not used for matching. Each matching
                // row appends its own "Telefon:" line.
                string comand = "SELECT Wert FROM GBAdresseKommunikation WHERE typ=? AND #Adresse=?";
                var cmd = Data.OleDb.GBDB.Instance.CreateCommand(comand);
                cmd.Parameters.AddWithValue("@typ", 0);
                cmd.Parameters.AddWithValue("@adresse", row["ID"]);

                using (System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        txt += ml.ml_string(4178, "\r\n\r\nTelefon: ") + reader[0]?.ToString();
                    }
                }
            }

            //neu: benutzerdefinierte Anrede laden...
            string anrede = row["Briefanrede"].ToString();
            // A stored salutation wins, and only an empty one falls back to the default rules from
            // the settings.
            if (anrede == "")
            {
                anrede = GBGui.GBEinstellungen.BriefanredenDef.GetAnrede(row);
            }

            // The salutation is still worked out when anrede is false, but it is only shown when
            // anrede is true.
            if (_anrede && anrede != "")
            {
                txt += "\r\n";
                txt += "\r\n";
                txt += anrede + "\r\n";
            }
            this.tb_AdrView.Text = txt;
        }

        private void AdrView_Click(object sender, EventArgs e)
        {
            if (elemID != "")
                Forms.FormDetail.CreateFormDetail("Adresse", elemID);
        }
    }
}

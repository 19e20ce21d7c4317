/*
 * Lets the user edit the word list stored in the Dubletten setting against a grid of indexed words
 * and their counts. Words move from the grid into the list via btnÜbernahne, and back into the
 * grid's table via btnLöschen. The list contents are joined into WortListe when the form closes.
 * Loading is deferred to the Load event.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormWortIndex : ModalForm
    {
        private GBGroupBox groupBox2;
        private System.Windows.Forms.ListBox aktWorte;
        private VELVORA.Core.Forms.Controls.GBButton btnLöschen;
        private GBGroupBox groupBox3;
        private GBBasisListe aktIndex;
        private VELVORA.Core.Forms.Controls.GBButton btnÜbernahne;
        private string worteListe;
        private System.ComponentModel.Container components = null;

        public FormWortIndex()
        {
            InitializeComponent();
            ((Control)aktIndex.DataGrid).Click += new EventHandler(DataGrid_Click);
            // Init runs from Load rather than the constructor, and the handler unsubscribes
            // itself, so the setting and database are read only once at run time.
            Load += FormWortIndex_Load_Init;
        }

        private void FormWortIndex_Load_Init(object sender, EventArgs e)
        {
            // Initialisierung im Loadevent, da im Designer Ansichten über Code eingestellt werden, und somit
            // nur im Loadevent
            // um nicht einzulesen bei designed
            Load -= FormWortIndex_Load_Init;
            Init();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWortIndex));
            this.groupBox2 = new GBGroupBox();
            this.aktWorte = new System.Windows.Forms.ListBox();
            this.btnLöschen = new VELVORA.Core.Forms.Controls.GBButton();
            this.groupBox3 = new GBGroupBox();
            this.aktIndex = new GBBasisListe();
            this.btnÜbernahne = new VELVORA.Core.Forms.Controls.GBButton();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.aktWorte);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // aktWorte
            // 
            resources.ApplyResources(this.aktWorte, "aktWorte");
            this.aktWorte.Name = "aktWorte";
            this.aktWorte.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.aktWorte.Sorted = true;
            // 
            // btnLöschen
            // 
            resources.ApplyResources(this.btnLöschen, "btnLöschen");
            this.btnLöschen.Name = "btnLöschen";
            this.btnLöschen.Click += new System.EventHandler(this.btnLöschen_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.aktIndex);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // aktIndex
            // 
            this.aktIndex.EnableAnsichten = false;
            resources.ApplyResources(this.aktIndex, "aktIndex");
            this.aktIndex.Name = "aktIndex";
            // 
            // btnÜbernahne
            // 
            resources.ApplyResources(this.btnÜbernahne, "btnÜbernahne");
            this.btnÜbernahne.Name = "btnÜbernahne";
            this.btnÜbernahne.Click += new System.EventHandler(this.btnÜbernahne_Click);
            // 
            // FormWortIndex
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnLöschen);
            this.Controls.Add(this.btnÜbernahne);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormWortIndex";
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void Init()
        {
            // Aktuellen Index einlesen
            ArrayList al = new ArrayList();
            // The setting is split on commas, semicolons and spaces. "a, b" yields "a", "", "b",
            // and the empty piece is skipped below.
            al.AddRange(GEObüroMain.GBEinstellungen.Dubletten.Split(",; ".ToCharArray()));
            foreach (string item in al)
            {
                if (item.Length > 0) aktWorte.Items.Add(item);
            }

            aktIndex.ReadOnly = true;
            ((CustomDataGrid)aktIndex.DataGrid).AllowNew = false;
            ((DataGrid)aktIndex.DataGrid).RowHeadersVisible = false;

            // Groups the index by word and counts occurrences, with the most frequent word first.
            String select = "SELECT Wort, COUNT(Wort) Anzahl FROM GBAdresseWortindex GROUP BY Wort ORDER BY Anzahl DESC";
            aktIndex.SetSelect(new SelectEventArgs(select));
        }

        public String WortListe
        {
            get { return worteListe; }
        }

        private void btnLöschen_Click(object sender, EventArgs e)
        {
            // Each pass takes the first selected entry via SelectedIndex and removes it, which
            // shrinks SelectedIndices until the loop ends. The new grid row gets only Wort set,
            // with no Anzahl.
            while(aktWorte.SelectedIndices.Count>0)
            {
                DataRow dr = aktIndex.DataSet.Tables[0].NewRow();
                dr["Wort"] = aktWorte.Items[aktWorte.SelectedIndex].ToString();
                aktIndex.DataSet.Tables[0].Rows.Add(dr);
                aktWorte.Items.RemoveAt(aktWorte.SelectedIndex);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Each word is followed by a space, so ["a","b"] gives "a b ", and an empty list gives
            // "".
            worteListe = "";
            foreach (String s in aktWorte.Items)
                worteListe += s + " ";
            base.OnFormClosing(e);
        }

        private void btnÜbernahne_Click(object sender, EventArgs e)
        {
            // Returns on an empty grid because Bm.Current has no row to read.
            if (aktIndex.Bm.Count == 0) return;
            String s = ((DataRowView)aktIndex.Bm.Current)["Wort"].ToString();
            // A word already in the list is left in the grid and not added twice.
            if (aktWorte.FindStringExact(s) < 0)
            {
                aktWorte.Items.Add(s);
                aktIndex.Bm.RemoveAt(aktIndex.Bm.Position);
            }
        }

        #region DataGrid
        /// <summary>
        /// Clicking a cell highlights its whole row, marking the row that btnÜbernahne will take.
        /// </summary>
        private void DataGrid_Click(object sender, EventArgs e)
        {
            ((DataGrid)aktIndex.DataGrid).Select(((DataGrid)aktIndex.DataGrid).CurrentCell.RowNumber);
        }

        #endregion
    }
}

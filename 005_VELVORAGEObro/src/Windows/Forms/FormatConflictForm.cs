/*
 * Walks the user through articles whose format differs between local and imported data, one Guid
 * at a time. For each one it shows the local and the imported row side by side in two format
 * editors, with the module name, paragraph and name. Choosing old or new format saves that choice
 * and moves to the next article, and after the last one the form closes with OK. selectedGuidID
 * indexes conflictedArtikels, and the progress bar is stepped in the same direction as that index.
 * Back moves one article back, "all" closes with OK at once, and Abbruch closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormatConflictForm : GBForm
    {
        private DataTable importingArtikels, localArtikels;
        private DataRow importingArtikel, localArtikel;
        System.Collections.Generic.List<System.Guid> conflictedArtikels;
        IAbrechnungsmodul abrechnungsModul;

        private IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Controls.GBLabel lblcurrent;
        private Controls.GBLabel lblInfo;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private Controls.FormatEditUserControl UserControlAlt;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private Controls.FormatEditUserControl UserControlNeu;
        private DevExpress.XtraEditors.SimpleButton buttonAlleÜbernehmen;
        private DevExpress.XtraEditors.SimpleButton buttonZurück;
        private DevExpress.XtraEditors.SimpleButton buttonAbbruch;
        private DevExpress.XtraEditors.GroupControl groupControlArtikel;
        private System.Windows.Forms.TextBox textBoxModul;
        private Controls.GBLabel label3;
        private System.Windows.Forms.TextBox textBoxParagraph;
        private System.Windows.Forms.TextBox textBoxName;
        private Controls.GBLabel label2;
        private Controls.GBLabel label1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private Core.Forms.GBPanel panel1;
        private DevExpress.XtraEditors.SimpleButton buttonAltesFormat;
        private Core .Forms.GBPanel panel2;
        private DevExpress.XtraEditors.SimpleButton buttonNeuesFormat;

        /// <summary>
        /// Packs the form's own settings and both editors' settings into a three-element array. The
        /// setter unpacks only that exact shape and otherwise hands the whole value to the base
        /// class, so settings in the base format still load.
        /// </summary>
        public override object Settings
        {
            get { return new object[] { base.Settings, UserControlAlt.Settings, UserControlNeu.Settings }; }
            set
            {
                var arr = value as object[];
                if (arr != null && arr.Length == 3 && arr[1] is object[] && arr[2] is object[])
                {
                    base.Settings = arr[0];
                    UserControlAlt.Settings = arr[1];
                    UserControlNeu.Settings = arr[2];
                }
                else
                    base.Settings = value;
            }
        }

        /// <summary>
        /// Ensures the first article is shown only on the first load.
        /// </summary>
        bool loaded;

        /// <summary>
        /// Zero-based position in conflictedArtikels of the article being shown.
        /// </summary>
        int selectedGuidID;
        public FormatConflictForm(DataTable localArtikels, DataTable importingArtikels, System.Collections.Generic.List<System.Guid> conflictedArtikels, int rechnungsmodulId)
        {
            InitializeComponent();

            this.conflictedArtikels = conflictedArtikels;
            this.localArtikels = localArtikels;
            this.importingArtikels = importingArtikels;

            // If the first call returns null, it retries with false.
            this.abrechnungsModul = Abrechnungsmodul.CreateDBAbrechnungsmodul(rechnungsmodulId, true);
            if (this.abrechnungsModul == null)
            {
                this.abrechnungsModul = Abrechnungsmodul.CreateDBAbrechnungsmodul(rechnungsmodulId, false);
            }

            Text = Text + " (" + this.abrechnungsModul.Name + ")";
            textBoxModul.Text = this.abrechnungsModul.Name;
            UserControlAlt.EditMode = true;
            UserControlNeu.EditMode = true;
            InitProgressbar();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (loaded) return;
            loaded = true;
            SelectGuid();
            // Focusing the new-format button makes keyboard confirmation take the imported format.
            buttonNeuesFormat.Focus();
        }

        private void SelectGuid()
        {
            // PerformStep moves the bar by Step, which is +1 or -1 depending on direction.
            // Starting at position 0, the first article brings the bar to 1.
            progressBarControl.PerformStep();
            lblcurrent.Text = progressBarControl.Text.ToString() + "/" + progressBarControl.Properties.Maximum.ToString();
            // Requires conflictedArtikels to hold at least one Guid, since index 0 is read on
            // load.
            SelectGuid(conflictedArtikels[selectedGuidID]);
        }

        private void SelectGuid(System.Guid guid)
        {
            // Both tables must hold a row for the Guid, and the first match is used. Guid strings
            // contain only hex digits and hyphens, so the quoted filter literal needs no escaping.
            var localRows = localArtikels.Select("Guid = '" + guid.ToString() + "'");
            var importingRows = importingArtikels.Select("Guid = '" + guid.ToString() + "'");

            localArtikel = localRows[0];
            importingArtikel = importingRows[0];

            UserControlAlt.SetForRow(localArtikel);
            UserControlNeu.SetForRow(importingArtikel);
            // If the calculation cannot be created, the exception is swallowed and the rows stay
            // shown without an Abrechnungsart being set.
            try
            {
                var abrechnungsArt = this.abrechnungsModul.CreateBerechnung(guid);
                this.UserControlAlt.SetAbrechnungsart(abrechnungsArt);
                this.UserControlNeu.SetAbrechnungsart(abrechnungsArt);
            }
            catch (Exception)
            {
            }
            // Paragraph and name are taken from the imported row.
            textBoxParagraph.Text = importingArtikel["Paragraph"].ToString();
            textBoxName.Text = importingArtikel["Name"].ToString();
        }

        private void SelectNext(bool forward)
        {
            // One sign moves both the index and the progress step, so the bar and the list stay in
            // line. With three articles, going forward from index 1 shows index 2 and the bar
            // reaches 3.
            var direction = forward ? 1 : -1;
            selectedGuidID += direction;
            progressBarControl.Properties.Step = direction;
            SelectGuid();
        }

        private void ConfirmAndClose()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonAltesFormat_Click(object sender, EventArgs e)
        {
            SaveLocalFormat();
            Proceed();
        }

        private void buttonNeuesFormat_Click(object sender, EventArgs e)
        {
            SaveImportingFormat();
            Proceed();
        }

        private void SaveImportingFormat()
        {
            UserControlNeu.RefreshCurrentRowFormat();
            UserControlNeu.UpdateDataBy(importingArtikel);
        }

        private void SaveLocalFormat()
        {
            UserControlAlt.RefreshCurrentRowFormat();
            UserControlNeu.UpdateDataBy(localArtikel);
        }

        private void Proceed()
        {
            // Advances while there are articles left. With three articles, indexes 0 and 1 move
            // on, and a choice at index 2 closes with OK.
            if (selectedGuidID < conflictedArtikels.Count - 1)
            {
                SelectNext(true);
                return;
            }

            ConfirmAndClose();
        }

        private void buttonAlleÜbernehmen_Click(object sender, EventArgs e)
        {
            // Closes with OK at once; articles not yet visited get no format saved.
            ConfirmAndClose();
        }

        private void buttonZurück_Click(object sender, EventArgs e)
        {
            // Does nothing on the first article. Otherwise it loads the previous article first and
            // then resets both editors.
            if (selectedGuidID > 0)
            {
                SelectNext(false);
                UserControlAlt.Reset();
                UserControlNeu.Reset();
            }
        }

        private void buttonAbbruch_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitProgressbar()
        {
            // The maximum equals the number of conflicts and the position starts at 0, so stepping
            // once per shown article reaches the maximum on the last one.
            progressBarControl.Properties.Maximum = conflictedArtikels.Count;
            progressBarControl.Properties.Minimum = 0;
            progressBarControl.Properties.Step = 1;
            progressBarControl.Position = 0;
            lblcurrent.Text = progressBarControl.Text.ToString() + "/" + progressBarControl.Properties.Maximum.ToString();
        }

        #region Vom Windows Form Designer generierter Code
        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatConflictForm));
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            lblInfo = new Controls.GBLabel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            lblcurrent = new Controls.GBLabel();
            buttonAlleÜbernehmen = new DevExpress.XtraEditors.SimpleButton();
            buttonZurück = new DevExpress.XtraEditors.SimpleButton();
            buttonAbbruch = new DevExpress.XtraEditors.SimpleButton();
            progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            UserControlAlt = new Controls.FormatEditUserControl();
            panel1 = new Core .Forms.GBPanel();
            buttonAltesFormat = new DevExpress.XtraEditors.SimpleButton();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            UserControlNeu = new Controls.FormatEditUserControl();
            panel2 = new Core .Forms.GBPanel();
            buttonNeuesFormat = new DevExpress.XtraEditors.SimpleButton();
            groupControlArtikel = new DevExpress.XtraEditors.GroupControl();
            textBoxModul = new System.Windows.Forms.TextBox();
            label3 = new Controls.GBLabel();
            textBoxParagraph = new System.Windows.Forms.TextBox();
            textBoxName = new System.Windows.Forms.TextBox();
            label2 = new Controls.GBLabel();
            label1 = new Controls.GBLabel();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)progressBarControl.Properties).BeginInit();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize)panel1).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((ISupportInitialize)panel2).BeginInit();
            panel2.SuspendLayout();
            ((ISupportInitialize)groupControlArtikel).BeginInit();
            groupControlArtikel.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(lblInfo, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 3);
            tableLayoutPanel1.Controls.Add(splitContainer1, 0, 2);
            tableLayoutPanel1.Controls.Add(groupControlArtikel, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblInfo
            // 
            resources.ApplyResources(lblInfo, "lblInfo");
            lblInfo.Name = "lblInfo";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(lblcurrent, 1, 0);
            tableLayoutPanel2.Controls.Add(buttonAlleÜbernehmen, 2, 0);
            tableLayoutPanel2.Controls.Add(buttonZurück, 3, 0);
            tableLayoutPanel2.Controls.Add(buttonAbbruch, 4, 0);
            tableLayoutPanel2.Controls.Add(progressBarControl, 0, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // lblcurrent
            // 
            resources.ApplyResources(lblcurrent, "lblcurrent");
            lblcurrent.Name = "lblcurrent";
            // 
            // buttonAlleÜbernehmen
            // 
            resources.ApplyResources(buttonAlleÜbernehmen, "buttonAlleÜbernehmen");
            buttonAlleÜbernehmen.Name = "buttonAlleÜbernehmen";
            buttonAlleÜbernehmen.Click += buttonAlleÜbernehmen_Click;
            // 
            // buttonZurück
            // 
            resources.ApplyResources(buttonZurück, "buttonZurück");
            buttonZurück.Name = "buttonZurück";
            buttonZurück.Click += buttonZurück_Click;
            // 
            // buttonAbbruch
            // 
            resources.ApplyResources(buttonAbbruch, "buttonAbbruch");
            buttonAbbruch.Name = "buttonAbbruch";
            buttonAbbruch.Click += buttonAbbruch_Click;
            // 
            // progressBarControl
            // 
            resources.ApplyResources(progressBarControl, "progressBarControl");
            progressBarControl.Name = "progressBarControl";
            progressBarControl.Properties.Step = 1;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(groupControl1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(groupControl2);
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(UserControlAlt);
            groupControl1.Controls.Add(panel1);
            resources.ApplyResources(groupControl1, "groupControl1");
            groupControl1.Name = "groupControl1";
            // 
            // UserControlAlt
            // 
            resources.ApplyResources(UserControlAlt, "UserControlAlt");
            UserControlAlt.HTMLText = null;
            UserControlAlt.Name = "UserControlAlt";
            UserControlAlt.Settings = new object[] {
            false};
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonAltesFormat);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // buttonAltesFormat
            // 
            resources.ApplyResources(buttonAltesFormat, "buttonAltesFormat");
            buttonAltesFormat.Name = "buttonAltesFormat";
            buttonAltesFormat.Click += buttonAltesFormat_Click;
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(UserControlNeu);
            groupControl2.Controls.Add(panel2);
            resources.ApplyResources(groupControl2, "groupControl2");
            groupControl2.Name = "groupControl2";
            // 
            // UserControlNeu
            // 
            resources.ApplyResources(UserControlNeu, "UserControlNeu");
            UserControlNeu.HTMLText = null;
            UserControlNeu.Name = "UserControlNeu";
            UserControlNeu.Settings = new object[] {
            false};
            // 
            // panel2
            // 
            panel2.Controls.Add(buttonNeuesFormat);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // buttonNeuesFormat
            // 
            resources.ApplyResources(buttonNeuesFormat, "buttonNeuesFormat");
            buttonNeuesFormat.Name = "buttonNeuesFormat";
            buttonNeuesFormat.Click += buttonNeuesFormat_Click;
            // 
            // groupControlArtikel
            // 
            groupControlArtikel.Controls.Add(textBoxModul);
            groupControlArtikel.Controls.Add(label3);
            groupControlArtikel.Controls.Add(textBoxParagraph);
            groupControlArtikel.Controls.Add(textBoxName);
            groupControlArtikel.Controls.Add(label2);
            groupControlArtikel.Controls.Add(label1);
            resources.ApplyResources(groupControlArtikel, "groupControlArtikel");
            groupControlArtikel.Name = "groupControlArtikel";
            // 
            // textBoxModul
            // 
            resources.ApplyResources(textBoxModul, "textBoxModul");
            textBoxModul.Name = "textBoxModul";
            textBoxModul.ReadOnly = true;
            textBoxModul.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // textBoxParagraph
            // 
            resources.ApplyResources(textBoxParagraph, "textBoxParagraph");
            textBoxParagraph.Name = "textBoxParagraph";
            textBoxParagraph.ReadOnly = true;
            textBoxParagraph.TabStop = false;
            // 
            // textBoxName
            // 
            resources.ApplyResources(textBoxName, "textBoxName");
            textBoxName.Name = "textBoxName";
            textBoxName.ReadOnly = true;
            textBoxName.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // FormatConflictForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "FormatConflictForm";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)progressBarControl.Properties).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((ISupportInitialize)panel1).EndInit();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((ISupportInitialize)panel2).EndInit();
            panel2.ResumeLayout(false);
            ((ISupportInitialize)groupControlArtikel).EndInit();
            groupControlArtikel.ResumeLayout(false);
            groupControlArtikel.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}

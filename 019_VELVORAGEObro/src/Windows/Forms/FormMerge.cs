/*
 * Merges one record into another of the same element type given by ISelectArgs. The upper combo is
 * fixed read-only on the current element, which is the record that is kept. The lower combo picks
 * the record to merge away and is filtered to leave out the current ID and the caller's excluded
 * IDs. The combos are built in code before InitializeComponent, which builds only the labels and
 * the button. After InitializeComponent, the placeholder "Objekt" in the captions is replaced by
 * the element type. The merge button checks both selections, runs MergeObjekt and closes with OK
 * only on success.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormMerge : ModalForm
    {
        private Controls.GBLabel label1;
        private Controls.GBLabel label2;
        private Core.Forms.Controls.GBButton buttonMerge;
        private Controls.GBComboBox cboBleibend;
        private Controls.GBComboBox cboWeg;
        private ISelectArgs _args;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// excludeMergeIds is a comma-separated ID list that is inserted verbatim into the SQL
        /// filter; null is treated as empty.
        /// </summary>
        public FormMerge(ISelectArgs args, string excludeMergeIds)
        {
            _args = args;
            if (excludeMergeIds == null)
                excludeMergeIds = string.Empty;
            InitializeCombos(excludeMergeIds);

            InitializeComponent();
            // The resource texts are applied in InitializeComponent, so the replacements must come
            // after it.
            Text = Text.Replace("Objekt", _args.ElementTyp);
            label1.Text = label1.Text.Replace("Objekt", args.ElementTyp);
            label2.Text = label2.Text.Replace("Objekt", args.ElementTyp);

            Load += new EventHandler(FormMerge_Load_Focus);
        }

        void FormMerge_Load_Focus(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, so focus is set only on the first Load.
            Load -= new EventHandler(FormMerge_Load_Focus);
            SetFocus();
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMerge));
            label1 = new Controls.GBLabel();
            label2 = new Controls.GBLabel();
            buttonMerge = new GBButton();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, nameof(label1));
            label1.Name = nameof(label1);
            // 
            // label2
            // 
            resources.ApplyResources(label2, nameof(label2));
            label2.Name = nameof(label2);
            // 
            // buttonMerge
            // 
            resources.ApplyResources(buttonMerge, nameof(buttonMerge));
            buttonMerge.Name = nameof(buttonMerge);
            buttonMerge.Click += new EventHandler(buttonMerge_Click);
            // 
            // FormMerge
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(buttonMerge);
            Controls.Add(label2);
            Controls.Add(label1);
            Name = nameof(FormMerge);
            ResumeLayout(false);

        }
        #endregion

        #region Methoden

        private void InitializeCombos(string excludeMergeIds)
        {
            cboBleibend = VELVORA.GEObüro.Windows.Forms.Controls.GBComboBox.CreateComboBox(_args.ElementTyp);
            cboWeg = VELVORA.GEObüro.Windows.Forms.Controls.GBComboBox.CreateComboBox(_args.ElementTyp);

            cboBleibend.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cboBleibend.Location = new System.Drawing.Point(156, 8);
            cboBleibend.Name = "cboBleibend";
            cboBleibend.Size = new System.Drawing.Size(200, 21);
            // Preselects the current element as the record that stays.
            cboBleibend.SelectedValue = System.Convert.ToInt32(_args.ElementId);
            cboBleibend.TabStop = false;
            cboBleibend.ReadOnly = true;

            cboWeg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cboWeg.Location = new Point(156, 46);
            cboWeg.Name = "cboWeg";
            cboWeg.Size = new System.Drawing.Size(200, 21);
            cboWeg.TabIndex = 1;
            if (cboWeg is VELVORA.GEObüro.Windows.Forms.Controls.ArchivItemsComboBox)
            {
                cboWeg.ContextMenu = new ContextMenu();
                cboWeg.ContextMenu.MenuItems.Add(ml.ml_string(490, "auch archivierte"), new EventHandler(menuArchivierte_Click));
            }
            // Example: "5,7" with ElementId 12 becomes "5,7,12", giving the filter
            // "GB<ElementTyp>.ID not in (5,7,12)". Empty input gives "(12)".
            if (excludeMergeIds.Length > 0)
                excludeMergeIds += ",";
            excludeMergeIds += Convert.ToInt32(_args.ElementId);
            cboWeg.Filter = "GB" + _args.ElementTyp + ".ID not in (" + excludeMergeIds + ")";
            // For Tätigkeitsart, the candidates are further limited to those whose auftragsbezogen
            // value matches the kept record's value.
            if (_args.ElementTyp == "Tätigkeitsart")
            {
                cboWeg.Filter += " and auftragsbezogen = (select auftragsbezogen from GBTätigkeitsart where ID=" + Convert.ToInt32(_args.ElementId) + ")";
            }
            cboWeg.HideContextMenuHistory = true;

            Controls.Add(cboBleibend);
            Controls.Add(cboWeg);
        }

        private void menuArchivierte_Click(object sender, EventArgs e)
        {
            var mi = (MenuItem)sender;
            var box = (VELVORA.GEObüro.Windows.Forms.Controls.ArchivItemsComboBox)cboWeg;
            // The flag takes the state from before the toggle. The first click sets it to false
            // and checks the item, and the next click sets it to true and unchecks the item.
            box.ForceNurLaufendeEinträge = mi.Checked;
            mi.Checked = !mi.Checked;
            box.Requery();
        }

        private void SetFocus()
        {
            cboBleibend.Focus();
            // Focus ends on cboWeg, the only selection the user makes.
            cboWeg.Focus();
        }

        private void buttonMerge_Click(object sender, EventArgs e)
        {
            string sMsg = null;
            if (cboBleibend.SelectedValue == null)
                sMsg = ml.ml_string(1747, "kein Objekt gewählt, mit dem verschmolzen werden soll!");
            // If both combos are empty, this later assignment replaces the first message.
            if (cboWeg.SelectedValue == null)
                sMsg = ml.ml_string(1757, "kein Objekt gewählt, das verschmolzen werden soll!");

            if (sMsg != null)
            {
                MessageBox.Show(sMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Takes the first whitespace-separated token of the displayed text, e.g. "4711 Meier"
            // gives "4711".
            string sBleibend = cboBleibend.Text.ToString().Split()[0];
            Controls.GBControl.MergeObjekt _merge = new VELVORA.GEObüro.Windows.Forms.Controls.GBControl.MergeObjekt(_args.ElementTyp, Convert.ToInt32((int)cboWeg.SelectedValue), sBleibend);
            // On failure the dialog stays open.
            if (_merge.executeMerge((int)cboBleibend.SelectedValue))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion
    }
}

/*
 * Fixed-size dialog that asks for a date and a preview flag, which are read back through Datum and
 * Voransicht after it closes. Cancel closes through the CancelButton with DialogResult.Cancel. OK
 * goes through btnOK_Click: while the main form's FirmaFilterCombobox has -1 selected, it shows an
 * error box and keeps the dialog open; otherwise it returns OK.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.Utils.Drawing;
    using VELVORA.Core.Forms;
    using VELVORA.GEObüro.ML;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class BuchungExportDetailForm : GBForm
    {
        private IContainer components;
        private VELVORA.Core.Forms.Controls.GBButton btnOK;
        private VELVORA.Core.Forms.Controls.GBButton btnCancel;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkPreview;
        private VELVORA.Core.Forms.GBDateTimePicker datePicker;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label1;

        public BuchungExportDetailForm()
        {
            this.InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When the combo box is null, no check is made and the dialog closes with OK.
            if ((GEObüroMain.gbform.FirmaFilterCombobox != null) && GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue.Equals(-1))
            {
                MessageBox.Show(ml.ml_string(2235, "bitte erst eine Firma auswählen!"), ml.ml_string(4530, "Firma wählen"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(BuchungExportDetailForm));
            this.btnOK = new VELVORA.Core.Forms.Controls.GBButton();
            this.btnCancel = new VELVORA.Core.Forms.Controls.GBButton();
            this.chkPreview = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.datePicker = new VELVORA.Core.Forms.GBDateTimePicker();
            this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            ((System.ComponentModel.ISupportInitialize)this.chkPreview.Properties).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.chkPreview.Checked = false;
            resources.ApplyResources(this.chkPreview, "chkPreview");
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Properties.Caption = resources.GetString("chkPreview.Properties.Caption");
            this.chkPreview.ThreeState = false;
            this.chkPreview.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.datePicker, "datePicker");
            this.datePicker.Name = "datePicker";
            this.datePicker.NoNullValue = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            base.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.Controls.Add(this.label1);
            base.Controls.Add(this.datePicker);
            base.Controls.Add(this.chkPreview);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "BuchungExportDetailForm";
            ((System.ComponentModel.ISupportInitialize)this.chkPreview.Properties).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public DateTime? Datum
        {
            get
            {
                // The as-cast returns null when the picker value is not a DateTime.
                return (this.datePicker.Value as DateTime?);
            }
            set
            {
                // Assigning null is ignored and keeps the current date rather than clearing the
                // picker.
                if (value.HasValue)
                {
                    this.datePicker.Value = value.Value;
                }
            }
        }

        public bool Voransicht
        {
            get
            {
                // ThreeState is off, so only Checked counts as true.
                return (this.chkPreview.CheckState == CheckState.Checked);
            }
        }
    }
}

/*
 * A fixed-size modal dialog offers three radio choices. Clicking the selection button stores the
 * checked one as a print type and closes the dialog, so callers read DruckartTyp after it returns.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using VELVORA.Core.Forms;
    using VELVORA.Core.Forms.Controls;
    using static VELVORA.GEObüro.Windows.Forms.Controls.GBDruckart;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class FormDruckartWahl : ModalForm
    {
        private GBButton Auswahl;
        private DruckartTypen _typ;
        private GBRadioButton radioBasis;
        private GBRadioButton radioComputer;
        private GBRadioButton radioBenutzer;
        private Container components;

        public FormDruckartWahl()
        {
            this.InitializeComponent();
            // The value stays Keine unless the button is clicked while a radio is checked, so
            // closing the window any other way reports no choice.
            this._typ = DruckartTypen.Keine;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDruckartWahl));
            this.radioBasis = new GBRadioButton();
            this.radioComputer = new GBRadioButton();
            this.radioBenutzer = new GBRadioButton();
            this.Auswahl = new GBButton();
            this.radioBasis.Properties.BeginInit();
            this.radioComputer.Properties.BeginInit();
            this.radioBenutzer.Properties.BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.radioBasis, "radioBasis");
            this.radioBasis.Name = "radioBasis";
            this.radioBasis.Properties.Caption = resources.GetString("radioBasis.Properties.Caption");
            resources.ApplyResources(this.radioComputer, "radioComputer");
            this.radioComputer.Name = "radioComputer";
            this.radioComputer.Properties.Caption = resources.GetString("radioComputer.Properties.Caption");
            resources.ApplyResources(this.radioBenutzer, "radioBenutzer");
            this.radioBenutzer.Name = "radioBenutzer";
            this.radioBenutzer.Properties.Caption = resources.GetString("radioBenutzer.Properties.Caption");
            resources.ApplyResources(this.Auswahl, "Auswahl");
            this.Auswahl.Name = "Auswahl";
            this.Auswahl.UseVisualStyleBackColor = false;
            this.Auswahl.Click += new EventHandler(this.Auswahl_Click);
            resources.ApplyResources(this, "$this");
            base.Controls.Add(this.Auswahl);
            base.Controls.Add(this.radioBenutzer);
            base.Controls.Add(this.radioComputer);
            base.Controls.Add(this.radioBasis);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Name = "FormDruckartWahl";
            this.radioBasis.Properties.EndInit();
            this.radioComputer.Properties.EndInit();
            this.radioBenutzer.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void Auswahl_Click(object sender, EventArgs e)
        {
            if (this.radioBasis.Checked)
            {
                this._typ = DruckartTypen.Basis;
            }
            else if (this.radioComputer.Checked)
            {
                this._typ = DruckartTypen.Computer;
            }
            else if (this.radioBenutzer.Checked)
            {
                this._typ = DruckartTypen.Benutzer;
            }
            // The dialog closes even when no radio is checked, which keeps the earlier value.
            base.Close();
        }

        /// <summary>
        /// Read-only, and set only by the button handler.
        /// </summary>
        public DruckartTypen DruckartTyp
        {
            get
            {
                return this._typ;
            }
        }
    }
}

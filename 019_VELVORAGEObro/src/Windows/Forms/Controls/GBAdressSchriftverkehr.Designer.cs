namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class GBAdressSchriftverkehr
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAdressSchriftverkehr));
            this.AdrDetails = new VELVORA.GEObüro.Windows.Forms.Controls.GBAdressViewer();
            this.comboErsteller = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxBenutzer();
            this.label4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.Datum = new VELVORA.Core.Forms.GBDateTimePicker();
            this.comboVorlagen = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxVorlage();
            this.SuspendLayout();
            // 
            // ButtonVorlage
            // 
            resources.ApplyResources(this.ButtonVorlage, "ButtonVorlage");
            this.ButtonVorlage.Click += new System.EventHandler(this.ButtonVorlage_Click);
            // 
            // ButtonAnsicht
            // 
            this.ButtonAnsicht.Appearance.Options.UseTextOptions = true;
            this.ButtonAnsicht.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ButtonAnsicht.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.ButtonAnsicht.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ButtonAnsicht.ImageOptions.Image")));
            resources.ApplyResources(this.ButtonAnsicht, "ButtonAnsicht");
            // 
            // ButtonClose
            // 
            this.ButtonClose.Appearance.Options.UseTextOptions = true;
            this.ButtonClose.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ButtonClose.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Appearance.Options.UseTextOptions = true;
            this.ButtonPrint.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ButtonPrint.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.ButtonPrint.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPrint.ImageOptions.Image")));
            resources.ApplyResources(this.ButtonPrint, "ButtonPrint");
            // 
            // AdrDetails
            // 
            this.AdrDetails.anrede = false;
            resources.ApplyResources(this.AdrDetails, "AdrDetails");
            this.AdrDetails.Name = "AdrDetails";
            this.AdrDetails.TabStop = false;
            // 
            // comboErsteller
            // 
            resources.ApplyResources(this.comboErsteller, "comboErsteller");
            this.comboErsteller.Name = "comboErsteller";
            this.comboErsteller.Typ = "Benutzer";
            this.comboErsteller.SelectedIndexChanged += new System.EventHandler(this.comboErsteller_Changed);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Datum
            // 
            resources.ApplyResources(this.Datum, "Datum");
            this.Datum.Name = "Datum";
            // 
            // comboVorlagen
            // 
            this.comboVorlagen.AllowNewValue = false;
            resources.ApplyResources(this.comboVorlagen, "comboVorlagen");
            this.comboVorlagen.Name = "comboVorlagen";
            this.comboVorlagen.SelectedIndexChanged += new System.EventHandler(this.comboVorlagen_SelectedIndexChanged);
            // 
            // GBAdressSchriftverkehr
            // 
            this.Controls.Add(this.comboVorlagen);
            this.Controls.Add(this.comboErsteller);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Datum);
            this.Controls.Add(this.AdrDetails);
            this.Name = "GBAdressSchriftverkehr";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.AdrDetails, 0);
            this.Controls.SetChildIndex(this.Datum, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.comboErsteller, 0);
            this.Controls.SetChildIndex(this.ButtonVorlage, 0);
            this.Controls.SetChildIndex(this.comboVorlagen, 0);
            this.Controls.SetChildIndex(this.ButtonClose, 0);
            this.Controls.SetChildIndex(this.ButtonAnsicht, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private GBLabel label4;
        private GBLabel label3;
        private VELVORA.Core.Forms.GBDateTimePicker Datum;
        private GBLabel label1;
        private GBAdressViewer AdrDetails;
        private GBComboBoxVorlage comboVorlagen;
        private GBComboBoxBenutzer comboErsteller;
    }
}

using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class WizardStep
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardStep));
            this.panel2 = new VELVORA.Core.Forms.GBPanel();
            this.Schrittname = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.SchrittIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel2.Appearance.BackColor")));
            this.panel2.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("panel2.Appearance.ForeColor")));
            this.panel2.Appearance.Options.UseBackColor = true;
            this.panel2.Appearance.Options.UseForeColor = true;
            this.panel2.Controls.Add(this.Schrittname);
            this.panel2.Controls.Add(this.SchrittIcon);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // Schrittname
            // 
            this.Schrittname.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("Schrittname.Appearance.Font")));
            this.Schrittname.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("Schrittname.Appearance.ForeColor")));
            this.Schrittname.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.Schrittname.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.Schrittname, "Schrittname");
            this.Schrittname.Name = "Schrittname";
            // 
            // SchrittIcon
            // 
            resources.ApplyResources(this.SchrittIcon, "SchrittIcon");
            this.SchrittIcon.BackColor = System.Drawing.Color.Transparent;
            this.SchrittIcon.Name = "SchrittIcon";
            this.SchrittIcon.TabStop = false;
            // 
            // WizardStep
            // 
            this.Controls.Add(this.panel2);
            this.Name = "WizardStep";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).EndInit();
            this.ResumeLayout(false);
        }

        private VELVORA.Core.Forms.GBPanel panel2;
        protected GBLabel Schrittname;
        protected System.Windows.Forms.PictureBox SchrittIcon;
    }
}

using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class AuftragNeuSchriftverkehr
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();      
                }
                GEObüroMain.gbform.barButtonItemDokumentvorschau.ItemClick -= item_ItemClick;
                GEObüroMain.gbform.barButtonItemDokumentErzeugen.ItemClick -= item_ItemClick;
                GEObüroMain.gbform.barButtonItemDokumentDrucken.ItemClick -= item_ItemClick;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragNeuSchriftverkehr));
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // Schrittname
            // 
            this.Schrittname.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("Schrittname.Appearance.Font")));
            this.Schrittname.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("Schrittname.Appearance.ForeColor")));
            this.Schrittname.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.Schrittname.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.Schrittname, "Schrittname");
            // 
            // AuftragNeuSchriftverkehr
            // 
            this.Name = "AuftragNeuSchriftverkehr";
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).EndInit();
            this.ResumeLayout(false);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (DesignMode)
            {
                return;
            }

            if (isCreateControl)
                return;
          
            isCreateControl = true;
            GEObüroMain.gbform.barButtonItemDokumentvorschau.Enabled = true;
            GEObüroMain.gbform.barButtonItemDokumentErzeugen.Enabled = true;
            GEObüroMain.gbform.barButtonItemDokumentDrucken.Enabled = true;
            GEObüroMain.gbform.barButtonItemDokumentvorschau.ItemClick += item_ItemClick;
            GEObüroMain.gbform.barButtonItemDokumentErzeugen.ItemClick += item_ItemClick;
            GEObüroMain.gbform.barButtonItemDokumentDrucken.ItemClick += item_ItemClick;
        }
    }
}

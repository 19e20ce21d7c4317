namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class MitarbeitergruppenAuswahl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MitarbeitergruppenAuswahl));
            this.buttonTagebuch = new DevExpress.XtraEditors.SimpleButton();
            this.lizenzControllerExtender1 = new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender(this.components);
            this.SuspendLayout();
            // 
            // buttonTagebuch
            // 
            this.lizenzControllerExtender1.SetLizenz(this.buttonTagebuch, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
                VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSTAGE});
            resources.ApplyResources(this.buttonTagebuch, "buttonTagebuch");
            this.buttonTagebuch.Name = "buttonTagebuch";
            this.buttonTagebuch.Click += new System.EventHandler(this.buttonTagebuch_Click);
            // 
            // lizenzControllerExtender1
            // 
            this.lizenzControllerExtender1.ActiveControl = this;
            // 
            // MitarbeitergruppenAuswahl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonTagebuch);
            this.Name = "MitarbeitergruppenAuswahl";
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton buttonTagebuch;
        private VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender lizenzControllerExtender1;
    }
}

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    partial class NebenkostenControl
    {
        private System.ComponentModel.IContainer components = null;

        private VELVORA.GEObüro.Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer nebenkostenGridControlContainer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NebenkostenControl));
            this.nebenkostenGridControlContainer = new VELVORA.GEObüro.Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer();
            this.SuspendLayout();
            // 
            // nebenkostenGridControlContainer
            // 
            resources.ApplyResources(this.nebenkostenGridControlContainer, "nebenkostenGridControlContainer");
            this.nebenkostenGridControlContainer.Name = "nebenkostenGridControlContainer";
            // 
            // NebenkostenControl
            // 
            this.Controls.Add(this.nebenkostenGridControlContainer);
            this.Name = "NebenkostenControl";
            this.ResumeLayout(false);
        }
    }
}

namespace VELVORA.Core.Forms
{
    partial class ModalForm
    {
        private System.ComponentModel.Container components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModalForm));
            this.SuspendLayout();
            // 
            // ModalForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ModalForm";
            this.ResumeLayout(false);
        }
    }
}

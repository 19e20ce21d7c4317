namespace VELVORA.GEObüro.Windows.Forms
{
    partial class FormDelete
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListBox listBoxRel;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label1;
        private System.Windows.Forms.PictureBox picBoxNo;
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVORA.Core.Forms.Controls.GBButton gbButton1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDelete));
            this.listBoxRel = new System.Windows.Forms.ListBox();
            this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.picBoxNo = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbButton1 = new VELVORA.Core.Forms.Controls.GBButton();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxNo)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxRel
            // 
            resources.ApplyResources(this.listBoxRel, "listBoxRel");
            this.listBoxRel.Name = "listBoxRel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // picBoxNo
            // 
            resources.ApplyResources(this.picBoxNo, "picBoxNo");
            this.picBoxNo.Name = "picBoxNo";
            this.picBoxNo.TabStop = false;
            // 
            // gbButton1
            // 
            resources.ApplyResources(this.gbButton1, "gbButton1");
            this.gbButton1.Name = "gbButton1";
            this.gbButton1.Click += new System.EventHandler(this.gbButton1_Click);
            // 
            // FormDelete
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbButton1);
            this.Controls.Add(this.picBoxNo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxRel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormDelete";
            ((System.ComponentModel.ISupportInitialize)(this.picBoxNo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

namespace VELVORA.GEObüro.Windows.Forms
{
    partial class FormDelete
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Windows.Forms.FormDelete));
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
            this.listBoxRel.SelectionMode = System.Windows.Forms.SelectionMode.None;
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

        #endregion

        private VELVORA.GEObüro.Windows.Forms.Controls.GBControl.DelObjekt _delObj;
        private System.Windows.Forms.ListBox listBoxRel;
        private Controls.GBLabel label1;
        private System.Windows.Forms.PictureBox picBoxNo;
        private System.Windows.Forms.ToolTip toolTip1;
        private Core.Forms.Controls.GBButton gbButton1;
    }
}

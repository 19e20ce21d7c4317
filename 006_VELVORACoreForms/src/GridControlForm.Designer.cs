namespace VELVORA.Core.Forms {
    partial class GridControlForm {
        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent() {
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            panelControlButtons = new DevExpress.XtraEditors.PanelControl();
            simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonAbbruch = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            panelControlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // gridControl1
            // 
            gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.TabIndex = 0;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // panelControlButtons
            // 
            panelControlButtons.Controls.Add(simpleButtonOk);
            panelControlButtons.Controls.Add(simpleButtonAbbruch);
            panelControlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControlButtons.Name = "panelControlButtons";
            panelControlButtons.Size = new System.Drawing.Size(600, 40);
            panelControlButtons.TabIndex = 1;
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            simpleButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButtonOk.Location = new System.Drawing.Point(424, 9);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(80, 22);
            simpleButtonOk.TabIndex = 0;
            simpleButtonOk.Text = "Ok";
            // 
            // simpleButtonAbbruch
            // 
            simpleButtonAbbruch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            simpleButtonAbbruch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            simpleButtonAbbruch.Location = new System.Drawing.Point(510, 9);
            simpleButtonAbbruch.Name = "simpleButtonAbbruch";
            simpleButtonAbbruch.Size = new System.Drawing.Size(80, 22);
            simpleButtonAbbruch.TabIndex = 1;
            simpleButtonAbbruch.Text = "Abbruch";
            // 
            // GridControlForm
            // 
            AcceptButton = simpleButtonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = simpleButtonAbbruch;
            ClientSize = new System.Drawing.Size(600, 400);
            Controls.Add(gridControl1);
            Controls.Add(panelControlButtons);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GridControlForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            panelControlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.PanelControl panelControlButtons;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAbbruch;
    }
}

namespace VELVORA.Core.Forms.Html
{
	partial class TableSizeContainer
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableSizeContainer));
			this.labelCaption = new DevExpress.XtraEditors.LabelControl();
			this.panelCaption = new DevExpress.XtraEditors.PanelControl();
			this.tableSizeControl = new TableSizeControl();
			((System.ComponentModel.ISupportInitialize)(this.panelCaption)).BeginInit();
			this.panelCaption.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelCaption
			// 
			this.labelCaption.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelCaption.Appearance.BackColor")));
			resources.ApplyResources(this.labelCaption, "labelCaption");
			this.labelCaption.Name = "labelCaption";
			// 
			// panelCaption
			// 
			this.panelCaption.Controls.Add(this.labelCaption);
			resources.ApplyResources(this.panelCaption, "panelCaption");
			this.panelCaption.Name = "panelCaption";
			// 
			// tableSizeControl
			// 
			resources.ApplyResources(this.tableSizeControl, "tableSizeControl");
			this.tableSizeControl.Name = "tableSizeControl";
			this.tableSizeControl.SelectedSizeChanged += new System.EventHandler<System.EventArgs>(this.tableSizeControl_SelectedSizeChanged);
			this.tableSizeControl.MouseLeave += new System.EventHandler(this.tableSizeControl_MouseLeave);
			// 
			// TableSizeContainer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableSizeControl);
			this.Controls.Add(this.panelCaption);
			this.Name = "TableSizeContainer";
			((System.ComponentModel.ISupportInitialize)(this.panelCaption)).EndInit();
			this.panelCaption.ResumeLayout(false);
			this.panelCaption.PerformLayout();
			this.ResumeLayout(false);
		}

		private DevExpress.XtraEditors.LabelControl labelCaption;
		private DevExpress.XtraEditors.PanelControl panelCaption;
		public TableSizeControl tableSizeControl;
	}
}

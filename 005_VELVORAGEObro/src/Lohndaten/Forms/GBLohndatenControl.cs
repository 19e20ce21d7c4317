/*
 * Shows wage data in a read-only grid with an Export button below it, arranged by a DevExpress
 * layout control. The grid, the column manager of the AutoGridColumnInitializer and the button are
 * exposed, so outside code binds the data and handles the click. The control itself attaches no
 * data and no handlers. The initializer is set to drop the "#Lohnart" column, and the button is
 * held at a fixed width of 100.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Lohndaten.Forms
{
	public class GBLohndatenControl : XtraUserControl, IGridControlProvider
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
		private DevExpress.XtraEditors.SimpleButton btnExport;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

		public GBLohndatenControl()
		{
			InitializeComponent();
		}

		public GridControl GridControl
		{
			get { return gridControl1; }
		}

		public AutoGridColumnManager AutoGridColumnManager
		{
			get { return autoGridColumnInitializer1.AutoGridColumnManager; }
		}

		public SimpleButton ExportButton
		{
			get { return btnExport; }
		}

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
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.btnExport = new DevExpress.XtraEditors.SimpleButton();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.btnExport);
			this.layoutControl1.Controls.Add(this.gridControl1);
			this.layoutControl1.Dock = DockStyle.Fill;
			this.layoutControl1.Location = new Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1262, 310, 650, 400);
			this.layoutControl1.Root = this.Root;
			this.layoutControl1.Size = new Size(902, 622);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// btnExport
			// 
			this.btnExport.Location = new Point(790, 588);
			this.btnExport.MaximumSize = new Size(100, 0);
			this.btnExport.MinimumSize = new Size(100, 0);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new Size(100, 22);
			this.btnExport.StyleController = this.layoutControl1;
			this.btnExport.TabIndex = 6;
			this.btnExport.Text = "Export";
			// 
			// gridControl1
			// 
			this.gridControl1.Location = new Point(12, 12);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new Size(878, 572);
			this.gridControl1.TabIndex = 4;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
			this.gridView1.OptionsBehavior.ReadOnly = true;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem3,
			this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new Size(902, 622);
			this.Root.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gridControl1;
			this.layoutControlItem1.Location = new Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new Size(882, 576);
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.btnExport;
			this.layoutControlItem3.Location = new Point(778, 576);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new Size(104, 26);
			this.layoutControlItem3.TextSize = new Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(0, 576);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(719, 26);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// autoGridColumnInitializer1
			// 
			this.autoGridColumnInitializer1.ColumnNamesToRemove = new string[] {
			"#Lohnart"};
			this.autoGridColumnInitializer1.GridControl = this.gridControl1;
			// 
			// GBLohndatenControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "GBLohndatenControl";
			this.Size = new Size(902, 622);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

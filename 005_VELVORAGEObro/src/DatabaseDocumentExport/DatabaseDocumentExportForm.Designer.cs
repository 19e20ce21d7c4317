namespace VELVORA.GEObüro.DatabaseDocumentExport;

partial class DatabaseDocumentExportForm
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseDocumentExportForm));
		layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
		gbDateTimePickerToDate = new VELVORA.Core.Forms.GBDateTimePicker();
		simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
		simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
		layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
		layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
		emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
		layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
		layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
		((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
		layoutControl1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
		((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
		SuspendLayout();
		// 
		// layoutControl1
		// 
		layoutControl1.AllowCustomization = false;
		layoutControl1.Controls.Add(gbDateTimePickerToDate);
		layoutControl1.Controls.Add(simpleButtonCancel);
		layoutControl1.Controls.Add(simpleButtonExport);
		layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		layoutControl1.Location = new System.Drawing.Point(0, 0);
		layoutControl1.Name = "layoutControl1";
		layoutControl1.Root = layoutControlGroup1;
		layoutControl1.Size = new System.Drawing.Size(277, 70);
		layoutControl1.TabIndex = 0;
		layoutControl1.Text = "layoutControl1";
		// 
		// gbDateTimePickerToDate
		// 
		gbDateTimePickerToDate.EditValue = null;
		gbDateTimePickerToDate.Location = new System.Drawing.Point(96, 12);
		gbDateTimePickerToDate.Name = "gbDateTimePickerToDate";
		gbDateTimePickerToDate.Size = new System.Drawing.Size(169, 20);
		gbDateTimePickerToDate.StyleController = layoutControl1;
		gbDateTimePickerToDate.TabIndex = 9;
		// 
		// simpleButtonCancel
		// 
		simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		simpleButtonCancel.Location = new System.Drawing.Point(193, 36);
		simpleButtonCancel.Name = "simpleButtonCancel";
		simpleButtonCancel.Size = new System.Drawing.Size(72, 22);
		simpleButtonCancel.StyleController = layoutControl1;
		simpleButtonCancel.TabIndex = 8;
		simpleButtonCancel.Text = "&Abbrechen";
		// 
		// simpleButtonExport
		// 
		simpleButtonExport.DialogResult = System.Windows.Forms.DialogResult.OK;
		simpleButtonExport.Location = new System.Drawing.Point(117, 36);
		simpleButtonExport.Name = "simpleButtonExport";
		simpleButtonExport.Size = new System.Drawing.Size(72, 22);
		simpleButtonExport.StyleController = layoutControl1;
		simpleButtonExport.TabIndex = 5;
		simpleButtonExport.Text = "&OK";
		// 
		// layoutControlGroup1
		// 
		layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
		layoutControlGroup1.GroupBordersVisible = false;
		layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3, emptySpaceItem2, layoutControlItem2, layoutControlItem1 });
		layoutControlGroup1.Name = "Root";
		layoutControlGroup1.Size = new System.Drawing.Size(277, 70);
		layoutControlGroup1.TextVisible = false;
		// 
		// layoutControlItem3
		// 
		layoutControlItem3.Control = simpleButtonCancel;
		layoutControlItem3.Location = new System.Drawing.Point(181, 24);
		layoutControlItem3.MaxSize = new System.Drawing.Size(76, 26);
		layoutControlItem3.MinSize = new System.Drawing.Size(76, 26);
		layoutControlItem3.Name = "layoutControlItem3";
		layoutControlItem3.Size = new System.Drawing.Size(76, 26);
		layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
		layoutControlItem3.TextVisible = false;
		// 
		// emptySpaceItem2
		// 
		emptySpaceItem2.AllowHotTrack = false;
		emptySpaceItem2.Location = new System.Drawing.Point(0, 24);
		emptySpaceItem2.Name = "emptySpaceItem2";
		emptySpaceItem2.Size = new System.Drawing.Size(105, 26);
		emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
		// 
		// layoutControlItem2
		// 
		layoutControlItem2.Control = simpleButtonExport;
		layoutControlItem2.Location = new System.Drawing.Point(105, 24);
		layoutControlItem2.MaxSize = new System.Drawing.Size(76, 26);
		layoutControlItem2.MinSize = new System.Drawing.Size(76, 26);
		layoutControlItem2.Name = "layoutControlItem2";
		layoutControlItem2.Size = new System.Drawing.Size(76, 26);
		layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
		layoutControlItem2.TextVisible = false;
		// 
		// layoutControlItem1
		// 
		layoutControlItem1.Control = gbDateTimePickerToDate;
		layoutControlItem1.Location = new System.Drawing.Point(0, 0);
		layoutControlItem1.Name = "layoutControlItem1";
		layoutControlItem1.Size = new System.Drawing.Size(257, 24);
		layoutControlItem1.Text = "bis einschließlich:";
		layoutControlItem1.TextSize = new System.Drawing.Size(81, 13);
		// 
		// DatabaseDocumentExportForm
		// 
		AcceptButton = simpleButtonExport;
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CancelButton = simpleButtonCancel;
		ClientSize = new System.Drawing.Size(277, 70);
		Controls.Add(layoutControl1);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("DatabaseDocumentExportForm.IconOptions.Icon");
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "DatabaseDocumentExportForm";
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "Datenbank-Dokumente auslagern";
		((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
		layoutControl1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
		((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
		ResumeLayout(false);
	}

	#endregion

	private DevExpress.XtraLayout.LayoutControl layoutControl1;
	private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
	private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
	private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
	private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
	private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
	private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
	private VELVORA.Core.Forms.GBDateTimePicker gbDateTimePickerToDate;
	private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
}

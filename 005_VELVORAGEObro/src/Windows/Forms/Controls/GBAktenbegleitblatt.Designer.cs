#pragma warning disable CS1591
#pragma warning disable format

using VELVORA.Core.Forms.Controls;
using Microsoft.Win32;
using DevExpress.XtraLayout;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	partial class GBAktenbegleitblatt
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
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAktenbegleitblatt));
			this.chkBemerkung = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.chkAdressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.chkAnsprech = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.chkVorgang = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.chkZusAuftragsdaten = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
			this.GBControllayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.groupBox1item = new DevExpress.XtraLayout.LayoutControlGroup();
			this.chkZusAuftragsdatenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.chkAnsprechitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.chkAdressenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.chkVorgangitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.chkBemerkungitem = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.chkBemerkung.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAdressen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAnsprech.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVorgang.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkZusAuftragsdaten.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControllayoutControl1ConvertedLayout)).BeginInit();
			this.GBControllayoutControl1ConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkZusAuftragsdatenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAnsprechitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAdressenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVorgangitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBemerkungitem)).BeginInit();
			this.SuspendLayout();
			// 
			// chkBemerkung
			// 
			this.chkBemerkung.Checked = false;
			resources.ApplyResources(this.chkBemerkung, "chkBemerkung");
			this.chkBemerkung.Name = "chkBemerkung";
			this.chkBemerkung.Properties.Caption = resources.GetString("chkBemerkung.Properties.Caption");
			this.chkBemerkung.StyleController = this.GBControllayoutControl1ConvertedLayout;
			this.chkBemerkung.ThreeState = false;
			this.chkBemerkung.UseVisualStyleBackColor = false;
			// 
			// chkAdressen
			// 
			this.chkAdressen.Checked = false;
			resources.ApplyResources(this.chkAdressen, "chkAdressen");
			this.chkAdressen.Name = "chkAdressen";
			this.chkAdressen.Properties.Caption = resources.GetString("chkAdressen.Properties.Caption");
			this.chkAdressen.StyleController = this.GBControllayoutControl1ConvertedLayout;
			this.chkAdressen.ThreeState = false;
			this.chkAdressen.UseVisualStyleBackColor = false;
			this.chkAdressen.CheckedChanged += new System.EventHandler(this.ChkAdressenCheckedChanged);
			// 
			// chkAnsprech
			// 
			this.chkAnsprech.Checked = false;
			resources.ApplyResources(this.chkAnsprech, "chkAnsprech");
			this.chkAnsprech.Name = "chkAnsprech";
            this.chkAnsprech.Properties.Caption = resources.GetString("chkAnsprech.Properties.Caption");
            this.chkAnsprech.StyleController = this.GBControllayoutControl1ConvertedLayout;
			this.chkAnsprech.ThreeState = false;
			this.chkAnsprech.UseVisualStyleBackColor = false;
			// 
			// chkVorgang
			// 
			this.chkVorgang.Checked = false;
			resources.ApplyResources(this.chkVorgang, "chkVorgang");
			this.chkVorgang.Name = "chkVorgang";
			this.chkVorgang.Properties.Caption = resources.GetString("chkVorgang.Properties.Caption");
			this.chkVorgang.StyleController = this.GBControllayoutControl1ConvertedLayout;
			this.chkVorgang.ThreeState = false;
			this.chkVorgang.UseVisualStyleBackColor = false;
			// 
			// chkZusAuftragsdaten
			// 
			this.chkZusAuftragsdaten.Checked = false;
			resources.ApplyResources(this.chkZusAuftragsdaten, "chkZusAuftragsdaten");
			this.chkZusAuftragsdaten.Name = "chkZusAuftragsdaten";
			this.chkZusAuftragsdaten.Properties.Caption = resources.GetString("chkZusAuftragsdaten.Properties.Caption");
			this.chkZusAuftragsdaten.StyleController = this.GBControllayoutControl1ConvertedLayout;
			this.chkZusAuftragsdaten.ThreeState = false;
			this.chkZusAuftragsdaten.UseVisualStyleBackColor = false;
			// 
			// GBControllayoutControl1ConvertedLayout
			// 
			this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.chkZusAuftragsdaten);
			this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.chkAnsprech);
			this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.chkAdressen);
			this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.chkVorgang);
			this.GBControllayoutControl1ConvertedLayout.Controls.Add(this.chkBemerkung);
			resources.ApplyResources(this.GBControllayoutControl1ConvertedLayout, "GBControllayoutControl1ConvertedLayout");
			this.GBControllayoutControl1ConvertedLayout.Name = "GBControllayoutControl1ConvertedLayout";
			this.GBControllayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.groupBox1item});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(383, 167);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// groupBox1item
			// 
			this.groupBox1item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.chkZusAuftragsdatenitem,
            this.chkAdressenitem,
            this.chkVorgangitem,
            this.chkBemerkungitem,
            this.chkAnsprechitem});
			this.groupBox1item.Location = new System.Drawing.Point(0, 0);
			this.groupBox1item.Name = "groupBox1item";
			this.groupBox1item.Size = new System.Drawing.Size(363, 147);
			resources.ApplyResources(this.groupBox1item, "groupBox1item");
			// 
			// chkZusAuftragsdatenitem
			// 
			this.chkZusAuftragsdatenitem.Control = this.chkZusAuftragsdaten;
			this.chkZusAuftragsdatenitem.Location = new System.Drawing.Point(0, 72);
			this.chkZusAuftragsdatenitem.Name = "chkZusAuftragsdatenitem";
			this.chkZusAuftragsdatenitem.Size = new System.Drawing.Size(339, 30);
			this.chkZusAuftragsdatenitem.TextSize = new System.Drawing.Size(0, 0);
			this.chkZusAuftragsdatenitem.TextVisible = false;
			// 
			// chkAnsprechitem
			// 
			this.chkAnsprechitem.Control = this.chkAnsprech;
			this.chkAnsprechitem.Location = new System.Drawing.Point(144, 24);
			this.chkAnsprechitem.Name = "chkAnsprechitem";
			this.chkAnsprechitem.Size = new System.Drawing.Size(195, 24);
			this.chkAnsprechitem.TextSize = new System.Drawing.Size(0, 0);
			this.chkAnsprechitem.TextVisible = false;
			// 
			// chkAdressenitem
			// 
			this.chkAdressenitem.Control = this.chkAdressen;
			this.chkAdressenitem.Location = new System.Drawing.Point(0, 24);
			this.chkAdressenitem.Name = "chkAdressenitem";
			this.chkAdressenitem.Size = new System.Drawing.Size(144, 24);
			this.chkAdressenitem.TextSize = new System.Drawing.Size(0, 0);
			this.chkAdressenitem.TextVisible = false;
			// 
			// chkVorgangitem
			// 
			this.chkVorgangitem.Control = this.chkVorgang;
			this.chkVorgangitem.Location = new System.Drawing.Point(0, 48);
			this.chkVorgangitem.Name = "chkVorgangitem";
			this.chkVorgangitem.Size = new System.Drawing.Size(339, 24);
			this.chkVorgangitem.TextSize = new System.Drawing.Size(0, 0);
			this.chkVorgangitem.TextVisible = false;
			// 
			// chkBemerkungitem
			// 
			this.chkBemerkungitem.Control = this.chkBemerkung;
			this.chkBemerkungitem.Location = new System.Drawing.Point(0, 0);
			this.chkBemerkungitem.Name = "chkBemerkungitem";
			this.chkBemerkungitem.Size = new System.Drawing.Size(339, 24);
			this.chkBemerkungitem.TextSize = new System.Drawing.Size(0, 0);
			this.chkBemerkungitem.TextVisible = false;
			// 
			// GBAktenbegleitblatt
			// 
			this.Controls.Add(this.GBControllayoutControl1ConvertedLayout);
			this.Name = "GBAktenbegleitblatt";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.chkBemerkung.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAdressen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAnsprech.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVorgang.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkZusAuftragsdaten.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControllayoutControl1ConvertedLayout)).EndInit();
			this.GBControllayoutControl1ConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkZusAuftragsdatenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAnsprechitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAdressenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVorgangitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBemerkungitem)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private GBCheckBox chkBemerkung;
		private GBCheckBox chkAdressen;
		private GBCheckBox chkAnsprech;
		private GBCheckBox chkVorgang;
		private GBCheckBox chkZusAuftragsdaten;
		private DevExpress.XtraLayout.LayoutControl GBControllayoutControl1ConvertedLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlGroup groupBox1item;
		private DevExpress.XtraLayout.LayoutControlItem chkZusAuftragsdatenitem;
		private DevExpress.XtraLayout.LayoutControlItem chkAdressenitem;
		private DevExpress.XtraLayout.LayoutControlItem chkVorgangitem;
		private DevExpress.XtraLayout.LayoutControlItem chkBemerkungitem;
		private DevExpress.XtraLayout.LayoutControlItem chkAnsprechitem;
		private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
	}
}

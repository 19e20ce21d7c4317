using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.Windows.Forms;
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    partial class ZeitabrechnungControl
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private System.Windows.Forms.LinkLabel linkLabel_13_3_2_Text;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private Windows.Forms.Controls.MitarbeitergruppenAuswahl mitarbeitergruppenAuswahl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private Base.MitarbeitergruppenListe mitarbeitergruppenListe2;
        private Base.MitarbeitergruppenListe mitarbeitergruppenListe1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZeitabrechnungControl));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.mitarbeitergruppenListe2 = new VELVORA.GEObüro.Abrechnungsmodule.Base.MitarbeitergruppenListe();
            this.mitarbeitergruppenListe1 = new VELVORA.GEObüro.Abrechnungsmodule.Base.MitarbeitergruppenListe();
            this.mitarbeitergruppenAuswahl1 = new VELVORA.GEObüro.Windows.Forms.Controls.MitarbeitergruppenAuswahl();
            this.linkLabel_13_3_2_Text = new System.Windows.Forms.LinkLabel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Controls.Add(this.mitarbeitergruppenListe2);
            this.layoutControl1.Controls.Add(this.mitarbeitergruppenListe1);
            this.layoutControl1.Controls.Add(this.mitarbeitergruppenAuswahl1);
            this.layoutControl1.Controls.Add(this.linkLabel_13_3_2_Text);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(500, 272, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // mitarbeitergruppenListe2
            // 
            resources.ApplyResources(this.mitarbeitergruppenListe2, "mitarbeitergruppenListe2");
            this.mitarbeitergruppenListe2.Aussen = true;
            this.mitarbeitergruppenListe2.AutoSizeHeight = true;
            this.mitarbeitergruppenListe2.EnableAnsichten = false;
            this.mitarbeitergruppenListe2.Name = "mitarbeitergruppenListe2";
            this.mitarbeitergruppenListe2.Tag = "ZeitabrechnungAussen";
            // 
            // mitarbeitergruppenListe1
            // 
            resources.ApplyResources(this.mitarbeitergruppenListe1, "mitarbeitergruppenListe1");
            this.mitarbeitergruppenListe1.AutoSizeHeight = true;
            this.mitarbeitergruppenListe1.EnableAnsichten = false;
            this.mitarbeitergruppenListe1.Innen = true;
            this.mitarbeitergruppenListe1.Name = "mitarbeitergruppenListe1";
            this.mitarbeitergruppenListe1.Tag = "ZeitabrechnungInnen";
            // 
            // mitarbeitergruppenAuswahl1
            // 
            resources.ApplyResources(this.mitarbeitergruppenAuswahl1, "mitarbeitergruppenAuswahl1");
            this.mitarbeitergruppenAuswahl1.ListeAussen = this.mitarbeitergruppenListe2;
            this.mitarbeitergruppenAuswahl1.ListeInnen = this.mitarbeitergruppenListe1;
            this.mitarbeitergruppenAuswahl1.Name = "mitarbeitergruppenAuswahl1";
            // 
            // linkLabel_13_3_2_Text
            // 
            resources.ApplyResources(this.linkLabel_13_3_2_Text, "linkLabel_13_3_2_Text");
            this.linkLabel_13_3_2_Text.Name = "linkLabel_13_3_2_Text";
            this.linkLabel_13_3_2_Text.TabStop = true;
            this.linkLabel_13_3_2_Text.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_13_3_2_Text_LinkClicked);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(711, 320);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem2});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(691, 300);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.linkLabel_13_3_2_Text;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(660, 24);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(660, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(667, 24);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.mitarbeitergruppenListe1;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(104, 40);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(334, 199);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.mitarbeitergruppenListe2;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(334, 24);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(104, 40);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(333, 199);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.mitarbeitergruppenAuswahl1;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 223);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 34);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(104, 34);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(667, 34);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // ZeitabrechnungControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.layoutControl1);
            this.Name = "ZeitabrechnungControl";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Builds a fixed DevExpress editing surface for one rights group: a name text box sits above three
 * tabs. The Dialogrechte and Dokumentrechte tabs each hold a grid with an always-visible find
 * panel. The Zusatzrechte tab holds a property grid over a collapsible splitter and a description
 * pane. The control has no data or logic of its own, so callers fill and read it through the
 * read-only properties that return the grids, their views, their column initializers, the property
 * grid and the name box. The constructor runs InitializeComponent first, because the properties
 * return fields that only it creates.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Rechtegruppe
{
    public class RechtegruppeControl : XtraUserControl
    {
        /// <summary>
        /// InitializeComponent never assigns this, so Dispose only forwards to the base class
        /// unless a component container is added here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl gridControlDokumentrechte;
        private GridView gridViewDokumentrechte;
        private DevExpress.XtraGrid.GridControl gridControlDialogrechte;
        private GridView gridViewDialogrechte;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDialogrechte;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDokumentrechte;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        /// <summary>
        /// Given eight column names to remove for the Dialogrechte grid: seven ...Editable flags
        /// plus Klassenname. The Dokumentrechte initializer gets no removal list.
        /// </summary>
        private GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerDialogrechte;
        private GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerDokumentrechte;
        private DevExpress.XtraEditors.TextEdit textEditName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Linked to propertyGridControlZusatzrechte through its PropertyGrid setting, so it shows
        /// the description of whichever row is selected there. No property exposes it.
        /// </summary>
        private DevExpress.XtraVerticalGrid.PropertyDescriptionControl propertyDescriptionControl1;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControlZusatzrechte;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;

        public RechtegruppeControl()
        {
            InitializeComponent();
        }

        public DevExpress.XtraGrid.GridControl GridControlDialogrechte
        {
            get { return this.gridControlDialogrechte; }
        }

        public DevExpress.XtraVerticalGrid.PropertyGridControl PropertyGridControlZusatzrechte
        {
            get { return this.propertyGridControlZusatzrechte; }
        }

        public DevExpress.XtraGrid.GridControl GridControlDokumentrechte
        {
            get { return this.gridControlDokumentrechte; }
        }

        public GridView GridViewDialogrechte
        {
            get { return this.gridViewDialogrechte; }
        }

        public GridView GridViewDokumentrechte
        {
            get { return this.gridViewDokumentrechte; }
        }

        public GEObüro.XtraGrid.AutoGridColumnInitializer AutoGridColumnInitializerDialogrechte
        {
            get { return this.autoGridColumnInitializerDialogrechte; }
        }

        public GEObüro.XtraGrid.AutoGridColumnInitializer AutoGridColumnInitializerDokumentrechte
        {
            get { return this.autoGridColumnInitializerDokumentrechte; }
        }

        public DevExpress.XtraEditors.TextEdit TextEditName
        {
            get { return this.textEditName; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid, the property grid and the description pane is placed through its own
        /// LayoutControlItem with hidden caption text. The BeginInit/EndInit and
        /// Suspend/ResumeLayout pairs hold off layout until every item is attached. Dialogrechte is
        /// the tab selected on first display.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.propertyGridControlZusatzrechte = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.propertyDescriptionControl1 = new DevExpress.XtraVerticalGrid.PropertyDescriptionControl();
            this.textEditName = new DevExpress.XtraEditors.TextEdit();
            this.gridControlDokumentrechte = new DevExpress.XtraGrid.GridControl();
            this.gridViewDokumentrechte = new GridView();
            this.gridControlDialogrechte = new DevExpress.XtraGrid.GridControl();
            this.gridViewDialogrechte = new GridView();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroupDialogrechte = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupDokumentrechte = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.autoGridColumnInitializerDialogrechte = new GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.autoGridColumnInitializerDokumentrechte = new GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlZusatzrechte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDokumentrechte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDokumentrechte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDialogrechte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDialogrechte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDialogrechte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDokumentrechte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.propertyGridControlZusatzrechte);
            this.layoutControl1.Controls.Add(this.propertyDescriptionControl1);
            this.layoutControl1.Controls.Add(this.textEditName);
            this.layoutControl1.Controls.Add(this.gridControlDokumentrechte);
            this.layoutControl1.Controls.Add(this.gridControlDialogrechte);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1127, 498, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(975, 663);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // propertyGridControlZusatzrechte
            // 
            this.propertyGridControlZusatzrechte.Cursor = Cursors.Default;
            this.propertyGridControlZusatzrechte.FindPanelVisible = true;
            this.propertyGridControlZusatzrechte.Location = new Point(24, 71);
            this.propertyGridControlZusatzrechte.Name = "propertyGridControlZusatzrechte";
            this.propertyGridControlZusatzrechte.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.True;
            this.propertyGridControlZusatzrechte.Size = new Size(927, 310);
            this.propertyGridControlZusatzrechte.TabIndex = 7;
            // 
            // propertyDescriptionControl1
            // 
            this.propertyDescriptionControl1.Location = new Point(36, 428);
            this.propertyDescriptionControl1.Name = "propertyDescriptionControl1";
            this.propertyDescriptionControl1.PropertyGrid = this.propertyGridControlZusatzrechte;
            this.propertyDescriptionControl1.Size = new Size(903, 199);
            this.propertyDescriptionControl1.StyleController = this.layoutControl1;
            this.propertyDescriptionControl1.TabIndex = 9;
            // 
            // textEditName
            // 
            this.textEditName.Location = new Point(127, 12);
            this.textEditName.Name = "textEditName";
            this.textEditName.Size = new Size(836, 20);
            this.textEditName.StyleController = this.layoutControl1;
            this.textEditName.TabIndex = 6;
            // 
            // gridControlDokumentrechte
            // 
            this.gridControlDokumentrechte.Location = new Point(24, 71);
            this.gridControlDokumentrechte.MainView = this.gridViewDokumentrechte;
            this.gridControlDokumentrechte.Name = "gridControlDokumentrechte";
            this.gridControlDokumentrechte.Size = new Size(927, 568);
            this.gridControlDokumentrechte.TabIndex = 5;
            this.gridControlDokumentrechte.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDokumentrechte});
            // 
            // gridViewDokumentrechte
            // 
            this.gridViewDokumentrechte.GridControl = this.gridControlDokumentrechte;
            this.gridViewDokumentrechte.Name = "gridViewDokumentrechte";
            this.gridViewDokumentrechte.OptionsFind.AlwaysVisible = true;
            // 
            // gridControlDialogrechte
            // 
            this.gridControlDialogrechte.Location = new Point(24, 71);
            this.gridControlDialogrechte.MainView = this.gridViewDialogrechte;
            this.gridControlDialogrechte.Name = "gridControlDialogrechte";
            this.gridControlDialogrechte.Size = new Size(927, 568);
            this.gridControlDialogrechte.TabIndex = 4;
            this.gridControlDialogrechte.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDialogrechte});
            // 
            // gridViewDialogrechte
            // 
            this.gridViewDialogrechte.GridControl = this.gridControlDialogrechte;
            this.gridViewDialogrechte.Name = "gridViewDialogrechte";
            this.gridViewDialogrechte.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridViewDialogrechte.OptionsFind.AlwaysVisible = true;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1,
            this.layoutControlItem3});
            this.Root.Name = "Root";
            this.Root.Size = new Size(975, 663);
            this.Root.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new Point(0, 24);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroupDialogrechte;
            this.tabbedControlGroup1.Size = new Size(955, 619);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupDialogrechte,
            this.layoutControlGroup1,
            this.layoutControlGroupDokumentrechte});
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlGroup2,
            this.splitterItem1});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new Size(931, 572);
            this.layoutControlGroup1.Text = "Zusatzrechte";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.propertyGridControlZusatzrechte;
            this.layoutControlItem4.Location = new Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(931, 314);
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.layoutControlGroup2.Location = new Point(0, 324);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new Size(931, 248);
            this.layoutControlGroup2.Text = "Auswahl-Information";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.propertyDescriptionControl1;
            this.layoutControlItem6.Location = new Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new Size(907, 203);
            this.layoutControlItem6.TextSize = new Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Inverted = true;
            this.splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem1.Location = new Point(0, 314);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new Size(931, 10);
            // 
            // layoutControlGroupDialogrechte
            // 
            this.layoutControlGroupDialogrechte.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroupDialogrechte.Location = new Point(0, 0);
            this.layoutControlGroupDialogrechte.Name = "layoutControlGroupDialogrechte";
            this.layoutControlGroupDialogrechte.Size = new Size(931, 572);
            this.layoutControlGroupDialogrechte.Text = "Dialogrechte";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControlDialogrechte;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(931, 572);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroupDokumentrechte
            // 
            this.layoutControlGroupDokumentrechte.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutControlGroupDokumentrechte.Location = new Point(0, 0);
            this.layoutControlGroupDokumentrechte.Name = "layoutControlGroupDokumentrechte";
            this.layoutControlGroupDokumentrechte.Size = new Size(931, 572);
            this.layoutControlGroupDokumentrechte.Text = "Dokumentrechte";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gridControlDokumentrechte;
            this.layoutControlItem2.Location = new Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(931, 572);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.textEditName;
            this.layoutControlItem3.Location = new Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(955, 24);
            this.layoutControlItem3.Text = "Rechtegruppe-Name:";
            this.layoutControlItem3.TextSize = new Size(103, 13);
            // 
            // autoGridColumnInitializerDialogrechte
            // 
            this.autoGridColumnInitializerDialogrechte.ColumnNamesToRemove = new string[] {
            "AufrufenEditable",
            "NeuEditable",
            "SpeichernEditable",
            "VorschauEditable",
            "ErzeugenEditable",
            "LöschenEditable",
            "VerschmelzenEditable",
            "Klassenname"};
            this.autoGridColumnInitializerDialogrechte.GridControl = this.gridControlDialogrechte;
            // 
            // autoGridColumnInitializerDokumentrechte
            // 
            this.autoGridColumnInitializerDokumentrechte.GridControl = this.gridControlDokumentrechte;
            // 
            // RechtegruppeControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "RechtegruppeControl";
            this.Size = new Size(975, 663);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlZusatzrechte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDokumentrechte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDokumentrechte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDialogrechte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDialogrechte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDialogrechte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDokumentrechte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Builds the full-text search screen in code. A layout control holds the search box with its
 * delete button, four filter labels, the results button, a standalone toolbar and the result grid.
 * Read-only properties hand these parts to the code that drives the screen, since this control has
 * no search logic of its own.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Auskunft.Forms
{
    /// <summary>
    /// Full-text search: the search terms, the four filter labels, the button shown when the
    /// results exceeded the limit, and the result grid.
    /// </summary>
    public class AuskunftControl : XtraUserControl
    {
        public AuskunftControl()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because standaloneBarDockControl1 is only
            // created there.
            Core.Forms.Configure.ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);
        }

        public ButtonEdit TextEditSuchbegriffe => buttonEditSuchbegriffe;
        public LabelControl LabelControlFilterArchiviert => labelControlFilterArchiviert;
        public LabelControl LabelControlFilterAuftragsliste => labelControlFilterAuftragsliste;
        public LabelControl LabelControlFilterFirma => labelControlFilterFirma;
        public LabelControl LabelControlFilterAdressliste => labelControlFilterAdressliste;
        public SimpleButton SimpleButtonFilterResults => simpleButtonFilterResults;
        /// <summary>
        /// Exposes the layout item as well as the button, so the button's slot in the layout can be
        /// reached.
        /// </summary>
        public LayoutControlItem LayoutControlItemFilterResults => layoutControlItemFilterResults;
        public GridControl GridControlErgebnisse => gridControlErgebnisse;
        public Bar Bar => bar1;

        /// <summary>
        /// The layout items that are not assigned to a field are passed layoutControl1 in their
        /// constructor, which places them in that layout.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            layoutControl1 = new LayoutControl();
            buttonEditSuchbegriffe = new ButtonEdit();
            labelControlFilterArchiviert = new LabelControl();
            labelControlFilterAuftragsliste = new LabelControl();
            labelControlFilterFirma = new LabelControl();
            labelControlFilterAdressliste = new LabelControl();
            simpleButtonFilterResults = new SimpleButton();
            barManager1 = new BarManager(components);
            bar1 = new Bar();
            standaloneBarDockControl1 = new StandaloneBarDockControl();
            gridControlErgebnisse = new GridControl();
            gridViewErgebnisse = new GridView();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            SuspendLayout();
            // 
            // search terms: the delete button clears and searches again
            // 
            buttonEditSuchbegriffe.Name = "buttonEditSuchbegriffe";
            buttonEditSuchbegriffe.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            labelControlFilterArchiviert.Name = "labelControlFilterArchiviert";
            labelControlFilterAuftragsliste.Name = "labelControlFilterAuftragsliste";
            labelControlFilterFirma.Name = "labelControlFilterFirma";
            labelControlFilterAdressliste.Name = "labelControlFilterAdressliste";
            simpleButtonFilterResults.Name = "simpleButtonFilterResults";
            // 
            // barManager1, bar1, standaloneBarDockControl1
            // 
            barManager1.Bars.Add(bar1);
            barManager1.Form = this;
            bar1.BarName = "Tools";
            bar1.DockStyle = BarDockStyle.Standalone;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.StandaloneBarDockControl = standaloneBarDockControl1;
            bar1.Text = "Tools";
            standaloneBarDockControl1.Manager = barManager1;
            standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            standaloneBarDockControl1.Height = 24;
            // 
            // gridControlErgebnisse
            // 
            gridControlErgebnisse.MainView = gridViewErgebnisse;
            gridControlErgebnisse.Name = "gridControlErgebnisse";
            gridControlErgebnisse.Height = 400;
            gridViewErgebnisse.GridControl = gridControlErgebnisse;
            gridViewErgebnisse.Name = "gridViewErgebnisse";
            autoGridColumnInitializer1.GridControl = gridControlErgebnisse;
            // 
            // layoutControl1
            // 
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Name = "layoutControl1";
            new LayoutControlItem(layoutControl1, buttonEditSuchbegriffe) { Text = "Suchbegriffe" };
            new LayoutControlItem(layoutControl1, labelControlFilterArchiviert) { TextVisible = false };
            new LayoutControlItem(layoutControl1, labelControlFilterAuftragsliste) { TextVisible = false };
            new LayoutControlItem(layoutControl1, labelControlFilterFirma) { TextVisible = false };
            new LayoutControlItem(layoutControl1, labelControlFilterAdressliste) { TextVisible = false };
            layoutControlItemFilterResults = new LayoutControlItem(layoutControl1, simpleButtonFilterResults) { TextVisible = false };
            new LayoutControlItem(layoutControl1, standaloneBarDockControl1) { TextVisible = false };
            new LayoutControlItem(layoutControl1, gridControlErgebnisse) { TextVisible = false };
            // 
            // AuskunftControl
            // 
            Controls.Add(layoutControl1);
            Name = "AuskunftControl";
            Size = new System.Drawing.Size(900, 600);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
        private ButtonEdit buttonEditSuchbegriffe;
        private LabelControl labelControlFilterArchiviert;
        private LabelControl labelControlFilterAuftragsliste;
        private LabelControl labelControlFilterFirma;
        private LabelControl labelControlFilterAdressliste;
        private SimpleButton simpleButtonFilterResults;
        private LayoutControlItem layoutControlItemFilterResults;
        private BarManager barManager1;
        private Bar bar1;
        private StandaloneBarDockControl standaloneBarDockControl1;
        private GridControl gridControlErgebnisse;
        private GridView gridViewErgebnisse;
        private AutoGridColumnInitializer autoGridColumnInitializer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // The initializer is created without the components container, so it has to be
                // disposed here on its own.
                autoGridColumnInitializer1?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

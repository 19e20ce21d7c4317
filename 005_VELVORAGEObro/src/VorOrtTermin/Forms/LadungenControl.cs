/*
 * Builds the appointment-letter form in code and exposes its inner controls through read-only
 * properties, so code outside the control can bind data and handle the buttons. The constructor
 * creates all controls first, then configures the standalone bar host and the column initializer.
 * Dispose releases the component container and, separately, the column initializer.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.VorOrtTermin.Forms
{
    /// <summary>
    /// Letters to an on-site appointment: the appointment data (place, date, time, order, process
    /// type, template, letter date) above the grid of the addresses to summon, and the buttons that
    /// edit the template, preview, create and close.
    /// </summary>
    public class LadungenControl : XtraUserControl
    {
        public LadungenControl()
        {
            // Must run first, because the two following lines use fields that are only assigned
            // here and would still be null before it.
            InitializeComponent();
            Core.Forms.Configure.ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);
            autoGridColumnInitializer1.ActiveLoaderFilter = true;
        }

        /// <summary>
        /// These getters hand out the live controls, not copies, so changes made through them act
        /// on the form as shown.
        /// </summary>
        public AutoGridColumnInitializer AutoGridColumnInitializer => autoGridColumnInitializer1;
        public LayoutControl LayoutControl => layoutControl1;
        public GridControl GridControl => gridControl1;
        public GridView GridView => gridView1;
        public Bar Bar => bar1;
        public TextEdit OrtControl => textEditOrt;
        public DateEdit TerminControl => dateEditTermin;
        public TextEdit ZeitControl => textEditZeit;
        public EditorWrapperControl AuftragControl => editorWrapperControlAuftrag;
        public EditorWrapperControl VorgangsArtControl => editorWrapperControlVorgangsart;
        public EditorWrapperControl GrenzterminVorlageControl => editorWrapperControlVorlage;
        public DateEdit DatumControl => dateEditDatum;
        public SimpleButton EditButton => simpleButtonBearbeiten;
        public SimpleButton PreviewButton => simpleButtonVorschau;
        public SimpleButton CreateButton => simpleButtonErstellen;
        public SimpleButton CloseButton => simpleButtonSchließen;

        /// <summary>
        /// Creates the controls, ties the bar to its manager and standalone dock and the view to
        /// the grid, and places every control as one item of the layout. ResumeLayout(false) ends
        /// the suspended layout without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            layoutControl1 = new LayoutControl();
            textEditOrt = new TextEdit();
            dateEditTermin = new DateEdit();
            textEditZeit = new TextEdit();
            editorWrapperControlAuftrag = new EditorWrapperControl();
            editorWrapperControlVorgangsart = new EditorWrapperControl();
            editorWrapperControlVorlage = new EditorWrapperControl();
            dateEditDatum = new DateEdit();
            barManager1 = new BarManager(components);
            bar1 = new Bar();
            standaloneBarDockControl1 = new StandaloneBarDockControl();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            simpleButtonBearbeiten = new SimpleButton();
            simpleButtonVorschau = new SimpleButton();
            simpleButtonErstellen = new SimpleButton();
            simpleButtonSchließen = new SimpleButton();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            SuspendLayout();
            // 
            // editors
            // 
            textEditOrt.Name = "textEditOrt";
            dateEditTermin.Name = "dateEditTermin";
            textEditZeit.Name = "textEditZeit";
            editorWrapperControlAuftrag.Name = "editorWrapperControlAuftrag";
            editorWrapperControlAuftrag.ResolveName = "GBAuftrag";
            editorWrapperControlVorgangsart.Name = "editorWrapperControlVorgangsart";
            editorWrapperControlVorgangsart.ResolveName = "GBVorgangsart#Grenztermine";
            editorWrapperControlVorlage.Name = "editorWrapperControlVorlage";
            editorWrapperControlVorlage.ResolveName = "GBGrenzterminVorlagen";
            dateEditDatum.Name = "dateEditDatum";
            // 
            // barManager1, bar1, standaloneBarDockControl1
            // 
            barManager1.Bars.Add(bar1);
            barManager1.DockControls.Add(standaloneBarDockControl1);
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
            // gridControl1, gridView1
            // 
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Height = 300;
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsView.ShowGroupPanel = false;
            autoGridColumnInitializer1.GridControl = gridControl1;
            // 
            // buttons
            // 
            simpleButtonBearbeiten.Name = "simpleButtonBearbeiten";
            simpleButtonBearbeiten.Text = "Vorlage bearbeiten";
            simpleButtonVorschau.Name = "simpleButtonVorschau";
            simpleButtonVorschau.Text = "Vorschau";
            simpleButtonErstellen.Name = "simpleButtonErstellen";
            simpleButtonErstellen.Text = "Erstellen";
            simpleButtonSchließen.Name = "simpleButtonSchließen";
            simpleButtonSchließen.Text = "Schließen";
            // 
            // layoutControl1: one item per control, top to bottom
            // 
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Name = "layoutControl1";
            new LayoutControlItem(layoutControl1, textEditOrt) { Text = "Ort" };
            new LayoutControlItem(layoutControl1, dateEditTermin) { Text = "Termin" };
            new LayoutControlItem(layoutControl1, textEditZeit) { Text = "Uhrzeit" };
            new LayoutControlItem(layoutControl1, editorWrapperControlAuftrag) { Text = "Auftrag" };
            new LayoutControlItem(layoutControl1, editorWrapperControlVorgangsart) { Text = "Vorgangsart" };
            new LayoutControlItem(layoutControl1, editorWrapperControlVorlage) { Text = "Vorlage" };
            new LayoutControlItem(layoutControl1, dateEditDatum) { Text = "Datum Schriftverkehr" };
            new LayoutControlItem(layoutControl1, standaloneBarDockControl1) { TextVisible = false };
            new LayoutControlItem(layoutControl1, gridControl1) { TextVisible = false };
            new LayoutControlItem(layoutControl1, simpleButtonBearbeiten) { TextVisible = false };
            new LayoutControlItem(layoutControl1, simpleButtonVorschau) { TextVisible = false };
            new LayoutControlItem(layoutControl1, simpleButtonErstellen) { TextVisible = false };
            new LayoutControlItem(layoutControl1, simpleButtonSchließen) { TextVisible = false };
            // 
            // LadungenControl
            // 
            Controls.Add(layoutControl1);
            Name = "LadungenControl";
            Size = new System.Drawing.Size(900, 700);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
        private TextEdit textEditOrt;
        private DateEdit dateEditTermin;
        private TextEdit textEditZeit;
        private EditorWrapperControl editorWrapperControlAuftrag;
        private EditorWrapperControl editorWrapperControlVorgangsart;
        private EditorWrapperControl editorWrapperControlVorlage;
        private DateEdit dateEditDatum;
        private BarManager barManager1;
        private Bar bar1;
        private StandaloneBarDockControl standaloneBarDockControl1;
        private GridControl gridControl1;
        private GridView gridView1;
        private SimpleButton simpleButtonBearbeiten;
        private SimpleButton simpleButtonVorschau;
        private SimpleButton simpleButtonErstellen;
        private SimpleButton simpleButtonSchließen;
        private AutoGridColumnInitializer autoGridColumnInitializer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // The column initializer is created without the components container, so disposing
                // the container does not reach it and it has to be disposed here on its own.
                autoGridColumnInitializer1?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

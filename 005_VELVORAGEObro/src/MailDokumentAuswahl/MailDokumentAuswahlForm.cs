/*
 * Lets the user pick the attachments for a mail in a grid of documents with OK and Cancel buttons.
 * The grid's rows come from the controller's Items, bound only once the form is shown.
 * InitializeComponent builds the grid, the column initializer and the buttons. The constructor
 * then hands them to the column and settings initializers.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.MailDokumentAuswahl.Initializers;
using VELVORA.GEObüro.MailDokumentAuswahl.Settings;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.MailDokumentAuswahl
{
    /// <summary>
    /// Lets the user tick the documents of a print job's order or address that go with the mail as
    /// attachments; OK keeps the ticks.
    /// </summary>
    public class MailDokumentAuswahlForm : XtraForm, INestedController
    {
        private readonly IMailDokumentAuswahlController controller;
        private GridControl gridControlDokumente;
        private GridView gridViewDokumente;
        private AutoGridColumnInitializer autoGridColumnInitializer1;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonAbbrechen;

        public MailDokumentAuswahlForm(IMailDokumentAuswahlController controller, ISettingsController settingsController)
        {
            this.controller = controller;
            // This must run before the two initializers below, since autoGridColumnInitializer1
            // and the grid are null until InitializeComponent creates them.
            InitializeComponent();
            new MailDokumentAuswahlColumnInitializer(autoGridColumnInitializer1);
            new MailDokumentAuswahlSettingsInitializer(this, settingsController);
            // The attachments are loaded before the form is shown, so they are bound when it shows.
            Shown += (_, __) => gridControlDokumente.DataSource = controller.Items;
        }

        public IControllerBase Controller => controller;

        public GridView GridViewDokumente => gridViewDokumente;

        private void InitializeComponent()
        {
            gridControlDokumente = new GridControl();
            gridViewDokumente = new GridView();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            simpleButtonOk = new SimpleButton();
            simpleButtonAbbrechen = new SimpleButton();
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            SuspendLayout();
            gridControlDokumente.MainView = gridViewDokumente;
            gridControlDokumente.Name = "gridControlDokumente";
            gridControlDokumente.Dock = DockStyle.Fill;
            gridViewDokumente.GridControl = gridControlDokumente;
            gridViewDokumente.Name = "gridViewDokumente";
            gridViewDokumente.OptionsView.ShowGroupPanel = false;
            autoGridColumnInitializer1.GridControl = gridControlDokumente;
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Text = "OK";
            simpleButtonOk.DialogResult = DialogResult.OK;
            simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            simpleButtonAbbrechen.Text = "Abbrechen";
            simpleButtonAbbrechen.DialogResult = DialogResult.Cancel;
            panelButtons.Controls.Add(simpleButtonAbbrechen);
            panelButtons.Controls.Add(simpleButtonOk);
            Controls.Add(gridControlDokumente);
            Controls.Add(panelButtons);
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonAbbrechen;
            Name = "MailDokumentAuswahlForm";
            Text = "Anhänge auswählen";
            Size = new System.Drawing.Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The column initializer belongs to no components container, so the form disposes it
            // itself, and only when disposing is true.
            if (disposing)
                autoGridColumnInitializer1?.Dispose();
            base.Dispose(disposing);
        }
    }
}

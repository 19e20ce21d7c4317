/*
 * Shows the controller's document items in a grid above a right-to-left row of buttons. Abbrechen
 * is added first, so it sits rightmost, with OK to its left. The buttons' DialogResult values,
 * together with AcceptButton and CancelButton, let a modal showing close with OK on Enter or
 * Cancel on Escape.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.DokumentAuswahl
{
    /// <summary>
    /// Lets the user tick documents of an order; OK keeps the ticks, Abbrechen discards the choice.
    /// </summary>
    public class DokumentAuswahlForm : XtraForm, INestedController
    {
        private readonly IDokumentAuswahlController controller;
        private GridControl gridControlDokumente;
        private GridView gridViewDokumente;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonAbbrechen;

        public DokumentAuswahlForm(IDokumentAuswahlController controller)
        {
            this.controller = controller;
            InitializeComponent();
            // The documents are loaded before the form is shown, so they are bound when it shows.
            Shown += (_, __) => gridControlDokumente.DataSource = controller.Items;
        }

        /// <summary>
        /// Exposes the same controller through INestedController, typed as IControllerBase.
        /// </summary>
        public IControllerBase Controller => controller;

        public GridView GridViewDokumente => gridViewDokumente;

        private void InitializeComponent()
        {
            gridControlDokumente = new GridControl();
            gridViewDokumente = new GridView();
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
            Name = "DokumentAuswahlForm";
            Text = "Dokumente auswählen";
            Size = new System.Drawing.Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}

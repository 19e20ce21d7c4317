/*
 * Builds the distribution dialog around an IBuchungsViewModel. The constructor wires the grid
 * column initializers, the booking grid's policy manager and the Ok button's command, and Load
 * binds both grids to the model's data sources. The amounts label is rewritten on load and
 * whenever SaveCommand raises CanExecuteChanged, so it follows each edit. Each grid has its own
 * AutoGridColumnInitializer, owned by the form and disposed with it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Kontoauszüge.Forms
{
    /// <summary>
    /// The dialog in which a bank statement amount is distributed over the bookings of an invoice:
    /// it shows the bookings (amounts with the sign of the statement, bookings that existed before
    /// read-only by the view model's policies), the Vorgänge of the order and the amounts of the
    /// statement. Ok saves the bookings through the view model's SaveCommand, which only runs while
    /// the distributed total still matches; Abbruch closes with DialogResult.Cancel.
    /// </summary>
    public class BuchungsVerteilungsForm : XtraForm
    {
        private readonly IBuchungsViewModel model;

        private readonly AutoGridColumnInitializer buchungenInitializer = new AutoGridColumnInitializer();
        private readonly AutoGridColumnInitializer vorgängeInitializer = new AutoGridColumnInitializer();
        private GridControl gridControlBuchungen;
        private GridView gridViewBuchungen;
        private GridControl gridControlVorgänge;
        private GridView gridViewVorgänge;
        private LabelControl labelBeträge;
        private PanelControl panelButtons;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonAbbruch;

        public BuchungsVerteilungsForm(IBuchungsViewModel model, IDbConnector connector)
        {
            this.model = model;
            InitializeComponent();

            // The lookups of the grids read through the given connector, inside its open
            // transaction.
            foreach (var initializer in new[] { buchungenInitializer, vorgängeInitializer })
            {
                // ExternallyOwned keeps the initializers' Autofac containers from disposing the
                // connector when they are disposed, so the connector stays the caller's to close.
                initializer.AutoGridColumnManager.ContainerBuilder.RegisterInstance(connector).As<IDbConnector>().ExternallyOwned();
            }
            buchungenInitializer.GridControl = gridControlBuchungen;
            vorgängeInitializer.GridControl = gridControlVorgänge;
            // Only the bookings grid gets the policy manager; the Vorgänge grid is made wholly
            // read-only in Load instead.
            buchungenInitializer.AutoGridColumnManager.SetPolicyManager(gridViewBuchungen, model.PolicyManager);

            simpleButtonOk.AddCommand(model.SaveCommand);
            // Each edit of an amount re-checks the command, so the shown difference follows it.
            model.SaveCommand.CanExecuteChanged += (_, __) => ShowBeträge();

            Load += BuchungsVerteilungsForm_Load;
        }

        private void BuchungsVerteilungsForm_Load(object sender, EventArgs e)
        {
            gridControlBuchungen.DataSource = model.DataSource;
            buchungenInitializer.LoadData(true);
            // The booking amount is edited as BetragNegiert, with the sign of the statement.
            var betrag = gridViewBuchungen.Columns.ColumnByFieldName("Betrag");
            // ColumnByFieldName returns null when LoadData created no Betrag column; in that case
            // nothing is hidden and no exception occurs.
            if (betrag != null)
                betrag.Visible = false;

            gridControlVorgänge.DataSource = model.VorgangsDataSource;
            vorgängeInitializer.LoadData(true);
            // The Vorgänge are shown for reference only, so no cell of this grid can be edited.
            gridViewVorgänge.OptionsBehavior.Editable = false;

            ShowBeträge();
        }

        private void ShowBeträge()
        {
            // The C format takes the current culture's currency symbol and decimals; for example,
            // 1234.5 in de-DE shows as 1.234,50 €.
            var c = CultureInfo.CurrentCulture;
            labelBeträge.Text = string.Format(c, "Kontoauszug: {0:C}    bestehende Buchungen: {1:C}    Differenz: {2:C}",
                model.KontoauszugsBetrag, model.BestehenderBuchungsBetrag, model.DiffBetrag);
        }

        private void InitializeComponent()
        {
            gridControlBuchungen = new GridControl();
            gridViewBuchungen = new GridView();
            gridControlVorgänge = new GridControl();
            gridViewVorgänge = new GridView();
            labelBeträge = new LabelControl();
            panelButtons = new PanelControl();
            simpleButtonOk = new SimpleButton();
            simpleButtonAbbruch = new SimpleButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            gridControlBuchungen.Dock = DockStyle.Fill;
            gridControlBuchungen.MainView = gridViewBuchungen;
            gridControlBuchungen.Name = "gridControlBuchungen";
            gridControlBuchungen.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewBuchungen });
            gridViewBuchungen.GridControl = gridControlBuchungen;
            gridViewBuchungen.Name = "gridViewBuchungen";
            gridViewBuchungen.OptionsView.ShowGroupPanel = false;

            gridControlVorgänge.Dock = DockStyle.Bottom;
            gridControlVorgänge.Height = 150;
            gridControlVorgänge.MainView = gridViewVorgänge;
            gridControlVorgänge.Name = "gridControlVorgänge";
            gridControlVorgänge.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewVorgänge });
            gridViewVorgänge.GridControl = gridControlVorgänge;
            gridViewVorgänge.Name = "gridViewVorgänge";
            gridViewVorgänge.OptionsView.ShowGroupPanel = false;

            labelBeträge.Dock = DockStyle.Top;
            labelBeträge.Name = "labelBeträge";
            labelBeträge.Padding = new Padding(6);

            simpleButtonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            simpleButtonOk.DialogResult = DialogResult.OK;
            simpleButtonOk.Location = new System.Drawing.Point(524, 9);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(80, 22);
            simpleButtonOk.Text = "Ok";

            simpleButtonAbbruch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            simpleButtonAbbruch.DialogResult = DialogResult.Cancel;
            simpleButtonAbbruch.Location = new System.Drawing.Point(610, 9);
            simpleButtonAbbruch.Name = "simpleButtonAbbruch";
            simpleButtonAbbruch.Size = new System.Drawing.Size(80, 22);
            simpleButtonAbbruch.Text = "Abbruch";

            panelButtons.Controls.Add(simpleButtonOk);
            panelButtons.Controls.Add(simpleButtonAbbruch);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new System.Drawing.Size(700, 40);

            CancelButton = simpleButtonAbbruch;
            ClientSize = new System.Drawing.Size(700, 500);
            Controls.Add(gridControlBuchungen);
            Controls.Add(gridControlVorgänge);
            Controls.Add(labelBeträge);
            Controls.Add(panelButtons);
            Name = "BuchungsVerteilungsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Buchungen verteilen";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both initializers are created by field initializers outside any container, so
                // only this call disposes them.
                buchungenInitializer.Dispose();
                vorgängeInitializer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

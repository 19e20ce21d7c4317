/*
 * Lets the user finish a service-portal application for one order. The controller supplies the
 * invoice rows, the attachments and the comment, and the form only binds to them. The controller's
 * DataSent event closes the form with OK, while Abbrechen or Escape closes it with Cancel. The
 * invoice grid's layout is restored on Load and saved on close.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.GEObüro.BwPortal
{
    /// <summary>
    /// Completes a service-portal application: the fee notices to send (ticked in the grid), the
    /// attachments, and the comment; Senden runs the controller's send command and the form closes
    /// once everything was sent.
    /// </summary>
    public class BwEnaioAntragSendenForm : XtraForm
    {
        /// <summary>
        /// Key under which the settings controller keeps the invoice grid's layout; a saved layout
        /// is found again only under the same key.
        /// </summary>
        private const string SettingsGuid_Rechnungen = "5C2E7C41-7F0D-4B8E-9E55-2B1B5B0D6A31";

        private readonly BwPortalAntragSendenController controller;
        private readonly ISettingsController settingsController;

        private GridControl gridControlRechnungen;
        private GridView gridViewRechnungen;
        private ListBoxControl listBoxAnhänge;
        private SimpleButton simpleButtonAnhänge;
        private MemoEdit memoEditKommentar;
        private SimpleButton simpleButtonSenden;
        private SimpleButton simpleButtonAbbrechen;

        public BwEnaioAntragSendenForm(BwPortalAntragSendenController controller, ISettingsController settingsController)
        {
            this.controller = controller;
            this.settingsController = settingsController;
            InitializeComponent();

            gridControlRechnungen.DataSource = controller.Rechnungen;
            listBoxAnhänge.DataSource = controller.Anhänge;
            listBoxAnhänge.DisplayMember = "Name";
            // OnPropertyChanged writes each change of the memo to the controller's Kommentar at
            // once, so the send command sees the text even while the memo still has focus.
            memoEditKommentar.DataBindings.Add("EditValue", controller, nameof(controller.Kommentar), true, DataSourceUpdateMode.OnPropertyChanged);
            simpleButtonSenden.AddCommand(controller.SendDataComand);
            simpleButtonAnhänge.Click += (_, __) => AddAnhänge();
            controller.DataSent += Controller_DataSent;

            // The grid must be registered before Load, where Restore applies the stored layout to
            // it.
            settingsController.SettingItemProvider.Add(gridControlRechnungen, SettingsGuid_Rechnungen);
            Load += (_, __) => settingsController.Restore();
            FormClosed += (_, __) =>
            {
                // Unsubscribing here stops a later DataSent from reaching this closed form and
                // lets the controller drop its reference to it.
                controller.DataSent -= Controller_DataSent;
                settingsController.Save();
            };
        }

        /// <summary>
        /// Shows the form for the order with the given number.
        /// </summary>
        public DialogResult ShowDialog(string auftragsnummer)
        {
            Text = $"Service BW Portal-Antrag abschließen - {auftragsnummer}";
            return ShowDialog();
        }

        private void Controller_DataSent(object sender, EventArgs e)
        {
            // Setting OK before Close makes ShowDialog return OK; the cancel button returns Cancel
            // instead.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void AddAnhänge()
        {
            using (var dialog = new OpenFileDialog { Multiselect = true, Title = "Anhänge hinzufügen" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    controller.AddAnhänge(dialog.FileNames);
                }
            }
        }

        private void InitializeComponent()
        {
            gridControlRechnungen = new GridControl();
            gridViewRechnungen = new GridView();
            listBoxAnhänge = new ListBoxControl();
            simpleButtonAnhänge = new SimpleButton();
            memoEditKommentar = new MemoEdit();
            simpleButtonSenden = new SimpleButton();
            simpleButtonAbbrechen = new SimpleButton();
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            SuspendLayout();

            gridControlRechnungen.MainView = gridViewRechnungen;
            gridControlRechnungen.Name = "gridControlRechnungen";
            gridControlRechnungen.Dock = DockStyle.Fill;
            gridViewRechnungen.GridControl = gridControlRechnungen;
            gridViewRechnungen.Name = "gridViewRechnungen";
            gridViewRechnungen.OptionsView.ShowGroupPanel = false;

            listBoxAnhänge.Name = "listBoxAnhänge";
            listBoxAnhänge.Dock = DockStyle.Bottom;
            listBoxAnhänge.Height = 100;
            simpleButtonAnhänge.Name = "simpleButtonAnhänge";
            simpleButtonAnhänge.Text = "Anhänge hinzufügen ...";
            simpleButtonAnhänge.Dock = DockStyle.Bottom;
            memoEditKommentar.Name = "memoEditKommentar";
            memoEditKommentar.Dock = DockStyle.Bottom;
            memoEditKommentar.Height = 80;

            simpleButtonSenden.Name = "simpleButtonSenden";
            simpleButtonSenden.Text = "Senden";
            simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            simpleButtonAbbrechen.Text = "Abbrechen";
            simpleButtonAbbrechen.DialogResult = DialogResult.Cancel;
            panelButtons.Controls.Add(simpleButtonAbbrechen);
            panelButtons.Controls.Add(simpleButtonSenden);

            Controls.Add(gridControlRechnungen);
            Controls.Add(simpleButtonAnhänge);
            Controls.Add(listBoxAnhänge);
            Controls.Add(memoEditKommentar);
            Controls.Add(panelButtons);
            CancelButton = simpleButtonAbbrechen;
            Name = "BwEnaioAntragSendenForm";
            Size = new System.Drawing.Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}

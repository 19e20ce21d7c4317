/*
 * Builds the overwrite dialog in code: a checkbox bound to the controller's Überschreiben, a grid
 * of the controller's invoices with a radio-style Auswahl column, and two buttons. Ticking a radio
 * sets the controller's SelectedRechnung, and any change of SelectedRechnung, from either side,
 * moves the grid focus to that invoice. The form and the grid layout are registered with the
 * settings infrastructure for the current user. On closing with OK, the controller's Accept is
 * called, and any exception it throws cancels the close.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Components;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// Dialog before an invoice is printed: overwrite one of the job's invoices (chosen by radio
    /// button, the current invoice preselected) or write a new one. OK runs the controller's
    /// checks; a failed check keeps the dialog open. Built like AngebotÜberschreibenForm.
    /// </summary>
    public class RechnungÜberschreibenForm : XtraForm
    {
        private readonly RechnungÜberschreibenController controller;
        /// <summary>
        /// Resolved once in the constructor, so every PropertyChanged event is compared against the
        /// same name.
        /// </summary>
        private readonly string propertyNameSelectedRechnung;
        private readonly CheckEdit checkEditRechnungÜberschreiben;
        private readonly GridControl gridControlRechnungen;
        private readonly GridView gridView1;
        private readonly RepositoryItemCheckEdit repositoryItemCheckEditAuswahl;

        public RechnungÜberschreibenForm(RechnungÜberschreibenController controller, IDbConnector connector, IGEObüroParameter parameter)
        {
            this.controller = controller;
            propertyNameSelectedRechnung = controller.GetPropertyName(() => controller.SelectedRechnung);

            Text = "Rechnung überschreiben";
            Width = 560;
            Height = 440;
            StartPosition = FormStartPosition.CenterParent;

            checkEditRechnungÜberschreiben = new CheckEdit { Name = "checkEditRechnungÜberschreiben", Dock = DockStyle.Top };
            checkEditRechnungÜberschreiben.Properties.Caption = "Rechnung überschreiben";

            // The Auswahl cells are drawn as radio buttons; the row that counts as chosen is the
            // controller's SelectedRechnung, which the change handler sets.
            repositoryItemCheckEditAuswahl = new RepositoryItemCheckEdit { Name = "repositoryItemCheckEditAuswahl", CheckStyle = CheckStyles.Radio, RadioGroupIndex = 0 };
            gridControlRechnungen = new GridControl { Name = "gridControlRechnungen", Dock = DockStyle.Fill };
            gridView1 = new GridView { Name = "gridView1", GridControl = gridControlRechnungen };
            gridControlRechnungen.MainView = gridView1;
            gridControlRechnungen.RepositoryItems.Add(repositoryItemCheckEditAuswahl);
            // Only the four columns below are shown, not every property of the invoice rows.
            gridView1.OptionsBehavior.AutoPopulateColumns = false;
            gridView1.Columns.AddRange(new GridColumn[]
            {
                new GridColumn { Caption = "Auswahl", FieldName = nameof(IÜberschreibbareRechnung.Auswahl), ColumnEdit = repositoryItemCheckEditAuswahl, Visible = true, VisibleIndex = 0, Width = 50 },
                CreateReadOnlyColumn("Rechnung", nameof(IÜberschreibbareRechnung.Nummer), 1),
                CreateReadOnlyColumn("Info", nameof(IÜberschreibbareRechnung.Info), 2),
                CreateReadOnlyColumn("Bearbeitet von", nameof(IÜberschreibbareRechnung.DokumentMonitorBenutzername), 3),
            });

            // The Weiter button carries DialogResult OK, so pressing it starts a close that the
            // FormClosing handler can still stop.
            var simpleButtonOk = new SimpleButton { Name = "simpleButtonOk", Text = "Weiter", DialogResult = DialogResult.OK, Width = 78 };
            var simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Width = 78 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { simpleButtonCancel, simpleButtonOk });

            // Fill is added first and the docked bars after it, so the buttons and the checkbox
            // are docked before the grid takes the remaining space.
            Controls.Add(gridControlRechnungen);
            Controls.Add(checkEditRechnungÜberschreiben);
            Controls.Add(buttons);
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonCancel;

            InitEvents();
            InitDataBinding();
            // Registers the form and the invoice grid under fixed keys with the settings for this
            // user, so their layout is kept between openings.
            new FormSettingsInitializer(this, Text, "6F0E1C2A-1D0B-4C57-9C43-3B8E7F1A5D20", connector, parameter.UserID)
                .SettingsController.SettingItemProvider.Add(gridControlRechnungen, "3C6B2A8E-52F4-4F3D-8D6A-0E7C4B9A1F11", "RechnungenGrid");
            // The data source is set after bindings and settings are in place.
            gridControlRechnungen.DataSource = this.controller.DataSource;
        }

        private static GridColumn CreateReadOnlyColumn(string caption, string fieldName, int visibleIndex)
        {
            var column = new GridColumn { Caption = caption, FieldName = fieldName, Visible = true, VisibleIndex = visibleIndex, Width = 140 };
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.ReadOnly = true;
            return column;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focuses the preselected invoice only once the form is visible.
            SetFocusRow();
        }

        private void InitDataBinding()
        {
            // The checkbox's EditValue is bound to the controller's Überschreiben, so the checkbox
            // both shows and sets whether an invoice is overwritten.
            checkEditRechnungÜberschreiben.DataBindings.Add(nameof(checkEditRechnungÜberschreiben.EditValue), controller, controller.GetPropertyName(() => controller.Überschreiben));
            repositoryItemCheckEditAuswahl.EditValueChanged += repositoryItemCheckEditAuswahl_EditValueChanged;
            controller.PropertyChanged += (sender, e) =>
            {
                // Only a change of SelectedRechnung moves the focus; the controller's other
                // notifications are ignored here.
                if (e.PropertyName == propertyNameSelectedRechnung)
                {
                    SetFocusRow();
                }
            };
        }

        private void SetFocusRow()
        {
            if (controller.SelectedRechnung != null)
            {
                // The position of the invoice in DataSource is used as the grid row handle.
                gridView1.FocusedRowHandle = controller.DataSource.IndexOf(controller.SelectedRechnung);
            }
        }

        private void InitEvents()
        {
            checkEditRechnungÜberschreiben.CheckedChanged += (_, __) =>
            {
                // The invoice list can only be used while overwriting is checked.
                gridControlRechnungen.Enabled = checkEditRechnungÜberschreiben.Checked;
            };
            FormClosing += (sender, e) =>
            {
                // Only an OK close is checked; Abbrechen and the window's close box skip Accept.
                if (DialogResult == DialogResult.OK)
                {
                    try
                    {
                        controller.Accept();
                    }
                    catch
                    {
                        // The exception is swallowed and the close is cancelled, so the dialog
                        // stays open with the user's choices intact.
                        e.Cancel = true;
                    }
                }
            };
        }

        private void repositoryItemCheckEditAuswahl_EditValueChanged(object sender, EventArgs e)
        {
            // The handler detaches itself while it commits and refreshes, so the value changes
            // caused by CloseEditor and RefreshData do not run it again.
            repositoryItemCheckEditAuswahl.EditValueChanged -= repositoryItemCheckEditAuswahl_EditValueChanged;
            // Commits the clicked radio into the row before the row is read.
            gridView1.CloseEditor();
            // The clicked row is the focused one, so the focused row handle gives the invoice just
            // chosen.
            controller.SelectedRechnung = (IÜberschreibbareRechnung)gridView1.GetRow(gridView1.FocusedRowHandle);
            // Redraws all rows so that every row's Auswahl is read again after the selection
            // changes.
            gridView1.RefreshData();
            repositoryItemCheckEditAuswahl.EditValueChanged += repositoryItemCheckEditAuswahl_EditValueChanged;
        }
    }
}

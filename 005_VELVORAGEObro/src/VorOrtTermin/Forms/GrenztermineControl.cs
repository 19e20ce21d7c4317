/*
 * Configures the designer-built grid, whose main view has a detail level on the "Beteiligte"
 * relation. The constructor registers foreign-key lookup names and the date fields "Datum",
 * "Frist" and "Ende" with the auto column initializer, turns on its loader filter, makes both
 * views editable and attaches a behavior to the main view. SetAnwesendColumnVisible toggles the
 * "Anwesend" detail column, which the designer leaves hidden.
 */
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.GEObüro.VorOrtTermin.Forms
{
    public partial class GrenztermineControl : DevExpress.XtraEditors.XtraUserControl
    {
        public GrenztermineControl()
        {
            InitializeComponent();
            Core.Forms.Configure.ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);

            InitForeignKeyColumnNames();
            ActivateLoaderfilter();

            // Runs after InitializeComponent, so it overrides the designer's ReadOnly = true on
            // the detail view.
            gridViewMain.OptionsBehavior.ReadOnly = false;
            gridViewDetails.OptionsBehavior.ReadOnly = false;

            gridColumnButtonLadungen.ImageOptions.Image = Icons16.Adress_Schriftverkehr_16x16;

            // Main view konfigurieren
            VELVORA.GEObüro.Forms.Configure.ConfigureGridViewWithDetails.Configure(gridViewMain);

            new PreventSchriftverkehrFürNeueLadungenBehavior(GridViewMain);

            ((Core.Forms.DefaultGridColumnManager)autoGridColumnInitializer1.AutoGridColumnManager.Manager).DateFields.AddRange(new[] { "Datum", "Frist", "Ende" });
        }

        private void InitForeignKeyColumnNames()
        {
            Dictionary<string, string> dict = autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames;

            // Keys are column FieldName values. Dictionary.Add throws on a duplicate key, so
            // "VorgangsartId", used by both views, is registered only once.
            dict.Add("Status", "#GrenztermineStatus");
            dict.Add("AuftragId", $"#{nameof(Auftrag)}");
            dict.Add("GemarkungsId", "#Gemarkung");
            dict.Add("Öbvi", "#Mitarbeiter#VorOrtTermin");
            dict.Add("BearbeiterId", "#Benutzer#Bearbeiter");

            dict.Add("DokumentId", "#Dokument");
            dict.Add("BeteiligteStatus", "#GrenztermineBeteiligteStatus");
            dict.Add("VorgangsartId", "#Vorgangsart#Grenztermine");
            dict.Add("AdresseId", $"#{nameof(Adresse)}");
        }

        private void ActivateLoaderfilter()
        {
            autoGridColumnInitializer1.ActiveLoaderFilter = true;
        }

        /// <summary>
        /// Returns the previous Visible flag and VisibleIndex so a caller can restore them by
        /// passing the pair back in. The default index of -1 keeps the position set by showing the column.
        /// </summary>
        public (bool width, int index) SetAnwesendColumnVisible(bool visible, int index = -1) => SetColumnVisisble(gridColumnAnwesend, visible, index);

        private (bool width, int index) SetColumnVisisble(DevExpress.XtraGrid.Columns.GridColumn column, bool visible, int index)
        {
            var oldVisible = column.Visible;
            var oldIndex = column.VisibleIndex;

            column.Visible = visible;
            // A negative index leaves whatever VisibleIndex showing the column produced; 2 would
            // move the column to the third visible slot.
            if (index >= 0)
                column.VisibleIndex = index;

            return (oldVisible, oldIndex);
        }
    }
}

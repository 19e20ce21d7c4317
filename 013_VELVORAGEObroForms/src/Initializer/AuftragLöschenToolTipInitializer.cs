/*
 * Sets up the controls of a dialog for deleting orders or parts of their data. The first class
 * gives fifteen info icons the same look and a fixed German tooltip each, and keeps no state after
 * its constructor returns. The second class keeps references to the option controls and fills the
 * two enum combo boxes with their defaults. It subscribes to CheckedChanged on both radio buttons
 * and on four checkboxes. Each handler leads to one method that rebuilds every Enabled flag from
 * the current Checked values, and the constructor also calls that method once at the end.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using VELVORA.Ressource;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Enums;

namespace VELVORA.GEObüro.Forms.Initializer
{
    /// <summary>
    /// Gives the fifteen info icons of the order delete dialog a shared image and style and sets
    /// the tooltip describing each option.
    /// </summary>
    internal class AuftragLöschenToolTipInitializer
    {
        /// <summary>
        /// All the work happens inside the constructor and the class has no fields, so the instance
        /// is not needed afterwards. Each parameter is dereferenced, both in the styling loop and
        /// in the tooltip assignments.
        /// </summary>
        public AuftragLöschenToolTipInitializer(
            PictureEdit infoKomplettLöschen, // Aufträge komplett löschen
            PictureEdit infoStammdaten, // Stammdaten
            PictureEdit infoVorgänge, // Vorgänge
            PictureEdit infoFlurstücke, // Flurstücke
            PictureEdit infoAdresszuordnung, // Adresszuordnung
            PictureEdit infoAuftragslisten, // Auftragslisten
            PictureEdit infoStunden, // Stunden
            PictureEdit infoNebenkosten, // Nebenkosten
            PictureEdit infoBemerkungen, // Bemerkungen
            PictureEdit infoSchätzung, // Schätzung
            PictureEdit infoGrafik, // Grafik
            PictureEdit infoAktenwanderung, // Aktenwanderung
            PictureEdit infoTermine, // Termine
            PictureEdit infoRechnungsansätze, // Rechnungsansätze
            PictureEdit infoDokumente // Dokumente
        )
        {
            // The image is read once, and that one instance is assigned to all fifteen icons.
            var toolTipImage = Resources.information_11x11;

            // The list exists only to apply the same styling to all icons in one pass. A new info
            // icon has to be added both here and to the tooltip assignments below.
            new List<PictureEdit>()
            {
                infoKomplettLöschen,
                infoStammdaten,
                infoVorgänge,
                infoFlurstücke,
                infoAdresszuordnung,
                infoAuftragslisten,
                infoStunden,
                infoNebenkosten,
                infoBemerkungen,
                infoSchätzung,
                infoGrafik,
                infoAktenwanderung,
                infoTermine,
                infoRechnungsansätze,
                infoDokumente
            }.ForEach(
                delegate(PictureEdit pictureEdit)
                {
                    pictureEdit.Image = toolTipImage;
                    // A transparent background, a centered picture and no border make each icon
                    // show only the information image.
                    pictureEdit.BackColor = System.Drawing.Color.Transparent;
                    pictureEdit.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                    pictureEdit.BorderStyle = BorderStyles.NoBorder;
                }
            );

            // The tooltip texts are independent of the styling above, so their order does not
            // matter. The escaped quotes in two texts appear as literal quotation marks.
            infoKomplettLöschen.ToolTip = "Alle ausgewählten Aufträge inkl. ihrer Abschnitte und der dazugehörigen Daten (Stammdaten, Rechnungen, Vorgänge, ...) werden gelöscht.";
            infoStammdaten.ToolTip = "Die Stammdaten der gewählten Aufträge werden geleert.";
            infoVorgänge.ToolTip = "Die Vorgänge der gewählten Art werden gelöscht (inkl. Drucklisteneinträge).";
            infoFlurstücke.ToolTip = "Die Gemarkungszuordnung wird gelöst.";
            infoAdresszuordnung.ToolTip = "\"Alle\" oder nur \"anonymisierte\" Adressen werden vom Auftrag gelöst.";
            infoAuftragslisten.ToolTip = "Alle ausgewählten Aufträge werden aus den Auftragslisten gelöst.";
            infoStunden.ToolTip = "Die Stunden zu den gewählten Aufträgen werden aus dem Tagebuch gelöscht.";
            infoNebenkosten.ToolTip = "Die Nebenkosten der gewählten Aufträgen werden gelöscht und aus den Ansätzen entfernt.";
            infoBemerkungen.ToolTip = "Es wird entweder die Registerkarte \"Bemerkungen\" oder alle Bemerkungsfelder (Register Bemerkungen, Aktenwanderung, Stunden, Adresszuordnung, Vorgänge) gelöscht.";
            infoSchätzung.ToolTip = "Die Schätzung zum Auftrag wird zurückgesetzt.";
            infoGrafik.ToolTip = "Die WMS-Auswahl des Auftrags wird zurückgesetzt.";
            infoAktenwanderung.ToolTip = "Die Lagerort-Historien der gewählten Aufträge werden gelöscht.";
            infoTermine.ToolTip = "Die Zuordnung zu den Auftragsterminen werden gelöst.";
            infoRechnungsansätze.ToolTip = "Die Rechnungsansätze zu den gewählten Aufträgen werden gelöscht.";
            infoDokumente.ToolTip = "Alle Dokumente werden gelöscht (inkl. Drucklisteneinträge).";

        }

    }
    
    /// <summary>
    /// Enables the per-data delete options only while "delete order data" is selected, and enables
    /// dependent editors only when their checkbox is checked.
    /// </summary>
    public class AufträgeLöschenEnableInitializer
    {
        /// <summary>
        /// This is the master switch that SetDetailChecksEnabled reads. The other radio button is
        /// not stored, because only its handler's closure uses it.
        /// </summary>
        private readonly CheckEdit radioButtonAuftragsdatenLöschen;
        private readonly CheckEdit chkDeleteStammdaten;
        private readonly CheckEdit chkDeleteFlurstücke;
        private readonly CheckEdit chkDeleteAdressen;
        /// <summary>
        /// Its items come from AdressenLöschenTyp, and it is enabled only while chkDeleteAdressen
        /// is checked.
        /// </summary>
        private readonly ImageComboBoxEdit imageComboboxEditAdressenTyp;
        private readonly CheckEdit chkDeleteAuftragslisten;
        private readonly CheckEdit chkDeleteStunden;
        private readonly CheckEdit chkDeleteNebenkosten;
        private readonly CheckEdit chkDeleteBemerkungen;
        /// <summary>
        /// Its items come from BemerkungenLöschenTyp, and it is enabled only while
        /// chkDeleteBemerkungen is checked.
        /// </summary>
        private readonly ImageComboBoxEdit imageComboboxEditBemerkungenTyp;
        private readonly CheckEdit chkDeleteSchätzung;
        private readonly CheckEdit chkDeleteGrafik;
        private readonly CheckEdit chkDeleteAktenwanderung;
        private readonly CheckEdit chkDeleteTermine;
        private readonly CheckEdit chkDeleteVorgänge;
        private readonly CheckEdit chkDeleteDokumente;
        private readonly CheckEdit chkDeleteRechnungsansätze;
        /// <summary>
        /// Both the wrapper and its Edit are used. The wrapper's Enabled flag is switched, and the
        /// inner editor's ReadOnly flag follows it.
        /// </summary>
        private readonly EditorWrapperControl wrapperControlVorgangsart;

        /// <summary>
        /// The field assignments come in a different order from the parameters, but they are plain
        /// copies, so the order has no effect. All of them are in place before the first
        /// SetDetailChecksEnabled call at the end.
        /// </summary>
        public AufträgeLöschenEnableInitializer(CheckEdit radioButtonAufträgeLöschen, CheckEdit radioButtonAuftragsdatenLöschen, CheckEdit chkDeleteStammdaten, CheckEdit chkDeleteVorgänge,
            EditorWrapperControl wrapperControlVorgangsart, CheckEdit chkDeleteDokumente, CheckEdit chkDeleteFlurstücke, CheckEdit chkDeleteAdressen,
            ImageComboBoxEdit imageComboboxEditAdressenTyp, CheckEdit chkDeleteAuftragslisten, CheckEdit chkDeleteStunden, CheckEdit chkDeleteNebenkosten,
            CheckEdit chkDeleteBemerkungen, ImageComboBoxEdit imageComboboxEditBemerkungenTyp, CheckEdit chkDeleteSchätzung, CheckEdit chkDeleteGrafik,
            CheckEdit chkDeleteAktenwanderung, CheckEdit chkDeleteTermine, CheckEdit chkDeleteRechnungsansätze)
        {
            this.radioButtonAuftragsdatenLöschen = radioButtonAuftragsdatenLöschen;
            this.wrapperControlVorgangsart = wrapperControlVorgangsart;
            this.chkDeleteRechnungsansätze = chkDeleteRechnungsansätze;
            this.chkDeleteDokumente = chkDeleteDokumente;
            this.chkDeleteVorgänge = chkDeleteVorgänge;
            this.chkDeleteTermine = chkDeleteTermine;
            this.chkDeleteAktenwanderung = chkDeleteAktenwanderung;
            this.chkDeleteGrafik = chkDeleteGrafik;
            this.chkDeleteSchätzung = chkDeleteSchätzung;
            this.chkDeleteBemerkungen = chkDeleteBemerkungen;
            this.imageComboboxEditBemerkungenTyp = imageComboboxEditBemerkungenTyp;
            this.chkDeleteNebenkosten = chkDeleteNebenkosten;
            this.chkDeleteStunden = chkDeleteStunden;
            this.chkDeleteAuftragslisten = chkDeleteAuftragslisten;
            this.imageComboboxEditAdressenTyp = imageComboboxEditAdressenTyp;
            this.chkDeleteAdressen = chkDeleteAdressen;
            this.chkDeleteFlurstücke = chkDeleteFlurstücke;
            this.chkDeleteStammdaten = chkDeleteStammdaten;

            // An empty Vorgangsart selection is shown as "<alle>".
            wrapperControlVorgangsart.Edit.Properties.NullText = "<alle>";

            // Null input is disallowed so an address type is always set; the default below is
            // alle.
            this.imageComboboxEditAdressenTyp.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;

            // The enum values must be added as items before EditValue is set, so the default
            // matches an existing item.
            imageComboboxEditAdressenTyp.Properties.Items.AddEnum(typeof(AdressenLöschenTyp));
            imageComboboxEditAdressenTyp.EditValue = AdressenLöschenTyp.alle;

            // Null input is disallowed so a remark type is always set; the default below is
            // nurRegisterkarte.
            this.imageComboboxEditBemerkungenTyp.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;

            imageComboboxEditBemerkungenTyp.Properties.Items.AddEnum(typeof(BemerkungenLöschenTyp));
            imageComboboxEditBemerkungenTyp.EditValue = BemerkungenLöschenTyp.nurRegisterkarte;

            // The handler acts only when this button becomes checked. An event caused by it being
            // unchecked triggers no recalculation.
            radioButtonAufträgeLöschen.CheckedChanged += (_, __) =>
            {
                if (radioButtonAufträgeLöschen.Checked)
                {
                    SetDetailChecksEnabled();
                }
            };
            
            // When this button becomes checked, enabled turns true. The per-data checkboxes then
            // become usable, and the dependent editors follow their own checkboxes.
            radioButtonAuftragsdatenLöschen.CheckedChanged += (_, __) =>
            {
                if (radioButtonAuftragsdatenLöschen.Checked)
                {
                    SetDetailChecksEnabled();
                }
            };
            
            // These checkboxes control dependent editors, so every change recomputes the enabled
            // states.
            chkDeleteVorgänge.CheckedChanged += (_, __) =>
            {
                SetDetailChecksEnabled();
            };

            // Checking Dokumente turns the Vorgangsart wrapper off, so this change must also
            // trigger a recalculation.
            chkDeleteDokumente.CheckedChanged += (_, __) =>
            {
                SetDetailChecksEnabled();
            };

            chkDeleteAdressen.CheckedChanged += (_, __) =>
            {
                SetDetailChecksEnabled();
            };

            chkDeleteBemerkungen.CheckedChanged += (_, __) =>
            {
                SetDetailChecksEnabled();
            };


            // Applies the initial state before the user changes anything.
            SetDetailChecksEnabled();

        }
        

        /// <summary>
        /// The method only reads Checked states and writes Enabled and ReadOnly, so repeated calls
        /// give the same result. It never changes a Checked value. For example, Dokumente stays
        /// checked after Vorgänge is unchecked, it is just disabled. The editor's ReadOnly is set
        /// after the wrapper's Enabled because it copies that value.
        /// </summary>
        private void SetDetailChecksEnabled()
        {
            // This single value gates every option. With the data-delete radio unchecked it is
            // false, and every control below is disabled, whatever its own checkbox says.
            var enabled = radioButtonAuftragsdatenLöschen.Checked;
            
            this.chkDeleteStammdaten.Enabled = enabled;
            // Dokumente and the Vorgangsart wrapper read chkDeleteVorgänge.Checked, not its
            // Enabled flag. For example, with enabled true, Vorgänge checked and Dokumente
            // unchecked, the wrapper is enabled and its editor is not read-only.
            this.chkDeleteVorgänge.Enabled = enabled;
            // Deleting documents is offered only together with deleting Vorgänge.
            this.chkDeleteDokumente.Enabled = enabled && this.chkDeleteVorgänge.Checked;
            // The Vorgangsart choice applies only when Vorgänge are deleted but documents are not;
            // e.g. both checked disables it.
            this.wrapperControlVorgangsart.Enabled = enabled && this.chkDeleteVorgänge.Checked && !this.chkDeleteDokumente.Checked;
            // The wrapped editor is also made read-only so it cannot be edited while the wrapper
            // is disabled.
            this.wrapperControlVorgangsart.Edit.ReadOnly = !this.wrapperControlVorgangsart.Enabled;
            // From here on, most checkboxes simply follow the master switch. Only the two type
            // combo boxes also depend on their own checkbox.
            this.chkDeleteFlurstücke.Enabled = enabled;
            this.chkDeleteAdressen.Enabled = enabled;
            // The address type is selectable only when address assignments are to be removed.
            this.imageComboboxEditAdressenTyp.Enabled = (enabled && this.chkDeleteAdressen.Checked);
            // These checkboxes have no CheckedChanged handler, because no other control depends on
            // their state.
            this.chkDeleteAuftragslisten.Enabled = enabled;
            this.chkDeleteStunden.Enabled = enabled;
            this.chkDeleteNebenkosten.Enabled = enabled;
            this.chkDeleteBemerkungen.Enabled = enabled;
            // The remark type is selectable only when remarks are to be deleted.
            this.imageComboboxEditBemerkungenTyp.Enabled = (enabled && this.chkDeleteBemerkungen.Checked);
            // Like the others without handlers, these are re-evaluated only when the radio buttons
            // or one of the four watched checkboxes change.
            this.chkDeleteSchätzung.Enabled = enabled;
            this.chkDeleteGrafik.Enabled = enabled;
            this.chkDeleteAktenwanderung.Enabled = enabled;
            this.chkDeleteTermine.Enabled = enabled;
            // This is the last step. Adding a new option to the dialog means setting its Enabled
            // flag here as well, or it stays usable while the radio is off.
            this.chkDeleteRechnungsansätze.Enabled = enabled;
        }
    }
}

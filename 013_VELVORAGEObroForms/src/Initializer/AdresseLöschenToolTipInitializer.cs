/*
 * Sets up the controls of an address-deletion dialog. The first class runs once in its
 * constructor: it gives six info icons the same image, a transparent borderless look and a German
 * tooltip each. The second class links two option check edits to five detail check boxes, so the
 * detail boxes can be used only while the address-data option is checked. It keeps the controls it
 * needs in fields, because its change handlers read them after construction.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using VELVORA.Ressource;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Enums;

namespace VELVORA.GEObüro.Forms.Initializer
{
    /// <summary>
    /// All the work happens in the constructor, and the class has no fields, so creating an
    /// instance is enough. The instance does not need to be kept.
    /// </summary>
    internal class AdresseLöschenToolTipInitializer
    {
        public AdresseLöschenToolTipInitializer(
            PictureEdit infoKomplett, // Adresse Komplett
            PictureEdit infoRechnungen, // Rechnungen
            PictureEdit infoVorgänge, // Vorgänge
            PictureEdit infoDokumente, // Dokumente
            PictureEdit infoNotizen, // Notizen
            PictureEdit infoExtras // Extras
        )
        {
            // The image is fetched once, and the same image object is assigned to all six icons.
            var toolTipImage = Resources.information_11x11;

            // The list only serves to apply the same four display settings to every icon. The
            // tooltips that differ per icon are set afterwards.
            new List<PictureEdit>()
            {
                infoKomplett,
                infoRechnungen,
                infoVorgänge,
                infoDokumente,
                infoNotizen,
                infoExtras
            }.ForEach(
                delegate(PictureEdit pictureEdit)
                {
                    pictureEdit.Image = toolTipImage;
                    // A transparent background and no border let the icon blend into the
                    // surrounding form instead of looking like an input field.
                    pictureEdit.BackColor = System.Drawing.Color.Transparent;
                    pictureEdit.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                    pictureEdit.BorderStyle = BorderStyles.NoBorder;
                }
            );

            // Each German tooltip explains what the matching delete option removes. The texts are
            // shown to users, so edit them as user-facing wording.
            infoKomplett.ToolTip = "Alle ausgewählten Adressen werden inkl. der dazugehörigen Daten (Stammdaten, Rechnungen, Vorgänge, ...) gelöscht.";
            infoRechnungen.ToolTip = "Angebote, Abschlagsanforderungen, Rechnungen, Mahnungen, Eingangsrechnungen und Stornierungen inkl. Buchungen, Vorgänge, Termine, Nebenkosten, etc. werden gelöscht.";
            infoVorgänge.ToolTip = "Vorgänge der Adresse ohne Auftragszuordnung werden gelöscht.";
            infoDokumente.ToolTip = "Dokumente werden von der Adresse gelöst bzw. gelöscht.";
            infoNotizen.ToolTip = "Das Adressfeld \"Notizen\" wird geleert.";
            infoExtras.ToolTip = "Alle Felder der Registerkarte \"Extras\" werden geleert.";

        }

    }
    
    /// <summary>
    /// Enables or disables the five detail check boxes according to whether the address-data option
    /// is checked.
    /// </summary>
    public class AdressDatenLöschenEnableInitializer
    {
        private readonly CheckEdit chkDeleteVorgänge;
        private readonly CheckEdit chkDeleteDokumente;
        private readonly CheckEdit chkDeleteAdressNotizen;
        private readonly CheckEdit chkDeleteAdressExtras;
        private readonly CheckEdit chkDeleteRechnungen;
        /// <summary>
        /// Only the address-data option is kept in a field, because SetDetailChecksEnabled reads
        /// its state. The address option is used only inside its own handler lambda.
        /// </summary>
        private readonly CheckEdit radioButtonDeleteAdressdaten;

        public AdressDatenLöschenEnableInitializer(CheckEdit radioButtonDeleteAdressen, CheckEdit radioButtonDeleteAdressdaten, CheckEdit chkDeleteVorgänge, 
            CheckEdit chkDeleteDokumente, CheckEdit chkDeleteAdressNotizen, CheckEdit chkDeleteAdressExtras, CheckEdit chkDeleteRechnungen)
        {
            this.radioButtonDeleteAdressdaten = radioButtonDeleteAdressdaten;
            this.chkDeleteRechnungen = chkDeleteRechnungen;
            this.chkDeleteAdressExtras = chkDeleteAdressExtras;
            this.chkDeleteAdressNotizen = chkDeleteAdressNotizen;
            this.chkDeleteDokumente = chkDeleteDokumente;
            this.chkDeleteVorgänge = chkDeleteVorgänge;
            
            // Each handler acts only when its control becomes checked; a change to unchecked does
            // nothing here. In both cases the result depends only on
            // radioButtonDeleteAdressdaten.Checked.
            radioButtonDeleteAdressen.CheckedChanged += (_, __) =>
            {
                if (radioButtonDeleteAdressen.Checked)
                {
                    SetDetailChecksEnabled();
                }
            };
            
            radioButtonDeleteAdressdaten.CheckedChanged += (_, __) =>
            {
                if (radioButtonDeleteAdressdaten.Checked)
                {
                    SetDetailChecksEnabled();
                }
            };

            // Applies the rule once at construction, so the detail boxes match the option already
            // selected before the user changes anything.
            SetDetailChecksEnabled();

        }

        private void SetDetailChecksEnabled()
        {
            // With the address-data option checked, all five boxes are enabled; otherwise all five
            // are disabled. Their Checked values are left unchanged either way.
            var enabled = radioButtonDeleteAdressdaten.Checked;
            
            this.chkDeleteVorgänge.Enabled = enabled;
            this.chkDeleteDokumente.Enabled = enabled;
            this.chkDeleteAdressNotizen.Enabled = enabled;
            this.chkDeleteAdressExtras.Enabled = enabled;
            this.chkDeleteRechnungen.Enabled = enabled;
        }
    }
}

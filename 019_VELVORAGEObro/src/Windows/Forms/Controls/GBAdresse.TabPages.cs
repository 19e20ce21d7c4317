/*
 * Fills a tab page with its list control when the tab is selected, creating a generic base list
 * for unlisted tab names and configuring sales or summary lists; also builds an order filter for
 * one address.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data;

using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAdresse : ZusammenfassungGBObjekt, VELVORA.Core.Contracts.Settings.ISettingItemGenerator, VELVORA.GEObüro.Phone.IPresetAdresse, VELVORA.Core.Forms.IKonfigurierbarerDialog
    {
        #region Eventhandler
        private void OnGBXXXListeIsSelected(LayoutGroup tabPage)
        {
            // Drawing stays suspended until the finally block, so the layout changes appear at
            // once even if a step throws.
            SuspendDrawing();
            try
            {
                GBControl ctl = null;
                // Only the first control on the page is checked; an empty page counts as new.
                if (tabPage.Items.Count > 0) ctl = FirstControlFrom(tabPage) as GBControl;
                bool isNew = ctl == null;
                // The tab names below get no default control here; any other name gets a fresh
                // GBBasisListe.
                if (isNew)
                    switch (tabPage.Name)
                    {
                        case ClipboardTableName:
                        case "Vorgang":
                        case "Umsätze":
                        case "Extras":
                        case "AdresseAdressliste":
                        case "AuftragGemarkung":
                        case "AuftragAdresse":
                            break;
                        default:
                            ctl = new GBBasisListe();
                            break;
                    }
                // A control is added only to an empty page, named after the tab, inheriting this
                // control's read-only state, with its label hidden.
                if (ctl != null && ctl.CurrentElem == null && tabPage.Items.Count == 0)
                {
                    ctl.Name = tabPage.Name;
                    ctl.ReadOnly = ReadOnly;
                    ((LayoutControlGroup)tabPage).AddItem(ctl.Name, ctl).TextVisible = false;
                }
                if (tabPage.Name.Equals("Umsätze"))
                {
                    var ses = new SelectEventArgs(ClipboardTableName, CurrentElem.ElementId);
                    ctl.ReadOnly = true;
                    ctl.SetSelect(ses);
                    if (isNew)
                    {
                        var frm = FindForm() as VELVORA.Core.Forms.VELVORAForm;
                        if (frm != null)
                        {
                            var tabIndex = tab.SelectedTabPageIndex;  // darf nicht zurueckgesetzt werden
                            // Restoring settings can change the selected tab, so the saved index
                            // is written back afterwards.
                            frm.SettingsController.Restore(null);
                            tab.SelectedTabPageIndex = tabIndex;
                        }
                    }
                }
                else if (ctl is GBXXXListe)
                {
                    var xxxList = ctl as GBXXXListe;
                    // Access rights and the upper-address check decide how the summary list is set
                    // up.
                    var actZugriffsRecht = setBearbeitenMenuRechte();
                    bool isOberadresse = IsOberAdresse();
                    setZusammenfassung(xxxList, isOberadresse, actZugriffsRecht);
                }
            }
            finally
            {
                ResumeDrawing();
            }
        }
        /// <summary>
        /// Matches orders whose ID is linked to the given address in GBAuftragAdresse; the ID is
        /// inserted into the text unchanged.
        /// </summary>
        public static string AdressenAuftragsFilter(string adressID) =>  $"GBAuftrag.ID IN (SELECT #Auftrag FROM GBAuftragAdresse WHERE GBAuftragAdresse.#Adresse = {adressID})";
        #endregion
    }
}

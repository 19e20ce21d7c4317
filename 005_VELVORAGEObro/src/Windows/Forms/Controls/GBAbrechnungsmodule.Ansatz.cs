/*
 * Manages billing entries (AbrechnungsartBerechnung) for the Ansatz of an Auftrag. The entries are
 * edited in dialogs, added by GUID to the list, and the last used Ansatz is loaded when the
 * Auftrag changes. The class also keeps the Kostenträger combobox and the info text in line with
 * the invoices already written. The detail dialog lives in the abrechnungsartForm field. It is
 * created only when no visible one exists, and it is unsubscribed and disposed after it closes.
 * Leaving comboboxAuftrag runs the reset, select and refresh chain for the Ansatz combobox.
 * AdjustKostenträgerCombobox reads the _IsRechnung, gesperrt and ID columns that
 * FillDokumentenTable selects, and it sets the gesperrt flag that SetInfo reads afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraSplashScreen;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using static VELVORA.Core.Forms.Controls.ColorComboBox;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using static VELVORA.GEObüro.Abrechnungsmodule.Standard.AufteilungsBerechnung;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Contracts.Settings;
using DevExpress.XtraBars.Docking2010;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    /// <summary>
    /// Liste der verwendeten Module eines Angebots/Rechnung
    /// Ausgabe Tab der Abrechnung
    /// </summary>
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter {

        /// <summary>
        /// Walks up the Parent chain and stops at the first berechnung that implements
        /// IControlBerechnung or has no parent. The input itself comes back if it already
        /// qualifies, and the topmost ancestor comes back if no one on the chain implements the
        /// interface.
        /// </summary>
        private AbrechnungsartBerechnung GetControlBerechnung(AbrechnungsartBerechnung berechnung) {
            while (berechnung.Parent != null &&
                    !(berechnung is IControlBerechnung))
                berechnung = berechnung.Parent;
            return berechnung;
        }

        /// <summary>
        /// Returns a createForm factory for EditBerechnung. Each call builds a new HtmlBodyEditForm
        /// for the given berechnung with the display name visible, and it hooks the auto-OK handler
        /// only while closeAbrechnungsartDialogAfterOpenWithOk is set.
        /// </summary>
        private Func<AbrechnungsartBerechnung, HtmlBodyEditForm> CreateLeistungsForm() {
            return (AbrechnungsartBerechnung berechnung) => {
                HtmlBodyEditForm form = new HtmlBodyEditForm(berechnung) { ShowAnzeigeName = true };
                if (closeAbrechnungsartDialogAfterOpenWithOk)
                    form.Shown += this.OnShownDialog_CloseByOkButton;

                return form;
            };

        }

        /// <summary>
        /// editiert eine Kopie der Berechnung im übergebenen Dialog
        /// und übernimmt diese, wenn der Dialog mit OK geschlossen wird
        /// </summary>
        /// <param name="srcBerechnung"></param>
        /// <param name="createForm"></param>
        /// <param name="accept"></param>
        private void EditBerechnung(AbrechnungsartBerechnung srcBerechnung,
            Func<AbrechnungsartBerechnung, Form> createForm,
            Action<AbrechnungsartBerechnung> accept) {
            
            // The dialog works on a clone, so the source entry stays as it was until accept is
            // called. If the dialog is cancelled, the clone is simply dropped.
            AbrechnungsartBerechnung berechnung = (AbrechnungsartBerechnung)srcBerechnung.Clone();



            using (Form editForm = createForm(berechnung)) {


                // The form's Text serves as a format template whose {0} receives "Kurzname / Name"
                // of the owner. For example, Text "Leistung {0}" with Kurzname "AB" and Name
                // "Vermessung" becomes "Leistung AB / Vermessung".
                string text = String.Format("{0} / {1}", srcBerechnung.Owner.Kurzname, srcBerechnung.Owner.Name);

                editForm.Text = String.Format(editForm.Text, text);
                editForm.Owner = FindForm();
                editForm.Name = "LeistungsForm";

                // A temporary GBComboBoxArtikelstamm is used only to look up the image index from
                // GUID, module class name, colour and icon. An index of -1 means no image, and the
                // form then keeps its default icon.
                using (GBComboBoxArtikelstamm abrechnungsmodul = new GBComboBoxArtikelstamm()) {
                    int index = abrechnungsmodul.GetImageIndex(berechnung.GUID, berechnung.Abrechnungsmodul.Klassenname,
                        berechnung.Farbe, berechnung.Icon);

                    if (index != -1) {
                        // The image list entry is copied into a Bitmap so that GetHicon can
                        // produce the handle for the window icon.
                        using (Bitmap bmp = new Bitmap(ImageListManager.ImageList.Images[index])) {
                            editForm.Icon = Icon.FromHandle(bmp.GetHicon());
                        }
                    }
                }
                // Only a result of OK passes the edited clone to accept and refreshes the Ansatz.
                // Any other result leaves the list unchanged.
                if (editForm.ShowDialog() == DialogResult.OK) {
                    accept(berechnung);
                    RefreshAnsatz();
                }
            }//using
        }

        /// <summary>
        /// Forwards to ShowAbrechnungsart with modal set to false and keeps all other flags
        /// unchanged.
        /// </summary>
        private void ShowAbrechnungsartNonModal(AbrechnungsartBerechnung berechnung, bool showEmptyControl, bool added, bool showAufteilung, bool forceLoadDefaultValues) {
            ShowAbrechnungsart(berechnung, showEmptyControl, added, false, showAufteilung, forceLoadDefaultValues);
        }

        /// <summary>
        /// instanziiert, falls noch nicht erfolgt, den Dialog zum Editieren der AbrechnungsArt (Gebühr...)
        /// und zeigt diesen an
        /// </summary>
        /// <param name="abrechnungsart"></param>
        /// <param name="showEmptyControl"></param>
        private void ShowAbrechnungsart(AbrechnungsartBerechnung abrechnungsart, bool showEmptyControl, bool added, bool modal, bool showAufteilung, bool forceLoadDefaultValues) {
            // If a detail form is already visible, the entry is only handed to that open form and
            // no new dialog is started.
            if (IsÜbernehmenGeklickt(abrechnungsart))
                return;
            
            // A freshly added entry that is neither a control berechnung, a NebenkostenBerechnung
            // nor an empty-control berechnung needs no dialog, so only its row in the list is
            // selected.
            if (added && !(abrechnungsart is IControlBerechnung) && !(abrechnungsart is VELVORA.GEObüro.Abrechnungsmodule.Standard.NebenkostenBerechnung) && !(abrechnungsart is  IEmptyControlBerechnung)) {
                TrySelectCellWith(abrechnungsart);
                return;
            }
            // At this point the form is either null or hidden, because a visible form already
            // returned above, so a new AbrechnungsartDetailForm is built here.
            TryRecreateAbrechnungsForm();
            abrechnungsartForm.AbrechnungsartDetailControl.ShowAufteilung = showAufteilung;
            // The dialog opens only when at least one of the three flags is set. Otherwise nothing
            // is shown, and lastAbrechnungsartCancelled keeps its earlier value.
            if (showEmptyControl | added | showAufteilung) {
                if (showAufteilung) {
                    // Focusing has to wait until the dialog is shown, so the Aufteilung dock panel
                    // receives focus from a Shown handler.
                    abrechnungsartForm.Shown += (_, __) => abrechnungsartForm.FocusDockPanelAufteilung();
                }
                // Removing the handler before the optional add keeps at most one auto-OK
                // subscription on the form.
                abrechnungsartForm.Shown -= this.OnShownDialog_CloseByOkButton;

                if (closeAbrechnungsartDialogAfterOpenWithOk)
                    abrechnungsartForm.Shown += this.OnShownDialog_CloseByOkButton;

                // The call is modal. Every result other than OK, including Cancel, counts as
                // cancelled in lastAbrechnungsartCancelled.
                DialogResult resultDetailForm = abrechnungsartForm.ShowDialog(added, abrechnungsart, forceLoadDefaultValues);

                lastAbrechnungsartCancelled = !(resultDetailForm == DialogResult.OK);
            }

        }

        /// <summary>
        /// Returns true when a detail form is open. In that case the entry is passed to its detail
        /// control through SetAbrechnung, and the caller does nothing more.
        /// </summary>
        private bool IsÜbernehmenGeklickt(AbrechnungsartBerechnung abrechnungsart) {
            if (abrechnungsartForm?.Visible == true) {
                abrechnungsartForm.AbrechnungsartDetailControl.SetAbrechnung(abrechnungsart);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a new detail form unless the current one is visible, subscribes FormClosed and
        /// AbrechnungsartChanged, and sets the containing form as owner. The handlers are detached
        /// again in abrechnungsartForm_FormClosed.
        /// </summary>
        private void TryRecreateAbrechnungsForm() {
            if (abrechnungsartForm != null && abrechnungsartForm.Visible)
                return;

            abrechnungsartForm = new AbrechnungsartDetailForm();
            abrechnungsartForm.FormClosed += this.abrechnungsartForm_FormClosed;
            abrechnungsartForm.AbrechnungsartChanged += this.abrechnungsartForm_AbrechnungsartChanged;
            abrechnungsartForm.Owner = this.FindForm();
        }

        /// <summary>
        /// Searches the grid's DataView for the row whose hidden _AbrechnungsartBerechnung column
        /// holds this exact instance, and makes its first cell current. If the list is not a
        /// DataView or no row matches, the current cell stays as it was.
        /// </summary>
        private void TrySelectCellWith(AbrechnungsartBerechnung abrechnungsart) {
            DataView dv = abrechnungsartenListe.DataGrid.CurrencyManager.List as DataView;
            if (dv != null) {
                for (int ii = 0; ii < dv.Count; ii++) {
                    // The cast to object turns == into a reference comparison, so only the
                    // identical instance matches and an equal copy does not.
                    if (dv[ii]["_AbrechnungsartBerechnung"] == (object)abrechnungsart) {
                        abrechnungsartenListe.DataGrid.CurrentCell = new DataGridCell(ii, 0);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// der Dialog wird mit der OK-Taste geschlossen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShownDialog_CloseByOkButton(object sender, EventArgs e) {
            // The sender is the dialog whose Shown event fired, which is either a LeistungsForm or
            // the detail form.
            Form form = (Form)sender;

            // Die OK-Taste kann erst in den MessageQueue werden, wenn der Form fertig ist. 
            // Wird in der Dialog im EventHandler Shown schon in der Form-OK-Taste in den MessageQueue gesendet, 
            // so ist die OK-Taste vor dem Form.
            // So würde der Dialog geschlossen und anschließend würde die OK-Taste den Value
            // des CurrentDataRows des verbundenen CurrencyManagers (der bereits auf NULL gesetzt wurde) ändern.
            form.BeginInvoke(new MethodInvoker(() => {
                // Setting DialogResult before Close makes ShowDialog return OK, which the callers
                // treat as accepted.
                form.DialogResult = DialogResult.OK;
                form.Close();
            }));

        }

        /// <summary>
        /// The cleanup is queued with BeginInvoke so that it runs after the close processing has
        /// finished. It detaches all three handlers, disposes the form and clears the field, so the
        /// next ShowAbrechnungsart builds a new form. The null check makes a second queued call
        /// harmless.
        /// </summary>
        private void abrechnungsartForm_FormClosed(object sender, FormClosedEventArgs e) {
            BeginInvoke(new MethodInvoker(() => {
                if (abrechnungsartForm != null) {
                    abrechnungsartForm.FormClosed -= this.abrechnungsartForm_FormClosed;
                    abrechnungsartForm.AbrechnungsartChanged -= this.abrechnungsartForm_AbrechnungsartChanged;
                    abrechnungsartForm.Shown -= this.OnShownDialog_CloseByOkButton;
                    abrechnungsartForm.Dispose();
                    abrechnungsartForm = null;
                }
            }));
        }

#region Module hinzufügen und Ansatz

        /// <summary>
        /// erstellt die abrechnungsart aus der Guid
        /// und fügt sie der Liste der Abrechnungen hinzu
        /// </summary>
        /// <param name="guid">
        /// Guid der gewünschten AbrechnungsArt
        /// </param>
        /// <param name="rechnungsmodulID">
        /// ID des Moduls mit der abrechnungsArt
        /// </param>
        private AbrechnungsartBerechnung AddAbrechnung( string guid, int rechnungsmodulID)
        {
            // For this one GUID, an entry already in CurrentBerechnungen is selected in the list
            // instead of adding another one, and null is returned. Every other GUID, or this GUID
            // when no match exists, is added through AddBerechnungToList.
            AbrechnungsartBerechnung retbm = null;
            if (guid == "c8d24009-febd-4f6a-bcc3-66fe7b0fa671") {
                foreach (AbrechnungsartBerechnung abrechnungsartBerechnung in abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen) {
                    if (abrechnungsartBerechnung.GUID.ToString() == guid)
                    {
                        abrechnungsartenListe.OnAbrechnungSelected(abrechnungsartBerechnung, false);
                        guid = null;
                        break;
                    }
                }
            }
            // guid is null only when the existing entry was selected above, and retbm then stays
            // null.
            if (guid != null)
                retbm = AddBerechnungToList( guid, rechnungsmodulID, false );
            return retbm;
        }

        /// <summary>
        /// Berechnung wird in der Liste der Abrechnungen hinzugefügt
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="rechnungsmodulID"></param>
        /// <param name="quiet"></param>
        /// <returns></returns>
        public AbrechnungsartBerechnung AddBerechnungToList( string guid, int rechnungsmodulID, bool quiet ) {
            // Loads the module by its database ID and delegates to the overload. quiet reaches
            // AddAbrechnungsartBerechnung unchanged.
            IAbrechnungsmodul modul = VELVORA.GEObüro.Abrechnungsmodule.Base.Abrechnungsmodul.CreateDBAbrechnungsmodul( rechnungsmodulID );
            return AddAbrechnung( guid, modul, quiet );
        }

        /// <summary>
        /// Berechnung wird in der Liste der Abrechnungen hinzugefügt
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="modul"></param>
        /// <param name="quiet"></param>
        /// <returns></returns>
        private AbrechnungsartBerechnung AddAbrechnung(string guid, IAbrechnungsmodul modul, bool quiet ) {
            AbrechnungsartBerechnung retbm = modul.CreateBerechnung( guid );

            //ist retbm Mehrfachabrechnung? (interface Package)
            if (retbm is PackageBerechnung) {
                foreach (string GUIDtoAdd in ((PackageBerechnung)retbm).Guids) {
                    AddAbrechnung(GUIDtoAdd, modul, true );
                }
                abrechnungsartenListe.AbrechnungsHelper.Rebuild();
            } else {
                // With automatic position numbers, every single entry starts at level 1 before it
                // goes into the list.
                if (AnsatzKonfigurationen.PositionsnummernAutomatik ) {
                    retbm.Ebene = 1;
                }
                abrechnungsartenListe.AddAbrechnungsartBerechnung(retbm, quiet);
            }
            return retbm;
        }

        /// <summary>
        /// Lädt {AnsatzID} des zuletzt bearbeiteten Ansatzes zum übergebenen {AuftragsID} aus der Datenbank,
        /// wenn diese (by Value) in Combobox enthalten ist.
        /// </summary>
        private void SelectLastUsedAnsatz()
        {
            // An AuftragsID of -1 means no Auftrag is set, so there is nothing to look up.
            if (this.AuftragsID == -1) return;
            // The cast requires the control to sit on a FormDetail.
            FormDetail form = (FormDetail)FindForm();
            try {
                // SaveDialogYesNo stays true only while the Ansatz is switched. The finally block
                // resets it and the cursor even if the query or the selection throws.
                Cursor.Current = Cursors.WaitCursor;
                form.SaveDialogYesNo = true;
                // The value is null when no Rechnungsdaten row exists for the Auftrag.
                int? bisherResult = GetLastSavedAnsatzId();
                //letzten in Auftrag bearbeiteten Ansatz laden
                if (IsAnsatzId(bisherResult))
                {
                    LoadAnsatzById(bisherResult.Value);
                }
            }
            finally
            { form.SaveDialogYesNo = false;
                Cursor.Current = Cursors.Default;
            }
        }             

        /// <summary>
        /// Selecting happens through SelectedValue, so the ID has to match an item value in
        /// comboBoxAnsatz.
        /// </summary>
        private void LoadAnsatzById(int id) {
            //number is found; select this ID in Dropdown..
            comboBoxAnsatz.SelectedValue = id;
        }

        /// <summary>
        /// Both null and -1 mean that there is no Ansatz. For example, 17 gives true, and -1 or
        /// null gives false.
        /// </summary>
        private bool IsAnsatzId(int? id)
        {
            return id != null && !id.Equals(-1);
        }

        #region GBUnbound
        /// <summary>
        /// Returns the ID of the most recently changed Rechnungsdaten row of the Auftrag, ordered
        /// by geändert_am descending, or null when there is none.
        /// </summary>
        private int? GetLastSavedAnsatzId()
        {
            var query=string.Format(@"/* GetLastSavedAnsatzId */
SELECT TOP 1 ID
FROM GBRechnungsdaten
WHERE #Auftrag={0}
order by geändert_am desc
", this.AuftragsID);
            return GBDB.Instance.ExecuteScalar<int?>(query);
        }
        #endregion



        /// <summary>
        /// Ansatz-Combobox wird auf den zur nachfolgenden Rechnung eingespielten Kunden
        /// abgestimmt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Auftrag_Leave_LoadAnsatzCombobox(object sender, EventArgs e)
        {
            // Reacts only when the form is ready and focus is still inside the MDI area, so
            // leaving the field toward another window does not reload the Ansatz list.
            FormDetail form = (FormDetail)FindForm();
            if ((form.IsFormReadyToUse()) && (form.IsFocusedControlInsideMdi()))
            {
                SetAuftragFilterInAnsatzCombobox();
                FocusAnsatzCombobox(true);
            }
        }
        /// <summary>
        /// Aktuelle Auftrag-Filter am combobox anwenden
        /// </summary>
        private void SetAuftragFilterInAnsatzCombobox()
        {
            // BeginInvoke needs a window handle. A null or DBNull value means that no Auftrag is
            // chosen, and the list is then left alone.
            if (!IsHandleCreated) return;
            if (comboboxAuftrag.SelectedValue == null)
                return;
            if (comboboxAuftrag.SelectedValue is DBNull)
                return;
                // The work is queued to run after the Leave handling. isNeu is read when the
                // queued action runs, not when the call is made.
                BeginInvoke(new Action(() =>
                {
                    if (isNeu) return;
                    TryPrepareAnsatzCombobox();
                    // If the Ansatz combobox holds focus after preparing, the form's next load is
                    // suppressed.
                    if (comboBoxAnsatz.Focused) PreventLoading();
                }));
        }

        private void PreventLoading() {
            ((FormDetail)FindForm()).PreventNextLoading();
        }

        /// <summary>
        /// Skips the work when the control was disposed before the queued call ran, when its form
        /// is not the active MDI child, or while the form is resetting the focused control.
        /// </summary>
        private void TryPrepareAnsatzCombobox() {
            if (IsDisposed)
                return;

            FormDetail form = (FormDetail)FindForm();
            bool isFocusedMdiChild = form.IsActiveMdiChild();

            if (!isFocusedMdiChild)
                return;

            if (!form.IsResetingFocusedControl)
                PrepareAnsatzCombobox();
        }

        private void PrepareAnsatzCombobox()
        {
            // The order matters here: the list is rebuilt, loading is suppressed, the last used
            // Ansatz is selected, and only then are its properties read from the current row.
            ResetAnsatz();
            PreventLoading();
            SelectLastUsedAnsatz();
            RefreshAnsatzProperties();
            // An Ansatz counts as loaded only when SelectedValue is a boxed int greater than 0.
            // For example, 17 is loaded, while 0, null or DBNull are not.
            var isAnsatzLoaded = comboBoxAnsatz.SelectedValue is int && (int)comboBoxAnsatz.SelectedValue > 0;
            if (!isAnsatzLoaded)
            {
                FormDetail form = (FormDetail)FindForm();

                // Without a loaded Ansatz, the form's ID is cleared to -1. If it is already -1,
                // the selection combobox is updated through OnSetIdToAuswahlCombobox(false)
                // instead.
                if (form.ID != "-1")
                {
                    form.ID = "-1";
                }
                else
                {
                    form.OnSetIdToAuswahlCombobox(false);
                }
            }
        }

        private void RefreshAnsatzProperties()
        {
            // Properties are copied only for user input. Other calls leave AnsatzKonfigurationen
            // untouched.
            if (!IsBenutzereingabe())
            {
                return;
            }
            // DBNull in Ansatznr or Ansatzname keeps the earlier configuration value. IsVorlage is
            // cast without a DBNull check, so that column must hold a value.
            DataRowView drv = _bm.Current as DataRowView;
            if (drv["Ansatznr"] is DBNull == false)
            {
                AnsatzKonfigurationen.Ansatznummer = (int)drv["Ansatznr"];
            }
            if (drv["Ansatzname"] is DBNull == false)
            {
                AnsatzKonfigurationen.Ansatzname = drv["Ansatzname"].ToString();
            }
            AnsatzKonfigurationen.IsVorlage = (bool)drv["IsVorlage"];
            RefreshEigenschaftenAnzeige();
        }

        private void ResetAnsatz()
        {
            comboBoxAnsatz.Items.Clear();
            comboBoxAnsatz.Requery();
            comboBoxAnsatz.Text = "";
            // The Leave handler is detached while LetztenAnsatzVoreinstellen moves focus. If
            // comboboxAuftrag lost focus during this, the Leave event would otherwise run this
            // reload chain again.
            UnSubscribeAuftragLeave();
            LetztenAnsatzVoreinstellen();
            SubscribeAuftragLeave();
        }

        /// <summary>
        /// Each call adds one subscription. Paired with UnSubscribeAuftragLeave, it keeps exactly
        /// one subscription in place.
        /// </summary>
        private void SubscribeAuftragLeave()
        {
            comboboxAuftrag.Leave += Auftrag_Leave_LoadAnsatzCombobox;
        }

        private void UnSubscribeAuftragLeave()
        {
            comboboxAuftrag.Leave -= Auftrag_Leave_LoadAnsatzCombobox;
        }

        /// <summary>
        /// stellt den letzten verwendeten Ansatz ein,
        /// sofern die Combobox Einträge enthält
        /// </summary>
        private void LetztenAnsatzVoreinstellen()
        {
            // With an empty list, focus is not moved.
            if (comboBoxAnsatz.Items.Count > 0)
            {
                FocusAnsatzCombobox(false);
                return;
            }
        }

        /// <summary>
        /// Control's können an und ausgeschaltet werden
        /// </summary>
        private void EnableControls(bool enabled)
        {
            // Enables or disables every dock panel of dockManager1 together.
            foreach (DockPanel kItem in this.dockManager1.Panels) {
                kItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Füllt die DokumentenTable
        /// mit den Rechnungen und Angeboten 
        /// die zu dem Ansatzaktuellen gehören
        /// </summary>
        private void FillDokumentenTable()
        {
            int rechnungsdatenID;
            // RechnungsdatenID is a string. An empty or non-numeric value becomes -1 for the query
            // filter.
            if (!int.TryParse(RechnungsdatenID, out rechnungsdatenID))
                rechnungsdatenID = -1;
            // The query returns the invoices and the offers of the Rechnungsdaten, joined by
            // union. Invoices with any booking of Buchungsart -3 are left out. An invoice is
            // gesperrt when the minimum buchen over its bookings is 0 or its minimum Buchungsart
            // is below 0, while an invoice without bookings gets NULLs and thus 0. For example,
            // bookings (buchen 1, art 2) and (buchen 0, art 2) give gesperrt 1. Offers always have
            // gesperrt 0 and _IsRechnung 0.
            SelectEventArgs e = new SelectEventArgs(string.Format
                (@"
SELECT #Dokument,GBVorgang.#Vorgangsart, Nummer,#Adresse, GBVorgang.Datum, Rechnung.ID, 
cast( CASE WHEN buchung.buchen = 0 or buchung.#buchungsart<0 THEN 1 ELSE 0 END as bit ) gesperrt,
cast(1 as bit) _IsRechnung
FROM (SELECT ID,#vorgang,Nummer,#Rechnungsdaten 
FROM GBRechnung 
WHERE #Rechnungsdaten = {0}) rechnung
inner join gbvorgang on gbvorgang.id=Rechnung.#vorgang
left outer join
(
SELECT #rechnung,min( gbbuchung.#buchungsart) #buchungsart, cast(min(cast(gbbuchung.buchen as int)) as bit) buchen FROM (
SELECT ID FROM GBRechnung WHERE #Rechnungsdaten = {0}) rechnung 
inner join gbbuchung on rechnung.id=gbbuchung.#rechnung
group by #rechnung
) buchung on buchung.#Rechnung=Rechnung.ID
left outer join 
(select #rechnung from (
SELECT ID FROM GBRechnung WHERE #Rechnungsdaten = {0}) rechnung
inner join GBBuchung on GBBuchung.#Rechnung=rechnung.ID where #Buchungsart=-3) storno on storno.#Rechnung=rechnung.ID
WHERE storno.#Rechnung IS NULL
union
SELECT #Dokument,GBVorgang.#Vorgangsart, Nummer,#Adresse, GBVorgang.Datum, GBAngebot.ID, cast(0 as bit), cast(0 as bit) _IsRechnung  
FROM GBAngebot 
inner join gbvorgang on gbvorgang.id=GBAngebot.#vorgang
where #rechnungsdaten={0}
",
rechnungsdatenID)
               );
            basislisteDokumente.SetSelect(e);
        }

        private void BeginUpdate()
        {
            // This is a plain flag, not a counter. One EndUpdate clears it no matter how many
            // BeginUpdate calls came before.
            dataUpdate = true;
        }

        private void EndUpdate()
        {
            dataUpdate = false;
        }

        /// <summary>
        /// 3. Stufe nach der Initialisierung der Form
        /// lässt mehrfache Funktionsaufrufe zu, beim ersten neu erstellen des Ansatzes!
        /// hier werden die Ansatzdaten geladen
        /// </summary>
        private void InitStage3()
        {
            // Loads the Rechnungsdaten first and only then enables the dock panels.
            InitRechnungsdaten();
            EnableControls(true);
        }

        /// <summary>
        /// 2. Stufe nach der Initialisierung der Form
        /// liest die Konfiguration des Ansatzes aus und überprüft die
        /// Konfiguration bzw. richtet sie ein
        /// </summary>
        private void InitStage2()
        {
            // A loaded Ansatz takes its XML configuration from the Konfig column of the first row
            // of the first table. Without a loaded Ansatz, the user defaults are used instead.
            // Both paths then push the configuration to the controls and refresh the properties
            // and the tax fields.
            if (IsAnsatzLoaded())
            {
                DataRow row = ds.Tables[0].Rows[0];
                XMLKonfiguration = row["Konfig"].ToString();

                // When the earliest invoice was written with UstAlt, a null UmsatzsteuerSatz
                // selects UstSatz.alt. Otherwise the rate is compared with
                // UstSatzConverter.UmsatzsteuerSatz: equal gives (UstSatz)0, and different gives
                // (UstSatz)1.
                if (IsRechnungUstAlt())
                {
                    if (AnsatzKonfigurationen.UmsatzsteuerSatz == null)
                        AnsatzKonfigurationen.UstSatzAuswahl = UstSatz.alt;
                    else AnsatzKonfigurationen.UstSatzAuswahl = (UstSatz)(AnsatzKonfigurationen.UmsatzsteuerSatz == UstSatzConverter.UmsatzsteuerSatz ? 0 : 1);
                }
            }
            else
            {
                SetBenutzereinstellungenForAnsatz();
            }

            setKonfigToControl();
            RefreshAnsatzProperties();
            UmsatzsteuerFieldsVisible();
        }

        /// <summary>
        /// Reads UstAlt of the earliest invoice of the Ansatz, ordered by Datum. No invoice or a
        /// NULL value gives false.
        /// </summary>
        public bool IsRechnungUstAlt()
        {
            string query = String.Format(@"
SELECT TOP 1 UstAlt
FROM GBRechnung
WHERE GBRechnung.#Rechnungsdaten={0}
ORDER BY GBRechnung.Datum
", AnsatzId);
            bool? bisherResult = GBDB.Instance.ExecuteScalar<bool?>(query);
            return bisherResult == true;
        }

        /// <summary>
        /// 1. Stufe in der InitForm
        /// Löschen der Aufteilungsermittlung bei Ansatzänderung
        /// </summary>
        private void initStage1()
        {
            //Schließen des AbrArtenForm
            CloseAbrechnungsartForm();
            // The shared AufteilungsManager is reset so that the split of the earlier Ansatz does
            // not carry over. Then the Kostenträger change handler is run directly to update the
            // UI.
            Abrechnungsmodule.Standard.AufteilungsBerechnung.AufteilungsManager.Reset();
            //UI-Initialisierung
            comboBoxKostenträger_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// passt die Comboboxliste der Kostenträger an die bereits geschriebenen Rechnungen des Ansatzes an
        /// Kostenträger, deren Adressen nicht mehr in der Datenbank vorhanden sind,
        /// werden einer noch vorhandenen Adresse zugeordnet
        /// </summary>
        /// <returns></returns>
        private bool AdjustKostenträgerCombobox() {
            // gesperrt is first reset and then set if any document row is gesperrt. At the same
            // time, the IDs of all rows with _IsRechnung true are collected.
            gesperrt = false;
            IList<int> rechnungsIDs = new List<int>();

            foreach (DataRow dataRow in this.basislisteDokumente.DataSet.Tables[0].Rows) {
                if (true.Equals(dataRow["_IsRechnung"])) {
                    rechnungsIDs.Add((int)dataRow["ID"]);
                }
                if (true.Equals(dataRow["gesperrt"])) {
                    this.gesperrt = true;
                }
            }

            List<int> kostenträgerAdressIDs = new List<int>();
            // Collects the distinct address IDs. An item whose invoice is no longer among the
            // listed invoices, for example one left out by the Buchungsart -3 filter, loses its
            // RechnungsnummerID and is marked invalid, and SetInfo then asks for the invoices to
            // be overwritten.
            foreach (GBComboBoxKostenträger.KostenträgerItem item in KostenträgerItems) {
                if (!kostenträgerAdressIDs.Contains(item.KostenträgerAdressID))
                    kostenträgerAdressIDs.Add(item.KostenträgerAdressID);
                if (item.RechnungsnummerID != null
                    && !rechnungsIDs.Contains((int)item.RechnungsnummerID)) {
                    item.RechnungsnummerID = null;
                    item.Valid = false;
                }
            }

            // Appending -1 keeps the IN list from being empty. After reading,
            // adressIdWithNoKTGroup holds the first ID that the reader returns, and the list keeps
            // only IDs missing from gbadresse. For example, [5, 9, -1] with only 5 in the table
            // gives 5 and leaves [9, -1], so items with address 9 are moved to 5.
            int adressIdWithNoKTGroup = -1;
            kostenträgerAdressIDs.Add(adressIdWithNoKTGroup);
            string query = string.Format(@"SELECT ID from gbadresse WHERE ID IN ({0})", GBDB.GetIdAuflistung(kostenträgerAdressIDs.ToArray()));
            using (var reader = GBDB.Instance.CreateCommand(query).ExecuteReader())
            {
                while (reader.Read()) {
                    if (adressIdWithNoKTGroup == -1)
                        adressIdWithNoKTGroup = (int)reader[0];
                    kostenträgerAdressIDs.Remove((int)reader[0]);
                }
            }

            // When none of the addresses exists, the items are dropped. A placeholder with value
            // -3 is selected, the control is redrawn, and then its list is cleared.
            if (adressIdWithNoKTGroup == -1) {
                comboBoxKostenträger.KostenträgerItems = null;
                comboBoxKostenträger.Items.Add(new ColorComboItem("", -3));
                comboBoxKostenträger.SelectedValue = -3;
                comboBoxKostenträger.Redraw();
                comboBoxKostenträger.Items.Clear();
            } else {
                foreach (GBComboBoxKostenträger.KostenträgerItem item in KostenträgerItems) {
                    if (kostenträgerAdressIDs.Contains(item.KostenträgerAdressID)) {
                        item.KostenträgerAdressID = adressIdWithNoKTGroup;
                    }
                }

                comboBoxKostenträger.ReadOnly = false;
                // The flag becomes true only when an invoice's Kostenträger is found below.
                // Overwrite mode locks the combobox to that single Kostenträger.
                überschreibenModus = false;     // init

                 // Das ist das Rechnungsdaten-ComboBoxItem
                if (comboBoxAnsatz.SelectedItem is GBComboBoxRechnungsdaten.RechnungsdatenComboItem selectedItem
                    && selectedItem.NummerID != -1)
                {
                    überschreibenModus = false;

                    // For an invoice, the combobox is cut down to the Kostenträger whose
                    // RechnungsnummerID equals the selected NummerID, and it is made read-only.
                    if (selectedItem.Art == GBComboBoxRechnungsdaten.RechnungsdatenComboItem.ART.Rechnung) {
                        foreach (GBComboBoxKostenträger.KostenträgerItem item in KostenträgerItems) {
                            if (item.RechnungsnummerID == selectedItem.NummerID) {
                                comboBoxKostenträger.Items.Clear();
                                comboBoxKostenträger.Items.Add(item);
                                comboBoxKostenträger.SelectedValue = item.Wert;
                                comboBoxKostenträger.ReadOnly = true;
                                überschreibenModus = true;
                                break;
                            }
                        }
                    }

                    // For an offer with more than one item, a leading item with Wert -1 is
                    // removed. For an invoice without a matching Kostenträger, false is returned,
                    // which skips the final redraw and change handler.
                    if (selectedItem.Art == GBComboBoxRechnungsdaten.RechnungsdatenComboItem.ART.Angebot) {
                        if (comboBoxKostenträger.Items.Count > 1
                            && (int)(comboBoxKostenträger.Items[0] as GBComboBoxKostenträger.KostenträgerItem).Wert == -1)
                            comboBoxKostenträger.Items.RemoveAt(0);
                    } else if (!überschreibenModus) {
                        return false;
                    }
                 } else if(comboBoxKostenträger.Items.Count == 1) {
                    // Without a numbered selection, a single remaining Kostenträger is selected
                    // automatically.
                    comboBoxKostenträger.SelectedIndex = 0;
                    comboBoxKostenträger.Redraw();
                }

            }
            // Redraws the control and runs the change handler once more with the adjusted items,
            // then reports success.
            comboBoxKostenträger.Redraw();
            comboBoxKostenträger_SelectedIndexChanged(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Setzt Infos über die Rechnungssituation
        /// </summary>
        private void SetInfo() {
            // info, buttonText and clickMethode stay null unless one of the cases below applies.
            // The cases are checked in this order: gesperrt, an invalid item, RechnungsID greater
            // than 0, mixed Kostenträger, and a changed assignment.
            string info = null;
            string buttonText = null;
            EventHandler clickMethode = null;

            if (gesperrt) {
                info = ml.ml_string(4640, "Rechnungen dieses Ansatzes wurden bereits bezahlt oder über das Rechnungsbuch ausgewertet. Es kann hier keine Rechnung überschrieben werden.");
            } else {
                // allowSaving is set only outside the gesperrt case. The gesperrt branch leaves it
                // unchanged.
                allowSaving = true;
                bool isOk = true;
                bool someKtgrSet = false;
                bool someKtgrNonSet = false;

                // The loop stops at the first item that is invalid and still has an invoice
                // number, because that message takes priority over the flags. With no items, isOk
                // stays true and both flags stay false.
                foreach (GBComboBoxKostenträger.KostenträgerItem kostenträgerItem in KostenträgerItems) {
                    isOk = (kostenträgerItem.Valid || kostenträgerItem.RechnungsnummerID == null);
                    if (!isOk) break;
                    someKtgrNonSet |= (kostenträgerItem.RechnungsnummerID == null);
                    someKtgrSet |= (kostenträgerItem.RechnungsnummerID != null);
                }
                if (!isOk) {
                    info = ml.ml_string(4641, "Da Sie eine oder mehrere Rechnungen überschrieben oder den Ansatz geändert haben, müssen Sie die entsprechenden Rechnungen überschreiben.");
                    buttonText = ml.ml_string(4642, "Überschreiben");
                    clickMethode = this.buttonInfoDrucken_Click;
                } else if (RechnungsID > 0) {
                    bool alreadyPayed = false;
                    if (RechnungsIDs.Length != 0) {
                        string query = string.Format
                            ("SELECT count(GBBuchung.#Buchungsart) from GBBuchung WHERE #buchungsart=-1 AND #Rechnung IN ({0})", GBDB.GetIdAuflistung(RechnungsIDs));
                        alreadyPayed = System.Convert.ToInt32(GBDB.Instance.CreateCommand(query).ExecuteScalar()) > 0;
                    }

                    string payedInfo = alreadyPayed ? ml.ml_string(4643, "bereits bezahlte ") : String.Empty;

                    info = ml.ml_string(4644, "Zu diesem Kostenträger wurde eine {0}Rechnung erzeugt. Sollte die Rechnung überschrieben werden, so müssen Sie bereits geschriebene Rechnungen anderer Kostenträger auch neu erzeugen.");
                    // {0} takes the prefix or an empty string, for example "… eine bereits
                    // bezahlte Rechnung erzeugt …".
                    info = String.Format(info, payedInfo);
                } else if (someKtgrNonSet && someKtgrSet) {
                    info = ml.ml_string(4645, "Es wurden noch nicht zu allen Kostenträgern Rechnungen erzeugt.");
                    buttonText = ml.ml_string(1771, "Erzeugen");
                    clickMethode = this.buttonDrucken_Click;
                } else if (someKtgrNonSet && !someKtgrSet) {
                    // A fresh GBComboBoxKostenträger for the same Auftrag supplies the comparison
                    // items. The address IDs are checked in both directions, so an address present
                    // on only one side marks the assignment as changed. For example, {5, 9}
                    // against {5, 9, 12} counts as changed.
                    using (GBComboBoxKostenträger gbComboBoxKostenträger = new GBComboBoxKostenträger { AuftragsID = comboBoxKostenträger.AuftragsID, KostenträgerItems = null }) {

                        bool IsModified = false;
                        foreach (GBComboBoxKostenträger.KostenträgerItem item in gbComboBoxKostenträger.KostenträgerItems) {
                            if (!Array.Exists(KostenträgerItems, a => a.KostenträgerAdressID == item.KostenträgerAdressID)) {
                                IsModified = true;
                                break;
                            }
                        }

                        if (!IsModified) {
                            foreach (GBComboBoxKostenträger.KostenträgerItem item in KostenträgerItems) {
                                if (!Array.Exists(gbComboBoxKostenträger.KostenträgerItems, a => a.KostenträgerAdressID == item.KostenträgerAdressID)) {
                                    IsModified = true;
                                    break;
                                }
                            }
                        }
                        if (IsModified) {
                            info = ml.ml_string(4646, "Kostenträger Zuordnung des Auftrags wurde nachträglich verändert. Anpassung über die Akualisierungs-Schaltfläche im Panel \'Ausgabe\' möglich.");
                        }
                    }
                }
            }
            // Passes the result to the overload. All three values are null when no case matched.
            SetInfo(info, buttonText, clickMethode);
        }

#endregion

    }
}

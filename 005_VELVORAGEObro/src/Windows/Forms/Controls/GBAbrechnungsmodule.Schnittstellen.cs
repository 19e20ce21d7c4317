/*
 * Exposes the billing-module control's current state to calculation, KoStat, settings and
 * e-invoice consumers through several interfaces. Calculation lists come from the billing-type
 * list and its helper. Order and cost-bearer values come from combo boxes. E-invoice positions and
 * totals are derived from the helper's booking list. The Nebenkosten grid's sort state is mirrored
 * to and from the Ansatz configuration. Late-data-bind hooks copy cost-bearer items between the
 * combo box and the configuration and decide whether they changed. Dispose detaches event handlers
 * and clears static references to the control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Events;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.IO.XRechnungen;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, IKoStatParameter, ISettingItemGenerator, IAddBerechnung, IXRechnungParameter
    {
        #region IBerechnungsInfo

        /// <summary>
        /// Hands out the helper's current calculation array as it is, not a copy made here.
        /// </summary>
        public AbrechnungsartBerechnung[] Berechnungen
        {
            get
            {
                return abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen;
            }
        }

        public AufteilungsManager.AUFTEILUNGSART Aufteilungsart => AnsatzKonfigurationen.Aufteilungsart;

        public IEnumerable<AbrechnungsartBerechnung> OrderedBerechnungen
        {
            get
            {
                // The sequence is lazy and is re-read from the table on every enumeration. The
                // cast uses as, so a row whose hidden _AbrechnungsartBerechnung cell holds another
                // type yields null instead of throwing.
                foreach (DataRow dataRow in abrechnungsartenListe.DataTable.Select())
                {
                    yield return dataRow["_AbrechnungsartBerechnung"] as AbrechnungsartBerechnung;
                }
            }
        }

        public AbrechnungsartBerechnung[] AusgabeBerechnungen
        {
            get
            {
                var berechnungsList = new List<AbrechnungsartBerechnung>();

                foreach (DataRow dataRow in abrechnungsartenListe.AbrechnungsHelper.TableAbrechnungsarten.Rows)
                {
                    // This is a direct cast, so a row whose _AusgabeBerechnung cell holds DBNull
                    // or another type throws InvalidCastException.
                    berechnungsList.Add((AbrechnungsartBerechnung)dataRow["_AusgabeBerechnung"]);
                }

                return berechnungsList.ToArray();
            }
        }

        #endregion //IBerechnungsInfo

        #region KoStatUser

        //Kostenträger ID
        public int KostenträgerID { get; private set; }

        //Kostenträger Adress ID
        public int KostenträgerAdressID
        {
            get => kostenträgerAdressID;
            // Compares before assigning, so the e-invoice view model is updated only when the
            // address ID really changes.
            private set
            {
                if (kostenträgerAdressID == value)
                    return;
                kostenträgerAdressID = value;
                OnKostenträgerAdressIDChanged();
            }
        }

        private void OnKostenträgerAdressIDChanged()
        {
            xRechnungViewModel.KostenträgerAdressId = KostenträgerAdressID;
        }

        //RechnungsID
        public int RechnungsID
        {
            get
            {
                // Returns the invoice number of the selected cost-bearer item. It gives -1 when
                // the selection is not a KostenträgerItem or its number is null.
                if (comboBoxKostenträger.SelectedItem is GBComboBoxKostenträger.KostenträgerItem kItem)
                    if (kItem.RechnungsnummerID != null)
                        return kItem.RechnungsnummerID.Value;

                return -1;
            }
        }

        //RechnungsIDs
        public int[] RechnungsIDs
        {
            get
            {
                // The list always starts with -1, followed by each item's non-null invoice number
                // in item order, duplicates kept. For example, items with numbers 5, null and 7
                // give [-1, 5, 7].
                List<int> rlist = new List<int>();
                rlist.Add(-1);
                foreach (var kostenträgerItem in KostenträgerItems)
                    if (kostenträgerItem.RechnungsnummerID != null)
                        rlist.Add(kostenträgerItem.RechnungsnummerID.Value);

                return rlist.ToArray();
            }
        }

        /// <summary>
        /// An der GBAbrechnungsmodule die UstAbrechnung
        /// </summary>
        public UstAbrechnung UstAbrechnung_ { get; set; }

        public RechnungsAusgabe Ausgabe
        {
            get
            {
                // When nothing is stored, each read builds a fresh default using the standard
                // detail template. That object is never kept, so changes made to it are lost.
                if (ausgabe == null)
                    return new RechnungsAusgabe() { HtmlRechnungstabellenDatei = GEObüroMain.GBEinstellungen.StandardDetailVorlage };
                else
                    return ausgabe;
            }
            set
            {
                ausgabe = value;
                // Writes the combo box only when it differs, which avoids a redundant selection
                // change.
                if (ausgabe != comboBoxAusgabe.SelectedValue)
                    comboBoxAusgabe.SelectedValue = ausgabe;
            }
        }

        public int LastAuftragsID
        {
            // The stored value is nullable, and -1 is returned when it is still unset.
            get { return lastAuftragsID ?? -1; }
        }

        public int LastAnsatzID
        {
            get { return lastAnsatzID ?? -1; }
        }

        public int AuftragsID
        {
            // An empty combo selection reads as -1. The setter maps -1 back to null, which clears
            // the selection.
            get { return (int)(comboboxAuftrag.SelectedValue ?? -1); }
            set
            {
                if (value != AuftragsID)
                    comboboxAuftrag.SelectedValue = value != -1 ? (int?)value : null;
            }
        }

        public string AuftragsartKurzname
        {
            get
            {
                // Each read runs a query that joins the current order to its order type and
                // returns that type's Kurzname.
                string commandText = $@"
					SELECT Kurzname from GBAuftragsart 
					inner join GBAuftrag on GBAuftrag.#Auftragsart = GBAuftragsart.ID
					where GBAuftrag.ID = {AuftragsID}";

                using (var command = GBDB.Instance.CreateCommand(commandText))
                {
                    return command.ExecuteScalar().ToString();
                }
            }
        }

        #endregion

        #region IKoStatParameter

        public bool ÜbernahmegebührenFromKostenordnungAbrechnen
        {
            // The Kostenordnung and Nebenkosten flags test the same automatic setting, so at most
            // one of each pair is true.
            get { return AnsatzKonfigurationen.ÜbernahmegebührenAutomatik == AnsatzKonfigurationen.Automatik.Kostenordnung; }
        }


        public bool UnterlagengebührFromKostenordnungAbrechnen
        {
            get { return AnsatzKonfigurationen.UnterlagenAutomatik == AnsatzKonfigurationen.Automatik.Kostenordnung; }
        }

        private void simpleButtonKtChange_Click(object sender, EventArgs e)
        {
            this.comboBoxKostenträger.ChangeKostenträger();
        }

        private void simpleButtonKtReload_Click(object sender, EventArgs e)
        {
            this.comboBoxKostenträger.RefreshKostenträger();
        }

        public bool ÜbernahmegebührenFromNebenkostenAbrechnen
        {
            get { return AnsatzKonfigurationen.ÜbernahmegebührenAutomatik == AnsatzKonfigurationen.Automatik.Nebenkosten; }
        }

        public bool UnterlagengebührFromNebenkostenAbrechnen
        {
            get { return AnsatzKonfigurationen.UnterlagenAutomatik == AnsatzKonfigurationen.Automatik.Nebenkosten; }
        }

        public bool RabattausgabeVorbelegungAktiv { get { return GEObüroMain.GBEinstellungen.RabattausgabeVorbelegungAktiv; } }

        public int? AuftragsartKontoId { get; private set; }

        public bool IsKostenträgerAusgewählt()
        {
            // -1 is the marker for "no cost bearer selected".
            return KostenträgerID != -1;
        }
        #endregion


        #region ISettingItemGenerator
        public ArrayList ExceptControls
        {
            get { return generator.ExceptControls; }
        }
        #endregion //ISettingItemGenerator 

        public string AuftragsNummer
        {
            get { return comboboxAuftrag.AuftragsNummer; }
        }

        public string KoStatDesktopPfad
        {
            get { return GEObüroMain.GBEinstellungen.KoStatPfad; }
        }

        public ISettingsItem GetSettingsItem(string name)
        {
            return generator.GetSettingsItem(name);
        }

        public IDictionary<string, ISettingsItem> Generate()
        {
            return this.generator.Generate();
        }

        /// <summary>
        /// The seller address comes from the e-invoice view model, and the buyer address is the
        /// selected cost bearer's address.
        /// </summary>
        public int SellerAdressId => xRechnungViewModel.FirmenAdressId;

        public int BuyerAdressId => this.KostenträgerAdressID;

        public int AuftragId => this.AuftragsID;

        public IEnumerable<IXRechnungRechnungsposition> Rechnungspositionen
        {
            get
            {
                // Leaves out the three VAT booking kinds and items calculated by RabattBerechnung.
                // The rest are materialised with ToList, so each read rebuilds the positions.
                return abrechnungsartenListe.AbrechnungsHelper.BuchungsListe.Where(
                    item => !this.IsUmsatzsteuerBuchung(item) && !this.IsRabattausgabeBeiLvArtikelAktiv(item)
                ).Select(item => this.CreateRechnungsposition(item)).ToList();
            }
        }

        private bool IsRabattausgabeBeiLvArtikelAktiv(AbrechnungsartBerechnung.CalculateItem item)
        {
            return item.Berechnung is RabattBerechnung;
        }

        private bool IsUmsatzsteuerBuchung(AbrechnungsartBerechnung.CalculateItem item)
        {
            return item.Buchungsart == BuchungsArt_V2.Umsatzsteuer ||
                   item.Buchungsart == BuchungsArt_V2.Umsatzsteuer_angerechnet ||
                   item.Buchungsart == BuchungsArt_V2.Umsatzsteuer_nachgefordert;
        }

        private XRechnungRechnungsposition CreateRechnungsposition(AbrechnungsartBerechnung.CalculateItem calcItem)
        {
            // The global Anrechnung setting travels with each booking into the position generator.
            ERechnungspositionsParameter parameter = new ERechnungspositionsParameter(
                calcItem, GEObüroMain.GBEinstellungen.Anrechnung);
            return this.eRechnungPositionsGenerator.CreateRechnungsposition(parameter);
        }

        public IXRechnungSummen XRechnungSummen
        {
            get
            {
                // The positions are built once here and reused for both the regular and the
                // Abschlag sums.
                var positionen = Rechnungspositionen;
                decimal summeLineExtensionAmount =
                    positionen.Where(r => !r.IsAbschlag).Sum(r => r.EinzelpreisRabattiert * r.AnzahlInRechnungGestellt);
                decimal summeLineExtensionAmountAbschlag =
                    positionen.Where(r => r.IsAbschlag).Sum(r => r.EinzelpreisRabattiert * r.AnzahlInRechnungGestellt);
                // Only Umsatzsteuer_angerechnet bookings are counted alongside the Abschlag lines.
                // Umsatzsteuer_nachgefordert bookings enter none of these sums.
                decimal summeChargeTotalAmount = AbrechnungsartenListe.AbrechnungsHelper.BuchungsListe
                    .Where(item => item.Buchungsart == BuchungsArt_V2.Umsatzsteuer_angerechnet)
                    .Select(item => item.Buchungsbetrag).Sum();
                decimal summeAbschlaegeInklDiscs = summeLineExtensionAmountAbschlag + summeChargeTotalAmount;
                decimal summeTaxtotalAmount = AbrechnungsartenListe.AbrechnungsHelper.BuchungsListe
                    .Where(item => item.Buchungsart == BuchungsArt_V2.Umsatzsteuer)
                    .Select(item => item.Buchungsbetrag).Sum();

                // Worked example: regular lines total 200, Abschlag lines -50, credited VAT -9.5
                // and VAT 38. The arguments are then 200, 0, 0, 200, 38, 238, 59.5 and 178.5, so
                // the seventh is the negated Abschlag total and the last adds it to net plus tax.
                return new XRechnungSummen(
                    summeLineExtensionAmount,
                    decimal.Zero,
                    decimal.Zero,
                    summeLineExtensionAmount,
                    summeTaxtotalAmount,
                    summeLineExtensionAmount + summeTaxtotalAmount,
                    -summeAbschlaegeInklDiscs,
                    summeLineExtensionAmount + summeTaxtotalAmount + summeAbschlaegeInklDiscs
                );
            }
        }

        private void RemoveEmptyDockPanels(DockManager dockManager)
        {
            // Panels without a control container are skipped. The result is copied to an array
            // first, so removing panels does not change the collection being enumerated.
            DockPanel[] emptyPanels = dockManager.Panels
                .Cast<DockPanel>()
                .Where(p => p.ControlContainer != null)
                .Where(p => p.ControlContainer.Controls.Count == 0)
                .ToArray();

            foreach (var panel in emptyPanels)
            {
                dockManager1.RemovePanel(panel);
            }
        }

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            // The disposed flag means a second call skips the detach block, while base.Dispose
            // still runs each time. The handlers are detached whatever the value of disposing.
            if (!this.disposed)
            {
                eventDisposer.Detach();
                GBControl.Saved -= new EventHandler(this.GBControl_Saved);
                GEObüroMain.gbform.KonfigurationsAenderung -= new GEObüroMain.KonfigurationsAenderungEvent(this.gbform_KonfigurationsAenderung);

                // Clearing these statics stops them from pointing at this control after disposal.
                Instance = null;
                AbrechnungsartBerechnung.BerechnungsInfo = null;
                this.koStatManager.SentKoStatDatenToWeb -= KoStatManagerOnSentKoStatDatenToWeb;
                this.dockPanelKeyboardNavigator1.Dispose();
                this.lizenzControllerExtender1.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }

                if (AnsatzKonfigurationen != null)
                {
                    // The configuration is disposed before its PropertyChanged and Validating
                    // handlers are removed, and then the reference is set to null.
                    AnsatzKonfigurationen.Dispose();
                    AnsatzKonfigurationen.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.AnsatzKonfigurationen_PropertyChanged);
                    AnsatzKonfigurationen.Validating -= new EventHandler<VELVORA.GEObüro.Abrechnungsmodule.Base.ValidationEventArgs>(this.AnsatzKonfigurationen_Validating);
                    AnsatzKonfigurationen = null;
                    VELVORA.Core.Forms.DynamicTypeDescriptor.TypeDescriptor.CleanUpRef();
                }

            }

            this.disposed = true;

            base.Dispose(disposing);
        }
        #endregion

        #region Nebenkosten Sortierung
        private int[] GetIDs(DataTable table, bool takeUncheckedFromView)
        {
            // Checked IDs come first, in the order Select returns them. Unchecked IDs follow in
            // DefaultView order, so the view's sort and filter apply to them. Rows whose Auswahl
            // is DBNull are in neither group. Example: rows 1 checked, 2 unchecked, 3 checked give
            // [1, 3, 2] with the flag set.
            var rows = table.Select("Auswahl=true");
            var ids = new List<int>();
            foreach (var row in rows)
            {
                ids.Add((int)row["ID"]);
            }

            if (takeUncheckedFromView)
            {
                foreach (DataRowView drv in table.DefaultView)
                {
                    if (false.Equals(drv["Auswahl"]))
                        ids.Add((int)drv["ID"]);
                }
            }

            return ids.ToArray();
        }

        private static void ResetSorting(DevExpress.XtraGrid.Views.Grid.GridView view)
        {

            // Every sorted column is set to None, so only the column applied next remains sorted.
            if (view.SortedColumns.Count > 0)
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.SortedColumns)
                    column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
        }

        private void AnsatzkonfigurationToNebenkostenSortInfos()
        {
            if (this.IsNebenkostenSortierungAktiv())
            {
                var gridView = (DevExpress.XtraGrid.Views.Grid.GridView)this.gridControlContainerNebenkosten.GridControl.MainView;
                ResetSorting(gridView);
                // Any stored order other than the exact string "Ascending" becomes descending. The
                // string is the one NebenkostenSortInfosToAnsatzkonfiguration writes with
                // SortOrder.ToString().
                gridView.Columns[AnsatzKonfigurationen.NebenkostenSortierspalte].SortOrder =
                    AnsatzKonfigurationen.NebenkostenSortOrder == "Ascending" ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
            }
            // Runs whether or not sorting was applied, so the checkbox always follows the stored
            // configuration.
            this.SetCheckEditSortierung();
        }

        private void NebenkostenSortInfosToAnsatzkonfiguration()
        {
            // Skipped while data is being updated, so loading the grid does not write sort state
            // back into the configuration.
            if (dataUpdate)
                return;
            var gridView = (DevExpress.XtraGrid.Views.Grid.GridView)this.gridControlContainerNebenkosten.GridControl.MainView;
            var sortedColumn = gridView.SortedColumns[0];
            if (this.checkEditSortierung.Checked)
            {
                // With the checkbox on but no sorted column, sorting falls back to Datum ascending
                // before it is stored.
                if (sortedColumn == null)
                {
                    sortedColumn = gridView.Columns["Datum"];
                    sortedColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                }
                // Stores the display name, the field name and the order text. The field name is
                // what AnsatzkonfigurationToNebenkostenSortInfos uses to find the column again.
                AnsatzKonfigurationen.NebenkostenSortierspaltenName = sortedColumn.ToString();
                AnsatzKonfigurationen.NebenkostenSortierspalte = sortedColumn.FieldName;
                AnsatzKonfigurationen.NebenkostenSortOrder = sortedColumn.SortOrder.ToString();
            }
            else
            {
                // Clearing all three values makes IsNebenkostenSortierungAktiv return false from
                // now on.
                AnsatzKonfigurationen.NebenkostenSortierspaltenName = null;
                AnsatzKonfigurationen.NebenkostenSortOrder = null;
                AnsatzKonfigurationen.NebenkostenSortierspalte = null;
            }
        }

        private void SetCheckEditSortierung()
        {
            this.checkEditSortierung.Checked = this.IsNebenkostenSortierungAktiv();
        }

        private bool IsNebenkostenSortierungAktiv()
        {
            // Sorting counts as active exactly when a sort field name is stored.
            return !string.IsNullOrEmpty(AnsatzKonfigurationen.NebenkostenSortierspalte);
        }

        #endregion

        private void lateDataBindProvider_AcceptingControl(object sender, EventArgs e)
        {
            if (((WritingValueEventArgs)e).Control == comboBoxKostenträger)
            {
                // Copies the combo's items into the configuration and accepts each one. Later
                // HasChanges calls on the items then compare against this saved state.
                AnsatzKonfigurationen.KostenträgerItems = comboBoxKostenträger.KostenträgerItems;
                foreach (GBComboBoxKostenträger.KostenträgerItem kostenträgerItem in AnsatzKonfigurationen.KostenträgerItems)
                {
                    kostenträgerItem.AcceptChanges();
                }
            }
        }

        private void lateDataBindProvider_ResetingControl(object sender, EventArgs e)
        {
            ReadingValueEventArgs eReadingValue = (ReadingValueEventArgs)e;
            if (((WritingValueEventArgs)eReadingValue).Control == comboBoxKostenträger)
            {
                AnsatzKonfigurationen ansatzKonfig = (AnsatzKonfigurationen)eReadingValue.Objekt;
                // The order ID is set before the items, and a null item list skips the accept
                // loop.
                comboBoxKostenträger.AuftragsID = AuftragsID;
                comboBoxKostenträger.KostenträgerItems = ansatzKonfig.KostenträgerItems;
                if (ansatzKonfig.KostenträgerItems != null)
                    foreach (GBComboBoxKostenträger.KostenträgerItem kostenträgerItem in ansatzKonfig.KostenträgerItems)
                    {
                        kostenträgerItem.AcceptChanges();
                    }
            }
        }

        private bool IsAnsatzLoaded()
        {
            // The first table of ds holds the Ansatz row, and any row there counts as loaded.
            return ds.Tables[0].Rows.Count > 0;
        }

        #region Kostenträger 
        private void lateDataBindProvider_CheckChangesControl(object sender, EventArgs e)
        {
            CheckChangesEventArgs eCheckChanges = (CheckChangesEventArgs)e;
            // With nothing loaded, or with a newly added Ansatz row, the default comparison is
            // cancelled. A new row counts as changed and an empty table as unchanged.
            if (!IsAnsatzLoaded() || ds.Tables[0].Rows[0].RowState == DataRowState.Added)
            {
                eCheckChanges.Cancel = true;
                eCheckChanges.HasChanges = IsAnsatzLoaded();
                return;
            }
            if (((WritingValueEventArgs)eCheckChanges).Control == comboBoxKostenträger)
            {
                eCheckChanges.Cancel = true;

                int count = -1;

                // This count check applies only when no invoice number is selected. In that case a
                // null-versus-non-null mismatch or differing lengths between the combo's items and
                // the configuration's items count as a change.
                if (RechnungsID == (-1))
                    if ((AnsatzKonfigurationen.KostenträgerItems == null) != (KostenträgerItems == null) ||
                        (KostenträgerItems != null && KostenträgerItems.Length != AnsatzKonfigurationen.KostenträgerItems.Length))
                    {
                        eCheckChanges.HasChanges = true;
                        return;
                    }

                // Walks the configured items against BaseAufteilung.KtIDs by index. An item beyond
                // the ID array, a differing ID, or an item reporting its own changes marks the
                // configuration as changed. Example: items 4, 9 against IDs 4, 9 flag nothing
                // unless an item reports changes.
                foreach (GBComboBoxKostenträger.KostenträgerItem kostenträgerItem in AnsatzKonfigurationen.KostenträgerItems ?? Enumerable.Empty<GBComboBoxKostenträger.KostenträgerItem>())
                {
                    count++;
                    if (count >= BaseAufteilung.KtIDs.Length || kostenträgerItem.KostenträgerID != BaseAufteilung.KtIDs[count] ||
                        kostenträgerItem.HasChanges())
                    {
                        eCheckChanges.HasChanges = true;
                        break;
                    }
                }
                // count stays -1 only when there are no configured items, so having none while IDs
                // exist counts as a change.
                if (count == -1 && BaseAufteilung.KtIDs.Length != 0)
                {
                    eCheckChanges.HasChanges = true;
                }
            }
        }
        #endregion
        private bool konfigHasChanges()
        {
            // Besides the bound controls, the XRechnung configuration is compared with its saved
            // copy through Equals. A null configuration counts as unchanged.
            return lateDataBindProvider.HasChanges() ||
                (xrechnungKonfigration != null && !xrechnungKonfigration.Equals(xrechnungKonfigrationKopie));
        }

        private void setKonfigToControl()
        {
            // ReadValues raises the ResetingControl hook, which loads the cost-bearer items into
            // the combo box. WriteValues raises AcceptingControl, which stores them back.
            lateDataBindProvider.ReadValues();
        }

        private void setControlToKonfig()
        {
            lateDataBindProvider.WriteValues();
        }
    }
}

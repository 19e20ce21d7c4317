/*
 * User control that edits and stores the billing setup of one "Ansatz": it saves and restores its
 * dock layout, grid layouts and group expansion, exposes the Ansatz configuration as UTF-16 XML,
 * and passes through the hour and extra-cost tables of its AbrechnungsartenListe. Reading Settings
 * gathers the layout; writing it restores the layout, re-adds required panels and arms a one-time
 * handler that reapplies the saved group expansion once the Leistung binding source first gets
 * data. Reading XMLKonfiguration first copies the current module options into the configuration.
 * Writing it replaces the configuration, moves the event handlers to the new object, rebinds the
 * property grid and raises XMLKonfigurationChanged.
 */
using Autofac;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Html;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Acrobat;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Events;
using VELVORA.GEObüro.Forms.Extensions;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO.XRechnungen;
using VELVORA.GEObüro.Mircosoft.Office;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Settings;
using VELVORA.GEObüro.Terminkalender;
using VELVORA.Terminkalender.Contracts;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.BL;
using VELVORA.Core.BL;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.Core.Collections;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
	{
		#region Dokumentieren

		public static GBAbrechnungsmodule Instance;

        private LeistungsFavoritenInitializer leistungsFavoritenInitializer;

        private string RechnungsdatenID;

        private bool ansatzGesperrt = false;

        private LeistungsAuswahlController leistungsAuswahlController;
        /// <summary>
        /// Receives the layout the dock manager had just before saved settings were restored over
        /// it.
        /// </summary>
        private string dockPanelSettings;
        private bool überschreibenModus;
        private bool allowSaving;

        bool gesperrt;
        bool dataUpdate;

        bool isCreatingRechnung;

        private readonly IUserCommunicator userCommunicator;
        private VELVORA.GEObüro.Abrechnungsmodule.Base.IAbrechnungsmodul[] dbAbrechnungsmodule;

        public bool IsHtmlAusgabe = false;

        private bool lastAbrechnungsartCancelled;

        private ContextMenu leistungsauswahlContextMenu;
        /// <summary>
        /// IsERechnungAktiv reads this; while it is null, e-invoicing counts as inactive.
        /// </summary>
        private XRechnungKonfiguration xrechnungKonfigration;


        private readonly AnsatzDuplizieren ansatzDuplizieren;

        /// <summary>
        /// Saved group expansion state, held until the Leistung binding source first gets a
        /// non-null data source, then applied once and cleared.
        /// </summary>
        private ArrayList expandedItems;
        private GridViewGroupColumnExpandSettings gridViewGroupColumnExpandSetting;
        /// <summary>
        /// Only the locally set part of IsÖrf; the configuration can still force ÖRF on.
        /// </summary>
        private bool isÖrf;
        /// <summary>
        /// Assign through the AnsatzKonfigurationen property rather than here, so that the property
        /// grid binding follows the new object.
        /// </summary>
        private AnsatzKonfigurationen ansatzKonfigurationen;
        private XRechnungKonfiguration xrechnungKonfigrationKopie;
        private readonly IGEObüroParameter geobüroParameter;
        /// <summary>
        /// Static, so one value is shared by every instance of the control.
        /// </summary>
        private static AnsatzKopie ansatzKopie;
        public bool isNeu;
        private bool newIsSelected;
        private bool rejecting;
        private bool closeAbrechnungsartDialogAfterOpenWithOk;
        AbrechnungsartDetailForm abrechnungsartForm;
        private int kostenträgerAdressID;
        private RechnungsAusgabe ausgabe;
        int? lastAuftragsID;
        int? lastAnsatzID;
        private IExecutor executorLeistung;
        private IExecutor executorFavorit;
        private VELVORA.GEObüro.Forms.Settings.ControlSettingItemGenerator generator;
        private CefWebView webView;

        public event EventHandler XMLKonfigurationChanged;

		#endregion

        #region Designer

        private System.ComponentModel.IContainer components;
		private ControlContainer controlContainer1;
        private bool disposed = false;

        #endregion

        /// <summary>
        /// Wraps the base settings inside an AbrechnungsmoduleSettings together with this control's
        /// own layout data, and unwraps them again on write.
        /// </summary>
        public override object Settings
        {
            get
            {
                var settings = new AbrechnungsmoduleSettings();
                settings.Settings = base.Settings;

                // Empty dock panels are removed before the dock layout is turned into XML, so the
                // stored layout holds only the remaining panels.
                RemoveEmptyDockPanels(dockManager1);

                settings.DockPanelSettings = dockPanelSerializationHelper.GetXMLFromLayout(dockManager1);
                settings.AnsatzDefaultValues = AnsatzKonfigurationen.DefaultValues;

                // A new list is filled on each read, so the returned settings do not share the
                // list with the grid helper.
                settings.ExpandedItems = new System.Collections.ArrayList();
                gridViewGroupColumnExpandSetting.SaveExpansionStateTo(settings.ExpandedItems);

                settings.LeistungsFavoritenGridControl = dockPanelSerializationHelper.GetXMLFromLayout(gridControlFavoriten);
                settings.NebenkostenGridControl = dockPanelSerializationHelper.GetXMLFromLayout(gridControlContainerNebenkosten.GridControl);
                settings.StundenGridControl = dockPanelSerializationHelper.GetXMLFromLayout(gridControlContainerStunden.GridControl);
                settings.LabelFavoritId = leistungsFavoritenInitializer.Controller.LabelId;

                return settings;
            }
            set
            {
                // Anything that is not an AbrechnungsmoduleSettings, null included, skips the
                // restore block and is passed to the base unchanged.
                var mySettings = value as AbrechnungsmoduleSettings;

                if (mySettings != null)
                {
                    // From here on, value is the inner part, so the base class only ever receives
                    // its own settings.
                    value = mySettings.Settings;

                    if (mySettings.AnsatzDefaultValues != null)
                    {
                        foreach (var item in mySettings.AnsatzDefaultValues)
                        {
                            AnsatzKonfigurationen.DefaultValues.Add(item.Key, item.Value);
                        }
                    }

                    // The current layout is captured before the saved one overwrites it.
                    dockPanelSettings = dockPanelSerializationHelper.GetXMLFromLayout(this.dockManager1);
                    dockPanelSerializationHelper.RestoreLayout(this.dockManager1, mySettings.DockPanelSettings);

                    this.expandedItems = mySettings.ExpandedItems;

                    // A saved layout may lack the Favoriten or XRechnung panel; each missing one
                    // is added again, and XRechnung is docked as a tab beside dockPanel1.
                    if (!dockManager1.Panels.Contains(this.dockPanelFavoriten))
                    {
                        this.dockManager1.AddPanel(dockPanelFavoriten.Dock, this.dockPanelFavoriten);
                    }

                    if (!this.dockManager1.Panels.Contains(this.dockPanelXRechnung))
                    {
                        this.dockManager1.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Fill, this.dockPanelXRechnung);
                        this.dockPanelXRechnung.DockAsTab(this.dockPanel1);

                    }

                    // Detaching before attaching keeps a single subscription even when Settings is
                    // assigned several times.
                    leistungBindingSource.DataSourceChanged -= new EventHandler(leistungBindingSource_DataSourceChanged);
                    leistungBindingSource.DataSourceChanged += new EventHandler(leistungBindingSource_DataSourceChanged);

                    dockPanelSerializationHelper.RestoreLayout(this.gridControlFavoriten, mySettings.LeistungsFavoritenGridControl);
                    dockPanelSerializationHelper.RestoreLayout(this.gridControlContainerNebenkosten.GridControl, mySettings.NebenkostenGridControl);
                    dockPanelSerializationHelper.RestoreLayout(this.gridControlContainerStunden.GridControl, mySettings.StundenGridControl);

                    leistungsFavoritenInitializer.Controller.LabelId = mySettings.LabelFavoritId;
                }

                base.Settings = value;
            }
        }
        /// <summary>
        /// Runs once per arming: a null data source leaves the handler attached, and the first
        /// non-null one collapses all groups, optionally reapplies the saved expansion and then
        /// detaches the handler.
        /// </summary>
        private void leistungBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            if (leistungBindingSource.DataSource != null)
            {
                gridViewGroupColumnExpandSetting.CollapseGroups();

                // The saved expansion is applied only if restoring the last opened billing modules
                // is enabled; it is then dropped so it cannot be applied a second time.
                if (this.expandedItems != null && GEObüroMain.GBEinstellungen.ZuletztGeöffneteRechnungsmoduleWiederherstellen)
                {
                    gridViewGroupColumnExpandSetting.ExpandGroupsFrom(expandedItems);
                    expandedItems = null;
                }

                leistungBindingSource.DataSourceChanged -= leistungBindingSource_DataSourceChanged;
            }
        }

        /// <summary>
        /// Bei True wird eine Aktualisierung der KostenträgerTable, BestellerTable, AdressTable und KostenartTable beim Öffnen durchgeführt.
        /// </summary>
		public bool ShouldRefreshDatenTables { get; set; }

		/// <summary>
		/// Returns the booking amount of the standard calculation that the helper looks up under
		/// this fixed key.
		/// </summary>
		public decimal Gesamtsumme { get { return abrechnungsartenListe.AbrechnungsHelper.GetStandardBerechnung("9d860ba8-8704-4e62-882f-7da1ee534a7b").BuchungsBetrag; } }

		public IKostenträgerItem[] KostenträgerItems
		{
			get
			{
				return comboBoxKostenträger.KostenträgerItems;
            }
		} 

        public bool IsÖrf
        {
            // True if either the local flag or the configuration's ErzwingeÖRF is set; setting
            // false can therefore still read back as true.
            get { return this.isÖrf || AnsatzKonfigurationen.ErzwingeÖRF; }
            set { this.isÖrf = value; }
        }

        public bool IsERechnungAktiv
        {
            get {
                // E-invoicing counts as active only when a configuration exists and it names a
                // buyer output format.
                if (xrechnungKonfigration == null) return false;
                return xrechnungKonfigration.BuyerXRechnungAusgabeFormat != null;
            }
        }

        public IAbrechnungsmodul ÖrfModul { get; private set; }

        /// <summary>
        /// Collects only positive IDs, so placeholder entries are skipped: items with IDs 0, 5 and
        /// 7 give {5, 7}. A null combo box gives an empty array.
        /// </summary>
        public int[] KostenträgerIDs
        {
            get
            {
                var ids = new ArrayList();

                if (comboBoxKostenträger != null)
                {
                    foreach (GBComboBoxKostenträger.KostenträgerItem kostenträgerItem in comboBoxKostenträger.KostenträgerItems)
                    {
                        if (kostenträgerItem.KostenträgerID > 0)
                            ids.Add(kostenträgerItem.KostenträgerID);
                    }
                }

                return (int[])ids.ToArray(typeof(int));
            }
        }

        public AnsatzKonfigurationen AnsatzKonfigurationen
        {
            get { return this.ansatzKonfigurationen; }
            // Every assignment rebinds the property grid unless that grid has already been
            // disposed.
            private set
            {
                this.ansatzKonfigurationen = value;

                if (!this.propertyGridControlEigenschaften.IsDisposed) // Wird beim Export nicht benötigt.
                    SetAnsatzKonfigurationBinding();
            }
        }

        public int AnsatzId { get; private set; }

        /// <summary>
        /// Liefert und übernimmt eine DataTable mit nummerierten Spalten, welche Stundenwerte enthält.
        /// </summary>
        [Browsable(false)]
        public System.Data.DataTable StundenTable
        {
            get { return AbrechnungsartenListe.AbrechnungsHelper.StundenTableHelper.DataTable; }
        }

        /// <summary>
        /// Liefert und übernimmt eine DataTable mit nummerierten Spalten, welche Nebenkostenwerte enthält.
        /// </summary>
        [Browsable(false)]
        public System.Data.DataTable NebenkostenTable
        {
            get { return AbrechnungsartenListe.AbrechnungsHelper.NebenkostenTableHelper.DataTable; }
        }

        public NebenkostenTableHelper NebenkostenTableHelper
        {
            get { return AbrechnungsartenListe.AbrechnungsHelper.NebenkostenTableHelper; }
        }

        public StundenTableHelper StundenTableHelper
        {
            get { return AbrechnungsartenListe.AbrechnungsHelper.StundenTableHelper; }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public string XMLKonfiguration
        {
            // Reading has a side effect: ModulOptionen is rebuilt from currentModulOptionen on
            // every call, so the XML always reflects the options as they are now.
            get
            {
                // In the designer there is no configuration to serialize, so null is returned.
                if (GEObüroMain.DesignTime)
                    return null;

                if (AnsatzKonfigurationen.ModulOptionen == null)
                    AnsatzKonfigurationen.ModulOptionen = new List<ModulOptionsItem>();
                else
                    AnsatzKonfigurationen.ModulOptionen.Clear();

                foreach (var item in currentModulOptionen)
                {
                    AnsatzKonfigurationen.ModulOptionen.Add(new ModulOptionsItem() { Ident = item.Optionen.Ident, Xml = item.Optionen.GetXml() });
                }

                // Serialized as UTF-16, the form the setter expects when it reads the XML back.
                return VELVORA.Core.Xml.Serializer.ToXml(AnsatzKonfigurationen, false, System.Text.Encoding.Unicode, System.Text.Encoding.Unicode, null);
            }
            set
            {
                // Compares against a freshly built XML from the getter; an equal string changes
                // nothing and raises no event.
                if (this.XMLKonfiguration != value)
                {
                    // Handlers come off the old configuration before it is replaced, so the
                    // discarded object no longer reports into this control.
                    this.AnsatzKonfigurationen.PropertyChanged -= this.AnsatzKonfigurationen_PropertyChanged;
                    this.AnsatzKonfigurationen.Validating -= this.AnsatzKonfigurationen_Validating;
                    

                    // Null or empty XML gives a new default configuration, and the extra-cost sort
                    // settings are derived from it.
                    if (String.IsNullOrEmpty(value))
                    {
                        AnsatzKonfigurationen = new AnsatzKonfigurationen(true);
                        this.AnsatzkonfigurationToNebenkostenSortInfos();
                    }
                    else
                    {
                        // Assigning through the property also rebinds the property grid to the
                        // deserialized object.
                        AnsatzKonfigurationen = (AnsatzKonfigurationen)VELVORA.Core.Xml.Serializer.XmlUtf16To(value, typeof(AnsatzKonfigurationen));

                        //Zeilenumbrüche sind wegen der Darstellung WICHTIG!
                        //Diese Zeilenumbruchreplacements werden benötigt, da die Zeilenumbrüche beim Speichen zunächst verloren gehen und diese wieder in den
                        //XML String gegeben werden müssen, damit die Darstellung wieder im Design im AusgabeEditor gleich bleibt, wenn
                        //ein bestehender Ansatz ausgewählt wird. Wir ersetzen hier also alle Zeilenumbruchzeichen im XML String wieder mit den
                        //.NET-Zeichenumrüchen ("\r\n") und lesen diese dann als .NET-Zeichenumbruch ein.
                        if (!String.IsNullOrEmpty(AnsatzKonfigurationen.FussAusgabe))
                            AnsatzKonfigurationen.FussAusgabe = AnsatzKonfigurationen.FussAusgabe.Replace("\n", "\r\n");

                        if (!String.IsNullOrEmpty(AnsatzKonfigurationen.KopfAusgabe))
                            AnsatzKonfigurationen.KopfAusgabe = AnsatzKonfigurationen.KopfAusgabe.Replace("\n", "\r\n");

                        if (!String.IsNullOrEmpty(AnsatzKonfigurationen.XRechnungBemerkung))
                            AnsatzKonfigurationen.XRechnungBemerkung = AnsatzKonfigurationen.XRechnungBemerkung.Replace("\n", "\r\n");

                        if (!String.IsNullOrEmpty(AnsatzKonfigurationen.XRechnungVerwendungszweck))
                            AnsatzKonfigurationen.XRechnungVerwendungszweck = AnsatzKonfigurationen.XRechnungVerwendungszweck.Replace("\n", "\r\n");
                    }

                    // The handlers are attached only after the text fields are fixed up, so those
                    // replacements raise no change events here.
                    this.AnsatzKonfigurationen.PropertyChanged += this.AnsatzKonfigurationen_PropertyChanged;
                    this.AnsatzKonfigurationen.Validating += this.AnsatzKonfigurationen_Validating;

                    OnXMLKonfigurationChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Does nothing while no configuration exists. The grid's expansion state is saved before
        /// the object is swapped and restored afterwards, so categories the user opened stay open.
        /// </summary>
        private void SetAnsatzKonfigurationBinding()
        {
            if (AnsatzKonfigurationen == null)
                return;

            propertyGridControlEigenschaften.SaveExpansionState();
            propertyGridControlEigenschaften.SelectedObject = AnsatzKonfigurationen;
            propertyGridControlEigenschaften.RestoreExpansionStates();

            // The late data bind provider is optional; when it is present, it is bound to the same
            // configuration object.
            if (lateDataBindProvider != null)
            {
                lateDataBindProvider.BoundObject = AnsatzKonfigurationen;
            }
        }

        public override GBComboBox AuswahlComboBox
        {
            get
            {
                // Each read sets the navigator to the Ansatz combo box before the base property is
                // evaluated.
                navigator = comboBoxAnsatz;
                return base.AuswahlComboBox;
            }
        }

        /// <summary>
        /// Das Steuerelement, welches der Navigator einkapselt.
        /// </summary>
        public override Control FocusableNavigator
        {
            // The focusable control is the Auftrag combo box, not the Ansatz combo box used as
            // navigator.
            get { return comboboxAuftrag; }
        }

        /// <summary>
        /// Liefert/übernimmt eine Liste der von der Datenbankschicht ausgelesenen Abrechnungsmoduldaten und -optionen.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public IAbrechnungsmodul[] DBAbrechnungsmodule
        {
            // Each read also stores the helper's current array in dbAbrechnungsmodule.
            get { return this.dbAbrechnungsmodule = abrechnungsartenListe.AbrechnungsHelper.DBAbrechnungsmodule; }
        }

        public AbrechnungsartenListe AbrechnungsartenListe
        {
            get { return this.abrechnungsartenListe; }
        }

        /// <summary>
        /// Passes through the DataTable held by the Abrechnungsarten list.
        /// </summary>
        public DataTable Abrechnungstabelle
        {
            get { return abrechnungsartenListe.DataTable; }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public bool IsAddingAuswahlToList { get; set; } //Because controller is replaced the flag gets lost.
    }
}

/*
 * Saves and restores the main window's user interface state as one positional object array, and
 * floats or docks the forms inside the tabbed view. The Settings getter collects base settings,
 * open form names, bar and dock layouts and flags into fixed slots 0 to 23. The setter passes the
 * array to one Restore method per slot, and most of them check the array length first, so shorter
 * arrays saved earlier still load. Reopening forms clicks the bar item that belongs to each saved
 * table name, restores the dock manager layout before the tabbed view layout, and leaves the final
 * activation to a one-shot Shown handler. The file also exposes the firm and order filter wrappers
 * and license checks that depend on the selected firm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using Autofac;

using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Drucken.Forms;
using VELVORA.GEObüro.ML;

using VELVORA.GEObüro.Windows.Forms.Controls;

using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Lizenzen;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, VELVORA.GEObüro.IO.IExecutable, VELVORA.GEObüro.Contracts.Data.IFirmaSelection, VELVORA.GEObüro.Contracts.IApplicationUIController, VELVORA.GEObüro.Contracts.ISettingsUI
	{
        #region Properties
        public static bool DesignTime
        {
            // Uses the runtime parameter object when it exists and falls back to the designer flag
            // when it does not.
            get { return GBForm.GEObüroParameter?.DesignTime ?? System.Windows.Forms.Designer.DesignMode; }
            set 
            {
                // While the designer is active the setter does nothing, so a designer session
                // never writes into the runtime parameter object.
                if (System.Windows.Forms.Designer.DesignMode) { return; }
                GBForm.GEObüroParameter.DesignTime = value;
            }
        }
        
        new public static Color GBBackColor
        {
            get 
            {
                // Without the designer and with visual styles available and enabled, a lighter
                // color is blended below; otherwise the plain Control color is returned.
                if (System.Windows.Forms.Designer.DesignMode ||
                    !System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS ||
                    !System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
                {
                    return SystemColors.Control;
                }

                // Each channel is weighted one part Control to three parts Window, using integer
                // division. For example, Control R 240 and Window R 255 give (240 + 765) / 4 =
                // 251.
                int r = (SystemColors.Control.R + 3 * SystemColors.Window.R) / 4;
                int g = (SystemColors.Control.G + 3 * SystemColors.Window.G) / 4;
                int b = (SystemColors.Control.B + 3 * SystemColors.Window.B) / 4;
                return Color.FromArgb(r, g, b);
            }
        }

        new public static Color GBROColor
        {
            get { return GBForm.GEObüroParameter.ReadOnlyColor; }
        }

        new public static System.Drawing.SolidBrush GBGreenBrush()
        {
            // Each call creates a new brush, so the caller owns it and must dispose it.
            return new System.Drawing.SolidBrush(GBGreenColor);
        }

        /// <summary>
        /// Liefert den LizenzManager der von der Applikation benutzt wird. Kann nicht gesetzt werden.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public static LizenzManager LizenzManager
		{
			get { return lizenzManager; }
		}

        [Browsable(false), DefaultValue(null)]
        public static VELVORA.Core.Forms.ToolTipManager ToolTipManager
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode) { return null; }
                // The manager is created on first use and bound to gbform. If gbform is not set
                // yet and no instance exists, the getter returns whatever Instance holds.
                if (VELVORA.Core.Forms.ToolTipManager.Instance == null && gbform != null)
                {
                    CreateToolTipManager(gbform);
                }
                return VELVORA.Core.Forms.ToolTipManager.Instance;
            }
        }
        #endregion

        public static void CreateToolTipManager(Form form)
        {
            // The new object is not kept here; the ToolTipManager getter reads it back through
            // ToolTipManager.Instance afterwards.
            new VELVORA.Core.Forms.ToolTipManager(form);
        }

        public KostenordnungsManager KostenordnungsManager
        {
            get { return kostenordnungsManager; }
        }

        public DruckController DruckController
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }

                // The controller is taken from druckControllerInstance only on the first access
                // and cached in druckController. The print bar item is wired and Load runs only
                // once, not on every access.
                if (druckController == null)
                {
                    druckController = druckControllerInstance.Value;

                    // BarEditItemDruckInitializer macht die Verbindung zum
                    // DruckController und benötigt diesen daher im Konstruktor.
                    new BarEditItemDruckInitializer(barEditItemDruckjobs, druckController);

                    druckController.Load();
                }
                return druckController;
            }
        }

		/// <summary>
		/// Raises every floating document in collection order, so the last one ends up on top. Only
		/// the last document gets ForceActivate, and only if it is a FormDetail. Documents whose
		/// form is null or disposed are skipped, so a disposed last form receives no ForceActivate.
		/// </summary>
		private void BringFloatFormsToFront()
		{
			if (tabbedView1.FloatDocuments == null)
			{
				return;
			}
			if (tabbedView1.FloatDocuments?.Count == 0)
			{
				return;
			}

			int documentCount = tabbedView1.FloatDocuments.Count;
			int lastDocumentIndex = documentCount - 1;

			for (int documentIndex = 0; documentIndex < documentCount; documentIndex++)
			{
				var dockingForm = tabbedView1.FloatDocuments[documentIndex].Form;
				if (dockingForm == null || dockingForm.IsDisposed)
				{
					continue;
				}
				var formDetail = dockingForm as FormDetail;
				if (formDetail != null
					&& documentIndex == lastDocumentIndex)
				{
					formDetail.ForceActivate = true;
				}
				dockingForm.BringToFront();
			}
		}

        #region Overrides
        [DefaultValue(null)]
        public override object Settings
        {
            get
            {
                if (DesignTime) { return null; }

                // Outside the standard start mode the array captured by the setter is handed back
                // unchanged, except that slot 3 is overwritten with the current product version
                // when the array has at least four elements.
                if (StartModus != VELVORA.GEObüro.Contracts.StartModi.Standard)
                {
                    if (settingStorage != null
                        && settingStorage.Length > 3)
                    {
                        settingStorage[3] = Application.ProductVersion;
                    }
                    return settingStorage;
                }

				// RestoreOpenForms makes the same call before reopening, so saving and restoring
				// use the same naming index.
				VELVORA.Core.Forms.FormName.SetIndexForSettings();

				var dockedFormNames = GetDockedFormNames();
				var floatingFormNames = GetFloatingFormNames();

				object nachrichtenSettings = barItemExtender.Settings;

				string ribbonLayout = barManagerSerializationHelper.GetXMLFromLayout(barManager1);

				ArrayList idList = GetBarItemIds();

				var serializer = new VELVORA.Core.Forms.Settings.XtraSerializationHelper();
				string dockManagerLayout = serializer.GetXMLFromLayout(dockManager1);

				// Floating forms save their own settings first, then the tabbed view layout is
				// serialized.
				string tabbedViewLayout = SaveTabbedViewSettings(serializer);

				// Slot order is the storage contract: 0 base, 1 docked names, 2 history, 3
				// version, 4 bar layout, 5 instant print, 6 firm index, 8 grid font, 9 extender,
				// 10 bar item ids, 11 order filter index, 14 skin, 15 captions, 16 large icons, 17
				// bookmark text, 18 quick access, 19 settingsVersion, 20 floating names, 21 dock
				// layout, 22 tabbed layout, 23 print bar item. Slot 6 reads the field, so it is
				// null until FirmaFilterCombobox was accessed.
				return new object[] {
                    base.Settings,
                    dockedFormNames?.ToArray(),
                    History,
                    GBForm.GEObüroParameter.ProductVersion,
                    ribbonLayout,
                    barButtonItemSofortDruckenModus.Checked,
                    firmaFilterCombobox == null ? null : (object)firmaFilterCombobox.SelectedIndex,
                    null,
	                GridFont,
                    nachrichtenSettings,
                    idList,
                    AuftragFilterCombobox.SelectedIndex,
                    true,
                    null,
                    GEObüro.Forms.Initializer.SkinMenuInitializer.GetActiveSkinName(),
	                barCaptionsVisible,
                    largeBarIcons,
                    ShowTextInBookmarks,
                    barLargeButtonItemSchnellzugriff.Down,
                    settingsVersion,
	                floatingFormNames?.ToArray(),
					dockManagerLayout,
					tabbedViewLayout,
					ShowDruckenBarItem
                };
            }
            set
            {
                // The value must be an object array with at least three elements, because slots 0,
                // 1 and 2 are read without a length check (here, in RestoreOpenForms and in
                // GetHistoryManager).
                if (DesignTime) { return; }
                var o = value as object[];
                if (StartModus != VELVORA.GEObüro.Contracts.StartModi.Standard)
                {
                    // Keeps the whole array so the getter can return it in non-standard modes. The
                    // settings are still applied below.
                    settingStorage = o;
                }
                base.Settings = o[0];

                SetHistoryManager(o);
                SetLastVersion(o);
                SetBarItemExtenderSettings(o);
                RestoreBarItems(o);
                RestoreSofortDrucken(o);
                RestoreSelectedFirma(o);
                RestoreGridFont(o);
                RestoreSkinTheme(o);
                RestoreOpenForms(o);
                RestoreIfBarCaptionsAreVisible(o);
                RestoreLargeBarItems(o);
                RestoreShowTextInBookmarks(o);
                RestoreSchnellzugriffAsForm(o);
				RestoreShowDruckenBarItem(o);

				AddExterneProgrammLinks();
            }
        }

		private string SaveTabbedViewSettings(VELVORA.Core.Forms.Settings.XtraSerializationHelper serializer)
		{
			foreach (var document in tabbedView1.FloatDocuments)
			{
				if (document.Form is VELVORA.Core.Forms.VELVORAForm form) {
					form.SaveSettingsWhileClosing();
				}
			}

			return serializer.GetXMLFromLayout(tabbedView1);
		}

		private void RestoreShowDruckenBarItem(object[] o)
		{
			// Needs at least 24 elements. A missing slot or a value that is not a bool leaves
			// ShowDruckenBarItem unchanged.
			if (o.Length <= 23) { return; }

			bool showDruckenBarItem;
			var showDruckenBarItemValue = o[23];
			if (showDruckenBarItemValue is bool storedValue) {
				showDruckenBarItem = storedValue;
			} else {
				return;
			}

			ShowDruckenBarItem = showDruckenBarItem;
		}

		private void RestoreSchnellzugriffAsForm(object[] o)
        {
        	// The saved Down state of the quick access button is only stored in
        	// startSchnellzugriffAsForm here; it is not applied to the button.
        	if (o.Length > 18 && o[18] is bool)
        	{
        		startSchnellzugriffAsForm = (bool)o[18];
        	}
        }

		private void RestoreShowTextInBookmarks(object[] o)
        {
        	if (o.Length > 17 && o[17] is bool) // setting ShowTextInBookmarks - boolean setting itself
        	{
        		ShowTextInBookmarks = (bool)o[17];
        	}
        }

		private void RestoreLargeBarItems(object[] o)
        {
        	// Like the neighbouring Restore methods, a short array or a value that is not a bool
        	// keeps the current field value.
        	if (o.Length > 16
	            && o[16] is bool) // setting large bar icons
	        {
	            largeBarIcons = (bool)o[16];
	        }
        }

		private void RestoreIfBarCaptionsAreVisible(object[] o)
        {
        	if (o.Length > 15 && o[15] is bool) // seting if all barCaptions are visible
            {
                barCaptionsVisible = (bool)o[15];
            }
        }

        private void ActivateLoadByUserActions()
        {
	        // UserActionBlocked is a static flag shared by all BaseDataRowViewModel instances.
	        // RestoreOpenForms sets it for the whole reopen and clears it through this method.
	        BaseDataRowViewModel.UserActionBlocked = false;
        }

		private void BlockLoadByUserActions()
        {
	        BaseDataRowViewModel.UserActionBlocked = true;
        }

        private void RestoreOpenForms(object[] o)
        {
	        try
	        {
		        // Both flags are reset in the finally block, so they do not stay set if reopening
		        // throws.
		        BlockLoadByUserActions();
		        string[] dockedFormNames = o[1] as string[];
				createNextFormInsteadOfOpen = true;
		        VELVORA.Core.Forms.FormName.SetIndexForSettings();

		        // The migration gets the whole settings array and may return a different list of
		        // docked names, which replaces the one read from slot 1.
		        dockedFormNames = MigrationTo2025ConvertMdiToFloat.ConvertMdiToFloat(this, o, dockedFormNames);

				if (GBEinstellungen.OpenLastUsedWindows)
				{
					string[] floatingFormNames = GetFloatingFormsFromSettings(o);

					var formsToOpen = new List<string>();
					// Docked names go first and floating names after them. A null list adds
					// nothing, and duplicate names are kept.
					AddToOpenList(dockedFormNames, formsToOpen);
					AddToOpenList(floatingFormNames, formsToOpen);

			        ReOpenLastWindows(formsToOpen.ToArray());

					// The layouts are restored only after the forms exist, because the dock and
					// tabbed view layouts refer to open documents.
					RestoreDockAndTabbed(o);

					// Removing the handler before adding it keeps it attached once, even if
					// Settings is assigned more than once. When OpenLastUsedWindows is off, the
					// handler is never attached, so AfterRestoreDockAndTabbed does not run from
					// here.
					Shown -= GEObüroMain_Shown_RestoreDockAndTabbed;
					Shown += GEObüroMain_Shown_RestoreDockAndTabbed;
				}
            }
	        finally
	        {
		        createNextFormInsteadOfOpen = false;
		        ActivateLoadByUserActions();
	        }
        }

		private void AddToOpenList(string[] floatingForms, List<string> formsToOpen)
		{
			if (floatingForms == null) {
				return;
			}
			formsToOpen.AddRange(floatingForms);
		}

		private void GEObüroMain_Shown_RestoreDockAndTabbed(object sender, System.EventArgs e)
		{
			// The handler detaches itself first, so it runs only on the first Shown event, and it
			// does nothing if the form was already disposed.
			Shown -= GEObüroMain_Shown_RestoreDockAndTabbed;
			if (IsDisposed) { return; }

			AfterRestoreDockAndTabbed();
		}

		private void AfterRestoreDockAndTabbed()
		{
			// The active detail form is read before the floating forms are raised, so the document
			// that was active after the layout restore wins. It is looked up again only if none
			// was active.
			var activeFormDetail = GetFormDetailFromActiveDocument();
			BringFloatFormsToFront();
			if (activeFormDetail == null)
			{
				activeFormDetail = GetFormDetailFromActiveDocument();
			}
			// SystemStart runs before SetReadyForLoading, which receives the form chosen above and
			// may receive null.
			SystemStart();
            SetReadyForLoading(activeFormDetail);
		}

		private FormDetail GetFormDetailFromActiveDocument()
		{
			return VELVORA.Core.Forms.DocumentActivationMonitor.GetFormFromActiveDocument(tabbedView1) as FormDetail;
		}

		private void RestoreDockAndTabbed(object[] o)
		{
			var serializer = new VELVORA.Core.Forms.Settings.XtraSerializationHelper();
			if (o.Length > 21)
			{
				string dockManagerLayout = o[21] as string;
				if (dockManagerLayout != null)
				{
					// The dock manager is forced to initialize before its layout is restored from
					// slot 21. Slot 22 is applied only after it.
					dockManager1.ForceInitialize();
					serializer.RestoreLayout(dockManager1, dockManagerLayout);
				}
			}

			if (o.Length > 22)
			{
				string tabbedViewLayout = o[22] as string;
				if (tabbedViewLayout != null)
				{
					// After dockManager
					serializer.RestoreLayout(tabbedView1, tabbedViewLayout);
				}
			}

			foreach (var floatDocument in tabbedView1.FloatDocuments)
			{
					// Each floating form's bounds are moved into a visible working area, because
					// restored coordinates may lie off the current screens. Then ActivateAndocken
					// is called for every FormDetail.
					floatDocument.Form.DesktopBounds = VELVORA.Core.Forms.ScreenCalculator.CalcWorkingArea(floatDocument.Form.DesktopBounds);
					var floatFormDetail = floatDocument.Form as FormDetail;
					if (floatFormDetail != null){
						floatFormDetail.ActivateAndocken();
					}
			}
		}

		private void RestoreSkinTheme(object[] o)
        {
			string skinNameActual = null;
			// set skin name
			if (o.Length > 19)
			{
				// Slot 19 is only checked for being a non-null string. If it is one, the mapping
				// below is skipped.
				var skinName = o[19] as string; // actual skin
				if (skinName != null)
				{
					skinNameActual = skinName;
				}
			}
			if (o.Length > 14)
			{
				var themeName = o[14] as string;
				// If slot 19 holds no string, the old name "Office 2010 Silver" is replaced by
				// "WXI". For example, a 15-element array with that name in slot 14 activates
				// "WXI". A null or empty name leaves the current skin active.
				if (skinNameActual == null && themeName == "Office 2010 Silver") {
					themeName = "WXI";
				}
				if (!string.IsNullOrEmpty(themeName))
				{
					GEObüro.Forms.Initializer.SkinMenuInitializer.ActivateSkin(themeName);
				}
			}
        }

		private void RestoreGridFont(object[] o)
        {
        	if (o.Length > 8)
            {
                // If slot 8 holds no string, GridFont is set to null rather than left unchanged.
                GridFont = o[8] as string;
            }
        }

		private void RestoreSelectedFirma(object[] o)
        {
        	// The index is applied only if the firm wrapper already exists and the user has all
        	// order rights. The index itself is not range-checked here.
        	if (o.Length > 6 && o[6] is int 
                && firmaFilterCombobox != null 
                && meineRechte.AuftragsRechte == Rechtegruppe.Enums.Auftrags_Rechte.alle)
        	{
        	    firmaFilterCombobox.SelectedIndex = (int)o[6];
            }
        }

		private void RestoreSofortDrucken(object[] o)
        {
        	// Slot 5 is cast directly, so it must hold a bool whenever the array has more than
        	// five elements. If the saved value is true, the button is first unchecked and then
        	// clicked, so the click handling runs from the unchecked state. A saved false does
        	// nothing.
        	if (o.Length > 5 && (bool)o[5]) // sofort Drucken - true zum Aktivieren
        	{
                barButtonItemSofortDruckenModus.Checked = !(bool)o[5];
                barButtonItemSofortDruckenModus.PerformClick();
        	}
        }

		private void RestoreBarItems(object[] o)
        {
            ArrayList oldIdList = null;
            // Slot 10 holds the bar item ids from the last save. Comparing them with the current
            // items shows which items are new since then.
            if (o.Length > 10)
            {
                oldIdList = o[10] as ArrayList;
            }
            if (o.Length > 4
                && o[4] is string
                && StartModus == VELVORA.GEObüro.Contracts.StartModi.Standard)
            { // Read from saved xml-file
                try
                {
                	barManager1.BeginUpdate();
					Hashtable idHash = new System.Collections.Hashtable();
					if (oldIdList != null
                        && oldIdList.Count > 0)
                    {
                        // AddNewItems records where the new items sit in the designer layout
                        // before the saved layout, which does not contain them, replaces it. It
                        // also removes entries from oldIdList.
                        AddNewItems(oldIdList, idHash);
                    }
                    string layout = (string)o[4];
					// A layout that starts with the BarManager serializer header gets the
					// LargeButtonBarManager header before it is restored.
					if (layout.StartsWith("<XtraSerializer version=\"1.0\" application=\"BarManager\">")) {
						layout = layout.Replace("<XtraSerializer version=\"1.0\" application=\"BarManager\">",
							"<XtraSerializer version=\"1.0\" application=\"LargeButtonBarManager\">");
					}
                    bool containsOldLayoutVersion = IsOldLayoutVersion(layout);
                    // For old layout versions, serializing sub-item children is turned off during
                    // the restore and turned back on afterwards. The two sub items below stay
                    // excluded either way.
                    if (containsOldLayoutVersion)
                    {
                        barManager1.OptionsLayout.AllowSerializeBarSubItemChildren = false;
                    }

                    barManagerSerializationHelper.RestoreLayout(barManager1, layout);
                    barSubItemTechnischeDaten.AllowSerializeChildren = DefaultBoolean.False;
                    barSubItemExterneProgramme.AllowSerializeChildren = DefaultBoolean.False;

                    if (containsOldLayoutVersion)
                    {
                        barManager1.OptionsLayout.AllowSerializeBarSubItemChildren = true;
                    }

                    foreach (BarItem item in barManager1.Items)
                    {
                        foreach (BarItemLink link in item.Links)
                        {
                            // After the restore, every link takes its item's image index.
                            link.ImageIndex = item.ImageIndex;
                        }
                        if (idHash.ContainsKey(item.Id) && item.Id != -1) // original item -1
                        {
                            int id = item.Id;
                            foreach (object[] o_item in (ArrayList)idHash[id])
                            {
                                if (o_item[0] is BarLinksHolder)
                                {
                                    BarLinksHolder barLinksHolder_item = (BarLinksHolder)o_item[0];
                                    int pos = (int)o_item[1];
                                    bool oldItemFound = false;
                                    foreach (BarItemLink link in barLinksHolder_item.ItemLinks)
                                    {
                                        if (link.Item == item)
                                        {
                                            oldItemFound = true;
                                            break;
                                        }
                                    }
                                    // A new item is added again to each holder that lost it: it is
                                    // appended when the saved position is past the end and
                                    // inserted otherwise. For example, position 5 with 3 links
                                    // appends, and position 2 inserts at index 2.
                                    if (!oldItemFound)
                                        if (pos > barLinksHolder_item.ItemLinks.Count)
                                        {
                                            barLinksHolder_item.ItemLinks.Add(item);
                                        }
                                        else
                                        {
                                            barLinksHolder_item.ItemLinks.Insert(pos, item);
                                        }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // EndUpdate is in the finally block, so it always matches BeginUpdate, even if
                    // the restore throws.
                    barManager1.EndUpdate();
                }
            }
        }

		private void SetHistoryManager(object[] o)
        {
        	History = GetHistoryManager(o);
        }

		private void SetBarItemExtenderSettings(object[] o) {
			if (o.Length > 9 // setting barItemExtender
                && StartModus == VELVORA.GEObüro.Contracts.StartModi.Standard)
            {
                // The extender settings from slot 9 are applied only in the standard start mode.
                barItemExtender.Settings = o[9];
            }
		}

		private void SetLastVersion(object[] o)
        {
            // If slot 3 holds neither a string nor a Version, lastVersion is left as it was.
            if (o.Length > 3) // version
                if (o[3] is string)
                {
                    lastVersion = (string)o[3];
                }
                else if (o[3] is System.Version)
                {
                    lastVersion = o[3].ToString();  // Aus historischen Gründen werden Einträge im Formular als string gespeichert
                                                    // Deshalb hier bei Bedarf (einmalige) Konvertierung
                }
        }

		private VELVORA.Core.Forms.Components.HistoryManager GetHistoryManager(object[] o)
        {
	        // A null or wrong-typed slot 2 gives a fresh, empty HistoryManager. The array needs at
	        // least three elements.
	        return o[2] as VELVORA.Core.Forms.Components.HistoryManager ?? new VELVORA.Core.Forms.Components.HistoryManager();
        }

		private ArrayList GetBarItemIds()
        {
	        var idList = new ArrayList();
            // Records the id of every current bar item in slot 10, so the next restore can find
            // items added later.
            foreach (BarItem item in barManager1.Items)
            {
                idList.Add(item.Id);
            }
	        return idList;
        }

		private List<string> GetFloatingFormNames()
        {
        	return GetFormNames(tabbedView1.FloatDocuments);
        }

		private List<string> GetDockedFormNames()
        {
        	return GetFormNames(tabbedView1.Documents);
        }

		/// <summary>
		/// Returns null only for a null collection and an empty list otherwise. Documents that are
		/// not FormDetail, and forms whose ObjektController has AutoOpen set, are left out of the
		/// list. TryMakeFormNameUnique runs for every document before the name is read.
		/// </summary>
		private List<string> GetFormNames(BaseDocumentCollection baseDocuments)
        {
            if (baseDocuments == null)
            {
                return null;
            }
            List<string> dockedFormNames = new List<string>();
	        foreach (var document in baseDocuments)
	        {
		        var detail = document.Form as FormDetail;
				VELVORA.Core.Forms.FormName.TryMakeFormNameUnique(detail);
		        if (detail != null
		            && !detail.ObjektController.AutoOpen)
		        {
			        dockedFormNames.Add(detail.Name);
		        }
	        }
	        return dockedFormNames;
        }

		private string[] GetFloatingFormsFromSettings(object[] settings)
		{
			// Arrays with 20 or fewer elements have no floating list, so null is returned.
			if (settings.Length <= 20) { return null; }
			return settings[20] as string[];
		}

		public void OpenFloatingForms(string[] floatingForms, Action<Form> onFormInit = null)
		{
			if (floatingForms == null) { return; }
			// Always asks OpenWindows for floating. OpenWindows still floats only when
			// ActiveMdiFloating is enabled.
			ReOpenLastWindows(floatingForms, true, onFormInit);
		}

		/// <summary>
		/// For each current item whose id is missing from the saved list, collects object[] {
		/// holder, position } pairs for the first link to it in each sub item and bar, keyed by
		/// item id in idHash. Ids of -1 and repeated ids are not added. The scan stops once
		/// oldIDList is empty, and the return value reports whether any new item was found.
		/// </summary>
		private bool AddNewItems(ArrayList oldIDList, System.Collections.Hashtable idHash)
        {
            bool isNewItem = false;
            foreach (BarItem item in barManager1.Items)
            {
                if (!oldIDList.Contains(item.Id))
                {
                    isNewItem = true;
                    ArrayList linkList = new ArrayList();
                    foreach (BarItem searchItem in barManager1.Items)
                    {
                        if (searchItem is BarSubItem)
                        {
                            for (int pos = 0; pos < ((BarSubItem)searchItem).ItemLinks.Count; pos++)
                            {
                                if (((BarSubItem)searchItem).ItemLinks[pos].Item == item)
                                {
                                    linkList.Add(new object[] { searchItem, pos });
                                    break;
                                }
                            }
                            foreach (Bar bar in barManager1.Bars)
                            {
                                for (int pos = 0; pos < bar.ItemLinks.Count; pos++)
                                {
                                    if (bar.ItemLinks[pos].Item == item)
                                    {
                                        linkList.Add(new object[] { bar, pos });
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (item.Id != -1 && !idHash.ContainsKey(item.Id))
                        idHash.Add(item.Id, linkList);
                    oldIDList.Remove(item.Id);
                }
                if (oldIDList.Count == 0)
                {
                    break;
                }
            }
            return isNewItem;
        }

		private static bool IsOldLayoutVersion(string xml)
        {
            string layoutVersionStart = "<property name=\"#LayoutVersion\">";
            // The first closing property tag limits the search, so the version must sit in the
            // first property. A layout without that tag, or with a value that is not a number
            // there, makes Substring or Parse throw.
            int endPos = xml.IndexOf("</property>"); // Once is enough

            string xmlStart = xml.Substring(0, endPos);
            // For example, a first property holding 7 gives xmlStart ending in "…\">7", the text
            // after the tag is "7", and 7 is compared with
            // updateMenuItemsDuringSetSettingsWithLayoutVersion.
            int versionStartPos = xmlStart.IndexOf(layoutVersionStart) + layoutVersionStart.Length;

            return int.Parse(xmlStart.Substring(versionStartPos)) <= updateMenuItemsDuringSetSettingsWithLayoutVersion;
        }

		private void AddExterneProgrammLinks()
        {
            // Each call adds one program link to barSubItemTagebuch; the boolean differs per call
            // as shown.
            AddExternesProgrammLink(barSubItemTagebuch, "gbzeit.exe", true);
            AddExternesProgrammLink(barSubItemTagebuch, "tagelog.exe", false);
            AddExternesProgrammLink(barSubItemTagebuch, "tagebat.exe", false);
        }

		private void ReOpenLastWindows(string[] openWhileStart, bool floating = false, Action<Form> onFormInit = null)
        {
            if (openWhileStart == null) return;
            if (openWhileStart.Length == 0) return;

	        try
	        {
		        // openWindowsFromSettings is set only while the saved windows open and is cleared
		        // in the finally block, even if opening fails.
		        openWindowsFromSettings = true;
		        OpenWindows(openWhileStart, floating, onFormInit);
	        }
	        finally
	        {
		        openWindowsFromSettings = false;
	        }
        }

		private bool OpenWindows(string[] windowNamesToOpen, bool floating, Action<Form> onFormInit = null)
		{
			// Returns true for an empty list. Outside the standard start mode nothing opens and
			// the requested floating flag is returned. Otherwise the flag returned is floating
			// after it was combined with ActiveMdiFloating.
			if (windowNamesToOpen == null) { return true; }
			if (windowNamesToOpen.Length == 0) { return true; }
			if (StartModus != VELVORA.GEObüro.Contracts.StartModi.Standard) { return floating; }

			floating = floating && GBEinstellungen.ActiveMdiFloating;

			var splashscreen = IoC.Resolve<ISplashScreen>();

			foreach (string windowName in windowNamesToOpen)
			{
				if (string.IsNullOrEmpty(windowName)) { continue; }
				// Saved names are reduced to a table name with IdentName. Clicking the bar item
				// for that table opens the form, and names with no matching item are skipped.
				string tableName = VELVORA.Core.Forms.FormName.IdentName(windowName);
				var barItem = FindItemByTableName(tableName);
				if (barItem == null) { continue; }

				splashscreen.SetText("Öffne Dialog: " + tableName);
				barItem.PerformClick();

				FormDetail form = FindFormDetail(tableName, true);
				if (floating && form != null)
				{
					// A form that was not found is skipped here and by the check below.
					FloatMdiForm(form, form.Bounds);
					form.IsShown = true;
					form.ForceRestoreSettings();
					WorkaroundTabAusAuswahlCombobox(form);
				}

				if(IsRechtUndLizenzVorhanden(form)){

				// The form gets the exact saved name back, so the next save writes the same name.
				// A form that was not found skips naming, the icon refresh and the callback.
				form.Name = windowName;
				
				RefreshTabbedIcon(form);

				if (floating)
				{
					FloatMdiForm(form, form.Bounds);
					form.IsShown = true;
				}

				onFormInit?.Invoke(form);

				}

				splashscreen.SetText("");

			}

			return floating;
		}

		private void WorkaroundTabAusAuswahlCombobox(FormDetail form)
		{
			form.WorkaroundForForceFireLeaveOnActivate();
			form.FocusLastFocusedControl();
		}

		private bool IsRechtUndLizenzVorhanden(FormDetail form)
		{
			return form != null;
		}



		public void DockMdiForm(Form form)
		{
			// Docks the form only when IsFloatMdiForm reports true or cannot decide.
			if (!IsFloatFormOrForm(form)) { return; }
			tabbedView1.AddDocument(form);
		}


		private bool IsFloatFormOrForm(Form form)
		{
			// An undecided result (null) counts as floating, so DockMdiForm goes ahead and
			// FloatMdiForm does nothing for such forms.
			return IsFloatMdiForm(form) ?? true;
		}

		public void FloatMdiForm(Form form)
		{
			FloatMdiForm(form, form.Bounds);
		}

		private void FloatMdiForm(Form form, System.Drawing.Rectangle bounds)
		{
			if (IsFloatFormOrForm(form)) { return; }
			// Only forms found among the docked documents float. FloatForm does nothing if no page
			// is found.
			var document = FindPageOf(form);
			FloatForm(form, bounds, document);
		}

		private void FloatForm(System.Windows.Forms.Form form, System.Drawing.Rectangle bounds, BaseDocument page)
		{
			if (page == null) { return; }

			FormDetail formDetail = form as FormDetail;
			try
			{
				// BeginFloating and EndFloating bracket the float of a FormDetail, and EndFloating
				// runs even if floating throws. Other forms float without the bracket.
				formDetail?.BeginFloating();
				FloatFormInVisibleArea(form, bounds, page);
				InitForFloat(form, true);
				form.BringToFront();
				form.Activate();
			}
			finally
			{
				formDetail?.EndFloating();
			}
		}

		/// <summary>
		/// Float the form ensuring that the whole form is on a visible screen
		/// </summary>
		/// <param name="form">The form to float.</param>
		/// <param name="bounds">The bounds to use for the form.</param>
		/// <param name="page">The page (tab document container) of the form.</param>
		private void FloatFormInVisibleArea(System.Windows.Forms.Form form, System.Drawing.Rectangle bounds, BaseDocument page)
		{
			// Float only takes a location, so the full clamped bounds are applied to the form
			// afterwards.
			var visibleBounds = VELVORA.Core.Forms.ScreenCalculator.CalcWorkingArea(bounds);
			tabbedView1.Controller.Float(page, visibleBounds.Location);
			form.Bounds = visibleBounds;
		}

		private BaseDocument FindPageOf(Form form)
		{
			return tabbedView1.Documents.Where(d => d.Form == form).FirstOrDefault();
		}

		private void InitForFloat(Form form, bool enable)
		{
			if (form == null) { return; }
			var mdiDetail = form as FormDetail;
			// Only a FormDetail gets FloatActive and the focus workaround; other forms are left as
			// they are.
			if (mdiDetail == null) { return; }
			mdiDetail.FloatActive(enable);
			WorkaroundTabAusAuswahlCombobox(mdiDetail);
		}

		#endregion

		#region AuftragFilter
		public Windows.Forms.Controls.AuftragFilterEditWrapper AuftragFilterCombobox
        {
            get {
                if (DesignTime) { return null; }
                // Fetched from the extender on every access, unlike the cached firm wrapper.
                return (AuftragFilterEditWrapper)barItemExtender.GetWrapper(barEditItemAuftragsfilter);
            }
        }
        #endregion

        #region Firma
		public Windows.Forms.Controls.FirmaFilterEditWrapper FirmaFilterCombobox
        {
            get {
	            if (DesignTime) { return null; }
	            if (firmaFilterCombobox != null) { return firmaFilterCombobox; }

				// Created once and cached. The change handler is attached before the starting
				// value is set, so a change event raised by that assignment reaches FirmaChanged.
				// The box is always visible but enabled only with all order rights.
				firmaFilterCombobox = (FirmaFilterEditWrapper)barItemExtender.GetWrapper(barEditItemFirma);
				firmaFilterCombobox.SelectedIndexChanged += FirmaChanged;
				firmaFilterCombobox.SelectedValue = MitarbeiterFirma;
				firmaFilterCombobox.BarEditItem.Visibility = BarItemVisibility.Always;
				firmaFilterCombobox.BarEditItem.Enabled = meineRechte.AuftragsRechte == Rechtegruppe.Enums.Auftrags_Rechte.alle;
                return firmaFilterCombobox;
            }
        }

		/// <returns>
		/// <see langword="true"/>, wenn das BSMulti-Modul lizensiert ist
		/// und keine Firma ausgewählt ist.
		/// Meldungen werden angezeigt, wenn <paramref name="showMessage"/>
		/// <see langword="true"/> ist.
		/// </returns>
		public static bool IsBSMULTINOhneFirmenauswahl(bool showMessage = true)
        {
            // A SelectedValue of -1 counts as no firm selected. The check reads the static gbform
            // and may create the wrapper on first use.
            if (LizenzManager.Module.BSMULTIN
                && gbform.FirmaFilterCombobox != null
                && gbform.FirmaFilterCombobox.SelectedValue.Equals(-1))
            {
                if (showMessage)
                {
                    MessageBox.Show(
                        ml.ml_string(4891, "Wählen Sie bitte zuerst eine Firma aus."),
                        ml.ml_string(4892, "Firma nicht gewählt"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return true;
            }
            return false;
        }

		/// <returns>
		/// <see langword="true"/>, wenn das BSMulti-Modul lizensiert ist
		/// und eine Firma ausgewählt ist.
		/// </returns>
		public static bool IsBSMULTINMitFirmenauswahl()
        {
            // Also needs more than one licensed BsMulti and more than one entry in the firm box,
            // so a single-firm setup returns false.
            return LizenzManager.Module.BSMULTIN
                && LizenzManager.Module.CountBsMulti > 1
                && gbform.FirmaFilterCombobox != null
                && gbform.FirmaFilterCombobox.Count > 1
                && !gbform.FirmaFilterCombobox.SelectedValue.Equals(-1);
        }
        #endregion


        public IProcessMessageManager ProcessMessageManager { get; private set; }

        /// <summary>
        /// Liefert die Liste aller installierten Module. Kann nicht gesetzt werden.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ArrayList Module
        {
            get { return moduleList; }
        }
    }
}

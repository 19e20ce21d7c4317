/*
 * Keeps application-wide static state for the main window: a cached settings object, derived
 * colours, the licence manager and a lazily created tooltip manager. Its Settings property saves
 * and restores the window's UI state as an object array whose slot positions are shared by getter
 * and setter. The getter fills 21 slots. The setter reads slots by index behind length checks, so
 * shorter arrays from older saves still load. In standalone mode the setter also rebuilds the bar
 * layout, re-linking bar items the saved layout does not know, and reopens the last open windows
 * by clicking their bar items, floating some of them once the form has been shown.
 */
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraBars;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Drucken.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.PlugIns;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace VELVORA.GEObüro.Windows.Forms
{
	public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
	{
		/// <summary>
		/// When this is non-null, GBEinstellungen returns it as is, with no reload and no expiry.
		/// </summary>
		public static GEObüroEinstellungen GBEinstellungenStatic { get; set; } = null;

		public static GEObüroEinstellungen GBEinstellungen
		{
			get
			{
				if (GBEinstellungenStatic != null)
				{
					return GBEinstellungenStatic;
				}
				// Reloads when nothing is cached or the lifetime has run out; assigning through
				// the setter restarts the 600-minute timer, so a value set at 08:00 stays valid
				// until 18:00.
				if (gbEinstellungen == null || gbEinstellungenTimeout < DateTime.Now)
				{
					GBEinstellungen = GEObüroEinstellungen.Create();
				}
				return gbEinstellungen;
			}
			set
			{
				gbEinstellungen = value;
				gbEinstellungenTimeout = DateTime.Now.AddMinutes(600.0);
			}
		}

		public static bool DesignTime
		{
			get
			{
				// Uses Designer.DesignMode when the parameter object is not available.
				return GBForm.GEObüroParameter?.DesignTime ?? Designer.DesignMode;
			}
			set
			{
				GBForm.GEObüroParameter.DesignTime = value;
			}
		}

		public static Color GBBackColor
		{
			get
			{
				// Without OS-enabled visual styles the plain control colour is used.
				if (!VisualStyleInformation.IsSupportedByOS || !VisualStyleInformation.IsEnabledByUser)
				{
					return SystemColors.Control;
				}
				// Each channel is one part Control and three parts Window, using integer division;
				// Control R 240 and Window R 255 give (240 + 765) / 4 = 251.
				int red = (SystemColors.Control.R + 3 * SystemColors.Window.R) / 4;
				int green = (SystemColors.Control.G + 3 * SystemColors.Window.G) / 4;
				int blue = (SystemColors.Control.B + 3 * SystemColors.Window.B) / 4;
				return Color.FromArgb(red, green, blue);
			}
		}

		public static Color GBROColor
		{
			get
			{
				return GBForm.GEObüroParameter.ReadOnlyColor;
			}
		}

		/// <summary>
		/// Builds a new brush on each call; the caller owns it and must dispose it.
		/// </summary>
		public static SolidBrush GBGreenBrush()
		{
			return new SolidBrush(GBGreenColor);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static LizenzManager LizenzManager => lizenzManager;

		[Browsable(false)]
		[DefaultValue(null)]
		public static ToolTipManager ToolTipManager
		{
			get
			{
				// Creates the manager for the main form on first access; the new object is
				// discarded here because the getter reads it back through ToolTipManager.Instance.
				if (ToolTipManager.Instance == null && gbform != null)
				{
					CreateToolTipManager(gbform);
				}
				return ToolTipManager.Instance;
			}
		}

		public static void CreateToolTipManager(Form form)
		{
			_ = new ToolTipManager(form);
		}

		#region Kostenordnungsmanager
		public KostenordnungsManager KostenordnungsManager
        {
            get
            {
                return kostenordnungsManager;
            }
        }
        #endregion

        public DruckController DruckController
		{
			get
			{
				// On first access takes the lazy instance, binds it to the print-job bar edit item
				// and loads it; later calls return the same controller.
				if (druckController == null)
				{
					druckController = druckControllerInstance.Value;
					_ = new BarEditItemDruckInitializer(barEditItemDruckjobs, druckController);
					((DefaultController)druckController).Load();
				}
				return druckController;
			}
		}

		[DefaultValue(null)]
		public override object Settings
		{
			get
			{
                if (DesignTime)
                {
                    return null;
                }
				// Outside standalone mode no UI state is gathered: the array last given to the
				// setter is returned, with slot 3 refreshed to the running product version when
				// present.
				if (StartModus != StartModi.Standalone)
				{
					if (settingStorage != null && settingStorage.Length > 3)
					{
						settingStorage[3] = Application.ProductVersion;
					}
					return settingStorage;
				}
				// Records open detail forms not auto-opened by their controller, so the setter can
				// reopen them at startup.
				List<string> list = new List<string>();
				Form[] mdiChildren = base.MdiChildren;
				for (int i = 0; i < mdiChildren.Length; i++)
				{
					if (mdiChildren[i] is FormDetail formDetail && !formDetail.ObjektController.AutoOpen)
					{
						list.Add(formDetail.Name);
					}
				}

				FormName.SetIndexForSettings();

				List<string> floatFormsSettings = new List<string>();
                foreach (Form form in xtraTabbedMdiManager1.FloatForms)
                {
                    if (form is FormDetail formDetail && !formDetail.ObjektController.AutoOpen)
                    {
                        floatFormsSettings.Add(formDetail.Name);
                    }
                }

                object barModuleSettings = barItemExtender.Settings;
                string barManagerSeetings = barManagerSerializationHelper.GetXMLFromLayout(barManager1);
                // IDs of every bar item at save time; on load, any item whose ID is missing from
                // this list is treated as new.
                ArrayList arrayList = new ArrayList();
                foreach (BarItem item in barManager1.Items)
                {
                    arrayList.Add(item.Id);
                }
                List<object> modulKonfigsettings = new List<object>();
                // Only modules implementing ISettings contribute, in module order; the setter
                // assigns the values back by the same position.
                ILoadableKonfiguration[] konfigurationsModule = KonfigurationsModule;
                foreach (ILoadableKonfiguration loadableKonfiguration in konfigurationsModule)
                {
                    if (loadableKonfiguration is ISettings)
                    {
                        modulKonfigsettings.Add(((ISettings)(object)loadableKonfiguration).Settings);
                    }
                }

       
                // Slot order is the contract with the setter, which reads by index and guards each
                // read with a length check; add new slots only at the end.
                return new object[21]
                {
                    base.Settings,
                    list.ToArray(),
                    History,
                    AssemblyProductVersion,
                    barManagerSeetings,
                    barButtonItemSofortDruckenModus.Checked,
                    (firmaFilterCombobox == null) ? ((object)null) : (firmaFilterCombobox.SelectedIndex),
                    null,
                    GridFont,
                    barModuleSettings,
                    arrayList,
                    AuftragFilterCombobox.SelectedIndex,
                    true,
                    modulKonfigsettings.ToArray(),
                    SkinMenuInitializer.GetActiveSkinName(),
					barCaptionsVisible,
					largeBarIcons,
					ShowTextInBookmarks,
					barLargeButtonItemSchnellzugriff.Down,
                    settingsVersion,
					floatFormsSettings.ToArray()
                };
            }
			set
			{
                if (DesignTime)
				{
					return;
				}
				// Slots 0 to 2 are read without a length check, so the array must have at least
				// three entries.
				object[] array = value as object[];
				if (StartModus != StartModi.Standalone)
				{
					// Kept so the getter can hand the same array back in non-standalone modes.
					settingStorage = array;
				}
				base.Settings = array[0];
				string[] openWhileStart = array[1] as string[];
				History = (array[2] as HistoryManager) ?? new HistoryManager();
				ArrayList arrayList = null;
				if (array.Length > 3)
				{
					// Slot 3 may hold the version either as a string or as a Version object.
					if (array[3] is string)
					{
						lastVersion = (string)array[3];
					}
					if (array[3] is Version)
					{
						lastVersion = ((Version)array[3]).ToString();
					}
				}
				if (array.Length > 9 && StartModus == StartModi.Standalone)
				{
					barItemExtender.Settings = array[9];
				}
				if (array.Length > 10)
				{
					arrayList = array[10] as ArrayList;
				}
				if (array.Length > 4 && array[4] as string != null && StartModus == StartModi.Standalone)
				{
					try
					{
						barManager1.BeginUpdate();
						Hashtable hashtable = new Hashtable();
						// Must run before RestoreLayout: it records where items unknown to the
						// saved layout are linked in the designed bars, so they can be put back
						// afterwards.
						if (arrayList != null && arrayList.Count > 0)
						{
							AddNewItems(arrayList, hashtable);
						}
						string text = (string)array[4];
						// Layouts saved under the application name BarManager are renamed to
						// LargeButtonBarManager before restoring.
						if (text.StartsWith("<XtraSerializer version=\"1.0\" application=\"BarManager\">"))
						{
							text = text.Replace("<XtraSerializer version=\"1.0\" application=\"BarManager\">", "<XtraSerializer version=\"1.0\" application=\"LargeButtonBarManager\">");
						}
						// For layouts with version 11 or lower, sub-item children are left out
						// while restoring; the option is switched back on right after.
						bool flag = IsOldLayoutVersion(text);
						if (flag)
						{
							barManager1.OptionsLayout.AllowSerializeBarSubItemChildren = false;
						}
						barManagerSerializationHelper.RestoreLayout(barManager1, text);
						barSubItemTechnischeDaten.AllowSerializeChildren = DefaultBoolean.False;
						barSubItemExterneProgramme.AllowSerializeChildren = DefaultBoolean.False;
						if (flag)
						{
							barManager1.OptionsLayout.AllowSerializeBarSubItemChildren = true;
						}
						foreach (BarItem item in barManager1.Items)
						{
							foreach (BarItemLink link in item.Links)
							{
								// Every link takes its item's image index, whatever the restored
								// layout held.
								link.ImageIndex = item.ImageIndex;
							}
							// Only items recorded by AddNewItems with a real ID (not -1) are
							// re-linked.
							if (!hashtable.ContainsKey(item.Id) || item.Id == -1)
							{
								continue;
							}
							int key = item.Id;
							foreach (object[] item2 in (ArrayList)hashtable[key])
							{
								if (item2[0] is BarLinksHolder)
								{
									BarLinksHolder barLinksHolder = (BarLinksHolder)item2[0];
									int num = (int)item2[1];
									bool flag2 = false;
									foreach (BarItemLink itemLink in barLinksHolder.ItemLinks)
									{
										if (itemLink.Item == item)
										{
											flag2 = true;
											break;
										}
									}
									// Re-links only if the holder lacks the item; a position of 5
									// in a holder with 3 links appends, while a position of 2
									// inserts at index 2.
									if (!flag2)
									{
										if (num > barLinksHolder.ItemLinks.Count)
										{
											barLinksHolder.ItemLinks.Add(item);
										}
										else
										{
											barLinksHolder.ItemLinks.Insert(num, item);
										}
									}
								}
							}
						}
					}
					finally
					{
						// EndUpdate runs even when restoring throws, so the bar manager does not
						// stay in update mode.
						barManager1.EndUpdate();
					}
				}
				if (array.Length > 5 && (bool)array[5])
				{
					// Clears the check, then clicks the item, so its click handling runs as it
					// would for a user switching immediate printing on.
					barButtonItemSofortDruckenModus.Checked = !(bool)array[5];
					barButtonItemSofortDruckenModus.PerformClick();
				}
				// The firm selection is restored only for users limited to selected orders.
				if (array.Length > 6 && array[6] is int && firmaFilterCombobox != null && meineRechte.AuftragsRechte == VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe.Rechtekonfiguration.Auftrags_Rechte.nur_ausgewaehlte)
				{
					firmaFilterCombobox.SelectedIndex = (int)array[6];
				}
				if (array.Length > 8)
				{
					GridFont = array[8] as string;
				}
				if (array.Length > 13)
				{
					object[] array2 = array[13] as object[];
					if (array2 != null)
					{
						List<ISettings> list = new List<ISettings>();
						ILoadableKonfiguration[] konfigurationsModule = KonfigurationsModule;
						foreach (ILoadableKonfiguration loadableKonfiguration in konfigurationsModule)
						{
							if (loadableKonfiguration is ISettings)
							{
								list.Add((ISettings)(object)loadableKonfiguration);
							}
						}
						// Saved module settings are applied only if there are no more of them than
						// current ISettings modules; otherwise all are skipped.
						if (array2.Length <= list.Count)
						{
							for (int j = 0; j < array2.Length; j++)
							{
								list[j].Settings = array2[j];
							}
						}
					}
				}
				string text2 = null;
				// A string in slot 19 marks newer settings; without it, the old default skin
				// "Office 2010 Silver" is replaced by "WXI".
				if (array.Length > 19 && array[19] is string text3)
				{
					text2 = text3;
				}
				if (array.Length > 14)
				{
					string text4 = array[14] as string;
					if (text2 == null && text4 == "Office 2010 Silver")
					{
						text4 = "WXI";
					}
					if (!string.IsNullOrEmpty(text4))
					{
						SkinMenuInitializer.ActivateSkin(text4);
					}
				}

				// The migration runs before reopening, so the list it returns decides which
				// windows open in the MDI area.
				openWhileStart = MigrationTo2025ConvertMdiToFloat.ConvertMdiToFloat(this, array, openWhileStart);

                // Docked windows open now; floating ones are queued until the form is shown.
                if (GBEinstellungen.OpenLastUsedWindows)
                {
                    ReOpenLastWindows(openWhileStart);
					OpenFloatingFormsFromSettings(array);
                }
                if (array.Length > 15 && array[15] is bool)
				{
					barCaptionsVisible = (bool)array[15];
				}
				if (array.Length > 16 && array[16] is bool)
				{
					largeBarIcons = (bool)array[16];
				}
				if (array.Length > 17 && array[17] is bool)
				{
					ShowTextInBookmarks = (bool)array[17];
				}
				if (array.Length > 18 && array[18] is bool)
				{
					startSchnellzugriffAsForm = (bool)array[18];
				}
				AddExterneProgrammLinks();
            }
		}

        public void EnableRegisterkarten()
        {
			xtraTabbedMdiManager1.MdiParent = this;
        }

        private void OpenFloatingFormsFromSettings(object[] settings)
        {
            // Settings saved before slot 20 existed have no floating list.
            if (settings.Length <= 20)
            {
				return;
			}
			string[] floatingForms = settings[20] as string[];
			OpenFloatingForms(floatingForms);
		}

		public void OpenFloatingForms(string[] floatingForms, Action<Form> onFormInit = null)
		{
			if (floatingForms == null)
				return;

            // Waits on a background thread for 200 ms after Shown, then marshals back to the UI
            // thread with BeginInvoke, because forms must be opened on the UI thread.
            Shown += (s, e) =>
            {
				System.Threading.Thread myThread = new System.Threading.Thread(delegate () {
						Thread.Sleep(200);
						this.BeginInvoke((System.Action)delegate () {
							// execute this code to update the ui
							Thread.Sleep(10);
							OpenWindows(floatingForms, true, onFormInit);
						});
				});
				myThread.Start();

			};
        }

        /// <summary>
        /// For each bar item whose ID is absent from the saved list, stores in idHash under its ID
        /// the {holder, index} pairs for sub-menus and bars that link it; returns true when any
        /// such item exists.
        /// </summary>
        private bool AddNewItems(ArrayList oldIDList, Hashtable idHash)
		{
			bool result = false;
			foreach (BarItem item in barManager1.Items)
			{
				if (!oldIDList.Contains(item.Id))
				{
					result = true;
					ArrayList arrayList = new ArrayList();
					foreach (BarItem item2 in barManager1.Items)
					{
						BarSubItem barSubItem = item2 as BarSubItem;
						if (barSubItem == null)
						{
							continue;
						}
						for (int i = 0; i < barSubItem.ItemLinks.Count; i++)
						{
							if (barSubItem.ItemLinks[i].Item == item)
							{
								arrayList.Add(new object[2] { barSubItem, i });
								break;
							}
						}
						foreach (Bar bar in barManager1.Bars)
						{
							for (int j = 0; j < bar.ItemLinks.Count; j++)
							{
								if (bar.ItemLinks[j].Item == item)
								{
									arrayList.Add(new object[2] { bar, j });
									break;
								}
							}
						}
					}
					// Items with ID -1 are not recorded, and for an ID already in the table the
					// first entry wins.
					if (item.Id != -1 && !idHash.ContainsKey(item.Id))
					{
						idHash.Add(item.Id, arrayList);
					}
					oldIDList.Remove(item.Id);
				}
				if (oldIDList.Count == 0)
				{
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the number after the #LayoutVersion opening tag up to the first closing property
		/// tag; "&lt;property name=\"#LayoutVersion\"&gt;11&lt;/property&gt;" gives 11 and returns
		/// true. int.Parse throws if that text is not a number.
		/// </summary>
		private static bool IsOldLayoutVersion(string xml)
		{
			string text = "<property name=\"#LayoutVersion\">";
			int num = xml.IndexOf("</property>");
			string str = xml.Substring(0, num);
			int startIndex = str.IndexOf(text) + text.Length;
			return int.Parse(str.Substring(startIndex)) <= 11;
		}

		private void AddExterneProgrammLinks()
		{
			AddExternesProgrammLink(barSubItemTagebuch, "gbzeit.exe", bOk: true);
			AddExternesProgrammLink(barSubItemTagebuch, "tagelog.exe", bOk: false);
			AddExternesProgrammLink(barSubItemTagebuch, "tagebat.exe", bOk: false);
		}

        private void ReOpenLastWindows(string[] openWhileStart, bool floating = false, Action<Form> onFormInit = null)
		{
			if (openWhileStart == null)
			{
				return;
			}
			if (openWhileStart.Length == 0)
			{
				return;
			}
			try
			{
				// The flag is set only while reopening and is reset in finally, even if opening a
				// window throws.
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
			ISplashScreen service = IoC.Resolve<ISplashScreen>();
			// Floating happens only when the caller asks for it and the ActiveMdiFloating setting
			// allows it; the result is returned.
			floating = floating && GBEinstellungen.ActiveMdiFloating;
			foreach (string text in windowNamesToOpen)
			{
				// Null names are skipped, and outside standalone mode nothing is opened.
				if (text == null || StartModus != StartModi.Standalone)
				{
					continue;
				}
				// A saved name can carry an index; the base name finds the bar item, whose click
				// opens the window as a user would, and the full saved name is then given back to
				// the form.
				string identName = FormName.IdentName(text);
				BarItem barItem = FindItemByTableName(identName);
				if (barItem == null)
				{
					continue;
				}
				service.SetText("Öffne Dialog: " + identName);
				barItem.PerformClick();
				FormDetail formDetail = FindFormDetail(identName);
				if (formDetail != null)
				{
					formDetail.Name = text;
					FormName.SetFormIndex(text);
					RefreshTabbedIcon(formDetail);
					// A floated form is placed at its own bounds, marked shown and has its
					// settings restored before focus is reset.
					if (floating)
					{
						FloatMdiForm(formDetail, formDetail.Bounds);
						formDetail.IsShown = true;
						formDetail.ForceRestoreSettings();
						WorkaroundTabAusAuswahlCombobox(formDetail);
					}
					onFormInit?.Invoke(formDetail);
				}
				service.SetText("");
			}
			return floating;
		}

		private void WorkaroundTabAusAuswahlCombobox(FormDetail form)
		{
			form.FocusAuswahlComboboxParent();
			form.FocusLastFocusedControl();
		}

		public void DockMdiForm(Form form)
		{
			// Only forms that are currently floating are docked back into the tabs.
			if (IsFloatMdiForm(form))
			{
				xtraTabbedMdiManager1.Dock(form, xtraTabbedMdiManager1);
			}
		}

		private void FloatMdiForm(Form form, Rectangle bounds)
		{
			if (IsFloatMdiForm(form))
			{
				return;
			}
			// Forms without a tab page in the manager are left as they are.
			DevExpress.XtraTabbedMdi.XtraMdiTabPage xtraMdiTabPage = xtraTabbedMdiManager1.Pages[form];
			if (xtraMdiTabPage != null)
			{
				Action action = delegate
				{
					// The bounds are first adjusted to a screen working area, and the same
					// rectangle is used for the float position and the form bounds.
					Rectangle rectangle = ScreenCalculator.CalcWorkingArea(bounds);
					xtraTabbedMdiManager1.Float(xtraMdiTabPage, rectangle.Location);
					form.Bounds = rectangle;
				};
				// For FormAbfragen the floating is queued on the UI thread with BeginInvoke rather
				// than run at once.
				if (form is FormAbfragen)
				{
					BeginInvoke(action);
				}
				else
				{
					action();
				}
				EnableRibbonOn(form);
			}
		}

		private void SetSettingsAfterFormOpenedFloated(Form form, Action afterFloating)
		{
			// Before startup is complete, afterFloating is attached to the manager's
			// float-activation event instead of being run here, and only for forms not yet
			// floating.
			if (!IsStarted && !IsFloatMdiForm(form))
			{
				xtraTabbedMdiManager1.FloatMDIChildActivated += delegate
				{
					afterFloating();
				};
				EnableRibbonOn(form);
			}
		}

		private void EnableRibbonOn(Form form)
		{
			// Only FormDetail instances get a ribbon; other forms and null are ignored.
			if (form == null)
			{
				return;
			}
			FormDetail formDetail = form as FormDetail;
			if (formDetail == null)
			{
				return;
			}
			formDetail.VisibleRibbon(visible: true);
			WorkaroundTabAusAuswahlCombobox(formDetail);
		}

		public AuftragFilterEditWrapper AuftragFilterCombobox
		{
			get
			{
				if (DesignTime)
				{
					return null;
				}
				return (AuftragFilterEditWrapper)barItemExtender.GetWrapper(barEditItemAuftragsfilter);
			}
		}

		public FirmaFilterEditWrapper FirmaFilterCombobox
		{
			get
			{
				if (DesignTime)
				{
					return null;
				}
				// Built once: it subscribes FirmaChanged, preselects the employee's firm, is
				// always visible and is enabled only for users with rights to all orders.
				if (firmaFilterCombobox != null)
				{
					return firmaFilterCombobox;
				}
				firmaFilterCombobox = (FirmaFilterEditWrapper)barItemExtender.GetWrapper(barEditItemFirma);
				firmaFilterCombobox.SelectedIndexChanged += FirmaChanged;
				firmaFilterCombobox.SelectedValue = MitarbeiterFirma;
				firmaFilterCombobox.BarEditItem.Visibility = BarItemVisibility.Always;
				firmaFilterCombobox.BarEditItem.Enabled = (meineRechte.AuftragsRechte == VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe.Rechtekonfiguration.Auftrags_Rechte.alle);
				return firmaFilterCombobox;
			}
		}

		public static bool IsBSMULTINOhneFirmenauswahl(bool showMessage = true)
		{
			// A selected value of -1 means no firm is chosen; with the BSMULTIN module this
			// returns true and, unless suppressed, shows a message.
			if (LizenzManager.Module.BSMULTIN && gbform.FirmaFilterCombobox != null && gbform.FirmaFilterCombobox.SelectedValue.Equals(-1))
			{
				if (showMessage)
				{
					MessageBox.Show(ml.ml_string(4891, "Wählen Sie bitte zuerst eine Firma aus."), ml.ml_string(4892, "Firma nicht gewählt"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return true;
			}
			return false;
		}

		public static bool IsBSMULTINMitFirmenauswahl()
		{
			// True only with BSMULTIN, a licence count above 1, more than one entry in the list
			// and a firm actually chosen.
			return LizenzManager.Module.BSMULTIN && LizenzManager.Module.CountBsMulti > 1 && gbform.FirmaFilterCombobox != null && gbform.FirmaFilterCombobox.Count > 1 && !gbform.FirmaFilterCombobox.SelectedValue.Equals(-1);
		}

		public IProcessMessageManager ProcessMessageManager
		{
			get;
			private set;
		}

		private static VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe.Rechtekonfiguration _meineRechte = null;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ArrayList Module => moduleList;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ILoadableKonfiguration[] KonfigurationsModule => konfigurationsModule;

		private static VELVORA.GEObüro.Lizenzen.LizenzManager lizenzManager = null;

		private static VELVORA.Core.Forms.Components.HistoryManager history = new VELVORA.Core.Forms.Components.HistoryManager();

		static GEObüroMain()
		{
			// Does nothing in the designer; otherwise it sets the UI culture and creates the
			// user-id policy, passing factories for the database connector and for refreshing
			// rights.
			if (Designer.DesignMode)
			{
				return;
			}
			ml.ml_UseCulture(GBForm.GEObüroParameter.Culture);
			_ = new UserIdPolicy(GBForm.GEObüroParameter, () => new DbConnectorAdapter(GBDB.Instance), () => RefreshRechte());
		}
	}
}

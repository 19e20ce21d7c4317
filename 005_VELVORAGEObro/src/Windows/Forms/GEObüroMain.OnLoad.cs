/*
 * Handles the main window's startup, settings and a few tool actions. OnLoad does a one-time
 * setup, guarded by the loaded flag: bar localization, the docking style, checks on settings paths
 * and database size, toolbar rights that depend on StartModus, and finally the start page. OnShown
 * continues once the window is visible. It binds the print commands, builds the bookmark toolbar,
 * applies the licence state and starts monitors and background work. The SetReadyForLoading
 * overloads decide when an MDI detail form may load its data; they are triggered by document
 * activation, by form activation, or on the first activation of a form restored from settings.
 * ShowEinstellungen builds the settings dialog pages, and koItem_ItemClick opens a billing module
 * after the open order forms have been saved.
 */
#nullable disable
using Autofac;
using DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Extensions;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Terminkalender.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms;

public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
{

	/// <summary>
	/// On a repeated call loaded is already true, so no splash is resolved and the method returns
	/// right after base.OnLoad.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		ISplashScreen splash = null;
		if (!loaded)
		{
			splash = IoC.Resolve<ISplashScreen>();
			splash.SetText("Letzte Konfiguration laden");
		}
		base.OnLoad(e);
		if (loaded)
			return;
		loaded = true;
		// The returned style changer is kept because the caption handling at the end of this
		// method needs it.
		var barStyleChanger = SetBarLocale();
		dockingController.PaintStyles.Add(new DockPanelFullTabPaintStyle(dockingController.PaintStyles));
		dockingController.PaintStyleName = nameof(DockPanelFullTabPaintStyle);
		// In the conversion-only mode the window closes right after the docking setup and skips
		// every check and the start page.
		if (GBForm.GEObüroParameter.OnlyKonvert)
		{
			Close(false);
			return;
		}
		CheckEinstellungenDirectories();
		CheckDBSize();
		// Any failure while showing update information is swallowed so that startup continues.
		try
		{
			ShowUpdateInfo(false);
		}
		catch
		{

		}

		#region Rechte
		// Customization depends on the access right of the customize button, but outside Standard
		// mode both customization flags and the toolbar popup are off whatever the right says.
		GBZugriffsrecht rechtGEOplan = getZugriffsRecht(this.modulExtender.GetZugriffsrechtName(barButtonItemAnpassen), true);
		barManager1.AllowCustomization = StartModus == StartModi.Standard ? rechtGEOplan.Aufrufen.Erlaubt : false;
		barManager1.AllowQuickCustomization = StartModus == StartModi.Standard ? rechtGEOplan.Aufrufen.Erlaubt : false;
		barManager1.AllowShowToolbarsPopup = StartModus == StartModi.Standard ? true : false;

		// Non-standard start modes hide bar2 and the search, navigation, print and filter items.
		// Tagebucheingabe mode then clicks the diary button in code so that the diary opens at
		// once.
		if (StartModus != StartModi.Standard)
		{
			bar2.Visible = false;

			barButtonItemSuche.Visibility = BarItemVisibility.Never;
			barButtonItemAuftragBearbeiten.Visibility = BarItemVisibility.Never;
			barButtonItemAdresseBearbeiten.Visibility = BarItemVisibility.Never;
			barButtonItemVorherigesFenster.Visibility = BarItemVisibility.Never;
			barButtonItemNächstesFenster.Visibility = BarItemVisibility.Never;
			barButtonItemDruckauftragEdieren.Visibility = BarItemVisibility.Never;
			barButtonItemDruckenNächstesDokument.Visibility = BarItemVisibility.Never;
			barButtonItemSofortDruckenModus.Visibility = BarItemVisibility.Never;
			barButtonItemDruckenAlleDokumente.Visibility = BarItemVisibility.Never;
			barEditItemAuftragsfilter.Visibility = BarItemVisibility.Never;
			barEditItemFirma.Visibility = BarItemVisibility.Never;
			barEditItemDruckjobs.Visibility = BarItemVisibility.Never;
			if (StartModus == StartModi.Tagebucheingabe)
				barButtonItemTagebuchBearbeiten.PerformClick();
		}
		#endregion

		setIngMenuVisibility();

		if (this.IsTerminkalenderAutostartNeeded())
			OpenTerminkalender();

		barItemlargeIconsChanger.SetLargeIcons(largeBarIcons);
		barStyleChanger.HideCaptionForLargeButtonItemsWithStandardStyle(); //Das muss hinter der Große-Icons-Aktion stehen.
		// The stored caption choice is applied after the hiding above and kept for the settings.
		barStyleChanger.CaptionsVisible = barCaptionsVisible;
		barStyleChanger.PropertyChanged += (_, __) => barCaptionsVisible = barStyleChanger.CaptionsVisible;

		// The start page opens last. The splash text changes only when a splash was resolved,
		// which happens on the first load.
		OpenStartPage();
		if (splash != null)
			splash.SetText("Start");
	}

	/// <summary>
	/// The German bar localizer is set only when the culture name equals de-DE, ignoring case. The
	/// customization form is built anew each time DevExpress asks for it, wrapping the style and
	/// large-icon changers.
	/// </summary>
	private BarItemStyleChanger SetBarLocale()
	{
		if (Thread.CurrentThread.CurrentCulture.Name.ToLower() == "de-de")
			DevExpress.XtraBars.Localization.BarLocalizer.Active = new GermanBarLocalizer();

		var barItemStyleChanger = new BarItemStyleChanger(barManager1);
		barManager1.CreateCustomizationForm += (sender, e) =>
		{
			var customizationControl = new GermanCustomizationControl(barItemStyleChanger, barItemlargeIconsChanger);
			e.CustomizationForm = new DevExpress.XtraBars.Customization.CustomizationForm(customizationControl, LookAndFeel);
		};
		return barItemStyleChanger;
	}

	/// <summary>
	/// Any exception from ForceInitialize gives false instead of being passed on.
	/// </summary>
	private bool InitBarManager()
	{
		try
		{
			barManager1.ForceInitialize();
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Nothing opens without the "Neuigkeiten" access right. The callback queues a click on the
	/// start page button through BeginInvoke, so the click runs later from the message loop and not
	/// inside the controller call.
	/// </summary>
	private void OpenStartPage()
	{
		if (!getZugriffsRecht("Neuigkeiten", true).Aufrufen.Erlaubt)
		{
			return;
		}

		var iniRepository = new UpdateCheckIni(lizenzManager);
		var lizenzModulResolver = new Lizenzen.Dal.LizenzModulRepository(lizenzManager);
		var startpageRepository = new DAL.StartPageRepository(GBDB.Instance, iniRepository, GBForm.GEObüroParameter);
		var startpageController = new StartpageController(lizenzModulResolver, startpageRepository, () =>
		{
			this.BeginInvoke((Action)(() => barButtonItemStartseite.PerformClick()));
		});
		startpageController.OpenStartPage();
	}

	/// <summary>
	/// One info message is shown if at least one configured path points into the demo template
	/// folder.
	/// </summary>
	private void CheckEinstellungenDirectories()
	{
		bool exitsDemoDtataPath = this.ExistsEinstellungenPathLeadingToDemoLänderspezifisches();
		if (exitsDemoDtataPath)
		{
			string text = "In den GEObüro-Einstellungen sind Pfade hinterlegt, welche in das Demo-Verzeichnis verweisen.\r\nDas Demo-Verzeichnis wird von VELVORA regelmäßig erneuert.\r\nBitte kopieren Sie die verwendeten Dateien in Ihr Produktiv-Verzeichnis und passen die entsprechend Pfade an,\r\ndamit diese Dateien bei einem kommenden Update nicht gelöscht oder Überschrieben werden.";
			userCommunicator.Value.Info("GEObüro-Einstellungen", text);
		}
	}

	private bool ExistsEinstellungenPathLeadingToDemoLänderspezifisches()
	{
		return GBEinstellungen.GetAllePfade().Count(pfad => IsPathLeadingToDemoLänderspezifisches(pfad)) > 0;
	}
	/// <summary>
	/// A path matches in two ways: it starts with the relative demo folder, or it contains that
	/// folder under the executable's directory. Both sides are lowercased first. With the
	/// executable in C:\Prog, "C:\Prog\Demo\Vorlagen\Länderspezifisches\a.docx" matches the second
	/// test and "demo\vorlagen\länderspezifisches\b" the first. A null path never matches.
	/// </summary>
	private bool IsPathLeadingToDemoLänderspezifisches(string path)
	{
		string durch_update_zu_löschendes_Verzeichnis_mit_Demoinhalten = @"Demo\Vorlagen\Länderspezifisches".ToLower();
		string verzeichnispfad_demoÄhnlich = Path.Combine(new FileInfo(Application.ExecutablePath).Directory.FullName, durch_update_zu_löschendes_Verzeichnis_mit_Demoinhalten).ToLower();
		return path != null && (path.ToLower().StartsWith(durch_update_zu_löschendes_Verzeichnis_mit_Demoinhalten) || path.ToLower().Contains(verzeichnispfad_demoÄhnlich));
	}

	private void GEObüroMain_Activated_StartProcessMessageMonitor(object sender, EventArgs e)
	{
		StartProcessPoll();
	}

	public BookmarkRepository BookmarkRepository
	{
		get { return this.bookmarkRepository.Value; }
	}
	/// <summary>
	/// SystemStart runs before any handler is wired here, and the splash form is hidden afterwards.
	/// </summary>
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);

		this.SystemStart();
		WaitView.ParentForm = this;
		splashForm?.Hide();

		// The print commands are bound only in Standard mode, the same mode in which OnLoad leaves
		// their buttons visible.
		if (StartModus == StartModi.Standard)
		{
			new BarItemCommandInitializer(this.barButtonItemDruckauftragEdieren, this.DruckController.EditCommand);
			new BarItemCommandInitializer(this.barButtonItemDruckenNächstesDokument, this.DruckController.DruckCommand);
			new BarItemCommandInitializer(this.barButtonItemDruckenAlleDokumente, this.DruckController.DruckAllCommand);
		}

		skinMenuManager = new VELVORA.GEObüro.Forms.Initializer.SkinMenuInitializer(barSubItemSkin);
		// These handlers let detail forms become ready for loading whenever their document or the
		// main window is activated.
		this.tabbedView1.DocumentActivated += DocumentActivated_SetReadyForLoading;
		this.Activated += GEObüroMain_Activated_FormDetail_SetReadyForLoading;
		SetActiveMdiFormReadyForLoading(this);

		// The update search button is enabled only when the update-check ini exists.
		barButtonItemUpdateSuche.Enabled = new UpdateCheckIni(LizenzManager).Exist();

		// The bookmark callback sets the ID of the matching open detail form, if one is found;
		// otherwise it does nothing.
		Action<string, string> updateFormObjektGuid = (tabelle, id) =>
		{
			FormDetail formDetail = FindFormDetail(tabelle, false);
			if (formDetail != null) formDetail.ID = id;
		};
		Func<string, BarItem> getItemByName = FindItemByTableName;
		Func<int, BarItem> getItemById = FindItemByBarItemId;

		this.bookmarkToolBarInitializer = new VELVORA.GEObüro.Forms.Initializer.BookmarkToolBarInitializer(this,
			this.memoEdit1, this.spinEditBookmarkPriorität, this.BookmarkRepository, this.bookmarkQuery,
			this.popupControlContainer1, this.simpleButtonBookmarkDelete,
			this.barBookmarks, getItemByName, getItemById, updateFormObjektGuid, this,
				meineRechte.OwnedBookmarksOnly, this.benutzerRepository.Value, this.userCommunicator, this.imageCollection16_16, this.imageCollection32_32,
				new AdressenRepository(GBDB.Instance))
		{ ShowText = ShowTextInBookmarks };


		// While the order filter is disabled, its context menu items are cleared on popup. Nothing
		// here adds them back.
		this.barEditItemAuftragsfilter.Edit.ContextMenu.Popup += (_, __) =>
		{
			if (!this.barEditItemAuftragsfilter.Enabled)
			{
				this.barEditItemAuftragsfilter.Edit.ContextMenu.MenuItems.Clear();
			}
		};

		// The licence handler is called once directly to apply the current state. A recorded
		// missing licence is processed after that.
		this.OnLizenzChanged(this, EventArgs.Empty);
		if (noValidLizenz.HasValue)
		{
			this.ProcessNoLizenzFound(noValidLizenz.Value);
		}

		new ExecuteByDoubleClickOnRepositoryItemInitializer(this.firmaFilterCombobox.EditRepos, gbform, "GBFirma");

		SetMindestbreiteForSchnellstartEdit();

		// The quick access panel opens as a form or not, as startSchnellzugriffAsForm says. The
		// document monitor, reminders, background processes and feedback dialog follow in that
		// order.
		OpenCloseSchnellzugriffForm(startSchnellzugriffAsForm);
                InitDokumentenMonitor();

                OpenErinnerungen();
                StartBackgroundProcesses();
                OpenFeedbackDialog();
	}

	/// <summary>
	/// The form of the active document may be null; the Form overload ignores that, because null is
	/// no FormDetail.
	/// </summary>
	private void GEObüroMain_Activated_FormDetail_SetReadyForLoading(object sender, EventArgs e)
	{
		var form = GetFormDetailFromActiveDocument();
		SetReadyForLoading(form);
	}


        /// <summary>
        /// Removing the handler before adding it keeps repeated calls from attaching it twice.
        /// </summary>
        protected override Core.Contracts.Settings.ISettingItemGenerator GetGenerator()
	{
		var generator = (ControlSettingItemGenerator)base.GetGenerator();
		generator.QueringSettingsItems -= Generator_QueringSettingsItems;
		generator.QueringSettingsItems += Generator_QueringSettingsItems;
		return generator;
	}

	/// <summary>
	/// The relay item saves and restores ShowAlleAufträge under a fixed key; a restored value that
	/// is not a bool becomes false. Dictionary.Add throws if that key is already present.
	/// </summary>
	private void Generator_QueringSettingsItems(Dictionary<string, Core.Contracts.Settings.ISettingsItem> settingsItems)
	{
		Type type = this.barCheckItemArchivAktiv.GetType();
		var item = new Core.Forms.Settings.RelaySettingsItem("Archivauswahl", type.Name, (restore) =>
		{
			AuftragFilterCombobox.ShowAlleAufträge = restore as bool? ?? false;
		}, () => AuftragFilterCombobox.ShowAlleAufträge, () => true);
                settingsItems.Add("2995EF07-3F37-47E3-A114-ECB3EE3172F6", item);
        }

        /// <summary>
        /// Each link narrower than 150 is widened to 150, so 120 becomes 150 while 200 stays
        /// unchanged.
        /// </summary>
        private void SetMindestbreiteForSchnellstartEdit()
	{
		int mindestbreite = 150;
		foreach (BarEditItemLink link in barEditItemSchnellStart.Links)
			if (link.Width < mindestbreite)
				link.Width = mindestbreite;
	}

	protected override void BeforeRestoreSettings()
	{
		base.BeforeRestoreSettings();
		// ToList takes a snapshot because closing children changes MdiChildren during the loop.
		this.MdiChildren.OfType<Form>().ToList().ForEach(x => x.Close());
	}

	protected override void RestoreSettings()
	{
		base.RestoreSettings();
		// The null check is needed because the initializer is only created in OnShown.
		this.bookmarkToolBarInitializer?.Init();
	}


	/// <summary>
	/// A form that is already shown is prepared at once; any other form waits for its first
	/// activation.
	/// </summary>
	public void SetActiveMdiFormReadyForLoading(Form form)
	{
		if (form is FormDetail formDetail)
		{
			if (formDetail.IsShown)
			{
				SetReadyForLoading(formDetail);
			}
			else
			{
				formDetail.Activated += FormDetail_Activated_RestoredBySettings;
			}
		}
	}

	private void FormDetail_Activated_RestoredBySettings(object sender, EventArgs e)
	{
		var formDetail = (FormDetail)sender;
		// The handler removes itself, so it runs only once per restored form.
		formDetail.Activated -= FormDetail_Activated_RestoredBySettings;
		SetReadyForLoading(formDetail);
	}

	private void SetReadyForLoading(Form form, bool forceSystemStarted = false)
	{
		if (form is FormDetail formDetail)
		{
			SetReadyForLoading(formDetail, forceSystemStarted);
		}
	}

	/// <summary>
	/// A form becomes ready only when every guard passes. The system must be started, or start may
	/// be forced by the argument or by ForceActivate. It must not be finished. The form must not be
	/// disposed and must have an ObjektControl. Its object must be visible or its controller must
	/// implement IForceToLoad. The controller must not be ready yet, and the document must not be
	/// user floating. Only then is the call logged and passed to the form.
	/// </summary>
	private void SetReadyForLoading(FormDetail form, bool forceSystemStarted = false)
	{
		if (form == null)
		{
			return;
		}
                if (!BaseDataRowViewModel.SystemStarted && !forceSystemStarted && !form.ForceActivate)
		{
			return;
		}
                if (BaseDataRowViewModel.SystemFinished)
		{
			return;
		}
		if (form?.IsDisposed == true)
		{
			return;
		}
		if (form.ObjektControl == null)
		{
			return;
		}
		if (!form.IsObjektVisible && !(form.ObjektController is IForceToLoad))
		{
			return;
		}
		if (form.ObjektController.ReadyForLoading)
		{
			return;
		}
		if (IsUserFloatingDocument)
		{
			return;
		}

		LogWriter.Debug(Logger, form.ObjektController, form.Text, null, "SetReadyForLoading");
		form.SetReadyForLoading();
	}

	/// <summary>
	/// The form is marked shown first. For a detail form ProcessAutoLoad is tried, and the guarded
	/// path is used only when it returns false.
	/// </summary>
	private void DocumentActivated_SetReadyForLoading(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs e)
	{
		var form = e.Document.Form;
		MarkFormShown(form);
		if (form is FormDetail formDetail)
		{
			if (!formDetail.ProcessAutoLoad())
			{
				SetReadyForLoading(form);
			}
		}
	}

	/// <summary>
	/// Forms that are not a VELVORAForm are ignored.
	/// </summary>
	private void MarkFormShown(Form form)
	{
		(form as VELVORA.Core.Forms.VELVORAForm)?.SetShown();
	}

	/// <summary>
	/// A maximum of zero or less skips the check, so the used size is only queried when a limit
	/// exists.
	/// </summary>
	private void CheckDBSize()
	{
		var db = new VELVORA.Core.Data.DatabaseInfo(GBDB.Instance);
		int maxsize = db.GetMaxDatabaseSizeMB();
		if (maxsize > 0)
		{
			float size = db.GetUsedSize();
			VerifyDatabaseSize(maxsize, size);
		}
	}

	private void VerifyDatabaseSize(int maxsize, float size)
	{
		// The message appears when less than 500 MB of headroom is left. With a maximum of 10240,
		// a size of 9800 gives 10300 and warns, while 9700 gives 10200 and does not.
		if (size + 500 > maxsize)
		{
			string text = $"Datenbankgröße ist {size} MB; max. {maxsize} MB möglich." +
				$"\r\nBitte prüfen Sie im SQL Server Management Studio, ob das Wiederherstellungsmodell in den Einstellungen der GEObüro-Datenbank auf \"einfach\" eingestellt ist.";
			userCommunicator.Value.Info(Application.ProductName, text);
		}
	}

	private VELVORA.Terminkalender.Forms.TerminKalenderKonfiguration TerminKalenderKonfiguration
	{
		// The configuration is created on first read. Setting null makes the next read create it
		// again.
		get { return this.terminKalenderKonfiguration ??= VELVORA.Terminkalender.Forms.TerminKalenderKonfiguration.Create(); }
		set { this.terminKalenderKonfiguration = value; }
	}


	/// <summary>
	/// The dialog pages are the general settings without invoice-data properties, a billing page
	/// showing only those properties, the licensed module configurations, the appointment calendar
	/// and, for superusers, the supervisor settings.
	/// </summary>
	public void ShowEinstellungen()
	{
		LogToTrimbleEventOpen(this.barButtonItemGEObüroEinstellungen);

		Hashtable list = new Hashtable();
		ArrayList x = new ArrayList();
		SetFirmaInEinstellungen();

		GBEinstellungen = null; //Löscht den settings-lock, sodass im Einstellugnendialog die Boxen freigegeben sind
		Parameter.Konfiguration einstellungen = GBEinstellungen.Clone(true);
		list.Add(einstellungen.GetType(), einstellungen);
		FilterTypeDescriptor am = new FilterTypeDescriptor(einstellungen);
		am.DisplayName = einstellungen.ToString();
		am.Filters.Add(new ExcludeAttributeFilter(typeof(Parameter.GEObüroEinstellungen.RechnungsdatenAttribute)));
		x.Add(am);

		am = new FilterTypeDescriptor(einstellungen);
		am.DisplayName = ML.ml.ml_string(1164, "Abrechnungsmodule");
		am.DefaultBehavior = FilterTypeDescriptor.Behavior.Exclude;
		am.Filters.Add(new AttributeFilter(typeof(Parameter.GEObüroEinstellungen.RechnungsdatenAttribute)));
		// Properties marked for user licences are hidden on this page unless the licence is a user
		// licence.
		am.Filters.Add(new ExcludeAttributeFilter(typeof(Parameter.GEObüroEinstellungen.BenutzerLizenzAttribute), () => !LizenzManager.IsBenutzerLizenz));
		x.Add(am);

		var modules = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies();
		if (modules != null)
		{
			foreach (Abrechnungsmodul modul in modules)
			{
				// Only modules that are licensed and have a configuration are added; each gets a
				// clone, which is saved later only if the dialog is confirmed.
				if (modul.Konfiguration != null && modul.IsLizenziert)
				{
					var item = new Collections.cPropertyItem(modul.Konfiguration.DisplayName, "", false, modul.Konfiguration.Clone(true), "Module");
					((Parameter.GEObüroEinstellungen)einstellungen).Abrechnungsmodulkonfigurationen.Add(item);
				}
			}
		}

		this.AddKonfiguration(list, x, "Terminkalender", this.TerminKalenderKonfiguration);

		bool isSuperUser = IsSuperUser;
		if (isSuperUser)
		{
			var supervisor = Parameter.Konfiguration.LoadFromDb(typeof(Parameter.SupervisorEinstellungen), "SupervisorEinstellungen") ?? new Parameter.SupervisorEinstellungen();
			am = new FilterTypeDescriptor(supervisor);
			am.DisplayName = "Supervisor";
			x.Add(am);
		}

		// Nothing is applied unless ParameterEdit returns true. Then the edited copy is read back
		// by its type key, module configurations are saved and modules are re-initialized, and the
		// change notification, menu visibility and external links are updated.
		if (Parameter.ParameterEdit(x))
		{
			GBEinstellungen = (Parameter.GEObüroEinstellungen)list[GBEinstellungen.GetType()];

			if (modules != null)
			{
				foreach (Collections.cPropertyItem item in GBEinstellungen.Abrechnungsmodulkonfigurationen)
				{
					((AbrechnungsmodulKonfiguration)item.Value).Save();
				}
				foreach (Abrechnungsmodul modul in modules)
				{
					modul.Init(null);
				}
			}

			OnKonfigurationsAenderung((Parameter.Konfiguration[])x.ToArray(typeof(Parameter.Konfiguration)));
			this.setIngMenuVisibility();
			AddExterneProgrammLinks();
		}
	}

	private void AddKonfiguration(Hashtable list, ArrayList x, string modulName, Parameter.Konfiguration konf)
        {
		// A configuration stored in the database under the same type and name is preferred;
		// otherwise a clone of the given default is used. It is filed under the module name, not
		// under its type.
		Parameter.Konfiguration k = VELVORA.GEObüro.Parameter.Konfiguration.LoadFromDb(konf.GetType(), konf.KonfigurationsName) ?? konf.Clone(true);
		list.Add(modulName, k);
		var filter = new FilterTypeDescriptor(k);
		filter.DisplayName = k.ToString();
		x.Add(filter);
	}

	/// <summary>
	/// After the cost manager closes, temp files, subdirectories and the temp folder are deleted. A
	/// failure stops the deletion silently and leaves the rest in place.
	/// </summary>
	public void Cleanup()
	{
		this.kostenordnungsManager.Close();

		DirectoryInfo vzInfo = new DirectoryInfo(TempVerzeichnis);
		if (vzInfo.Exists)
			try
			{
				this.DeleteAllTempFiles();
				foreach (var dir in vzInfo.GetDirectories())
					dir.Delete(true);
				vzInfo.Delete(true);
			}
			catch
			{
				;
			}
	}

	private void DeleteAllTempFiles()
	{
		foreach (string file in Directory.GetFiles(TempVerzeichnis, "*.*", SearchOption.AllDirectories))
		{
			var info = new FileInfo(file);
			// The read-only flag is cleared first, because FileInfo.Delete throws on a read-only
			// file.
			if ((info.Attributes & FileAttributes.ReadOnly) != 0)
				info.Attributes = info.Attributes & ~FileAttributes.ReadOnly;
			info.Delete();
		}
	}

	/// <summary>
	/// ToArray with loadableType creates an array of that element type, so the caller can cast the
	/// result to the concrete array type.
	/// </summary>
	private IO.ILoadable[] getModule(IO.ILoadable[] moduleList, Type loadableType)
	{
		ArrayList module = new ArrayList();
		foreach (var m in moduleList)
			if (loadableType.IsInstanceOfType(m))
				module.Add(m);
		return (IO.ILoadable[])module.ToArray(loadableType);
	}

	public static bool IsSuperUser { get { return GBForm.GEObüroParameter.IsSuperuser; } }
	/// <summary>
	/// No separator is inserted, so the result is TempVerzeichnis followed directly by Name, a dot
	/// and the machine name.
	/// </summary>
	public static string getNameStatNr(string Name) { return TempVerzeichnis + Name + "." + System.Environment.MachineName; }

	public void koItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	{
		if (!getZugriffsRecht("Kostenordnungen", true).Aufrufen.Erlaubt)
		{
			this.userCommunicator.Value.ShowNoAccessToDialog(e);
			return;
		}

		// Only one billing module may be open at a time.
		if (this.kostenordnungsManager.IsKostenordnungOpen)
		{
			GBControl.ShowErrorMessage(this, ML.ml.ml_string(1949, "Es ist bereits ein Abrechnungsmodul geöffnet"), Application.ProductName);
			return;
		}

		var formen = this.GetAllChildForms(child => child is FormDetail formDetail && formDetail.ObjektControl is GBAuftrag);
		foreach (var form in formen)
		{
			// The first order form that does not save its changes aborts the opening.
			if (form is not FormDetail formDetail || formDetail.SaveChanges(true))
				continue;
			return;
		}

		var cmb = History.GetLast("Auftrag") as BaseComboBox.ComboItem;
		string auftrNr = string.Empty;

		// An order number is looked up only when the last history item holds an int ID. A result
		// that is not a string leaves the number empty.
		if (cmb != null && cmb.Wert is int)
		{
			int id = (int)cmb.Wert;
			object nummer = Core.Data.DbConnectorExtension.CreateCommand(GBDB.Instance, "select Nummer from GBAuftrag where ID=" + id).ExecuteScalar();
			if (nummer is string)
				auftrNr = nummer.ToString();
		}

		if (this.FirmaFilterCombobox != null)
		{
			// A company value of -1 appends nothing; otherwise the value is joined with a
			// semicolon, so "A-17" with company 5 becomes "A-17;5".
			if (!(-1).Equals(this.FirmaFilterCombobox.SelectedValue))
				auftrNr += ";" + this.FirmaFilterCombobox.SelectedValue;
		}

		string kostenordnungsDateiname = (string)((TagIdent)e.Item.Tag).Tag;
		// The file name is the text after the last backslash, so "X\Y\ko.dat" gives "ko.dat";
		// without a backslash the index is -1 and the whole string is kept. Spaces in the user
		// name become underscores, so "user 1" names the values file "user_1".
		string kostenordnungsDateiname_mitExtension = kostenordnungsDateiname.Substring(kostenordnungsDateiname.LastIndexOf(@"\") + 1);
		string nameWerteDatei = UserName.Replace(' ', '_');

		//Pruefen ob in der DB vorhanden
		var gbSettingsRepository = new BenutzerEinstellungen(GBDB.Instance, GBForm.UserID);
		var settingsStore = new BinarySettingsStore(kostenordnungsDateiname_mitExtension, gbSettingsRepository);
		var data = settingsStore.Load() as byte[];
		// Stored values are written to the temp ini only when that file does not exist yet; an
		// existing file is kept as it is.
		if (data != null)
		{
			string tempFile = string.Format(TempVerzeichnis + @"\{0}.ini", nameWerteDatei);

			if (!File.Exists(tempFile))
			{
				using (var fs = File.Create(tempFile, data.Length))
				{
					fs.Write(data, 0, data.Length);
				}
			}
		}

		kostenordnungsManager.Open(nameWerteDatei, auftrNr, kostenordnungsDateiname);

	}

	/// <summary>
	/// The temporary ansatz.prn is renamed to .rtf and registered as a document. The result is 1
	/// when the print job is added and -3 when adding it throws. Failures of the move or of the
	/// repository are not caught.
	/// </summary>
	private IntPtr AddPrintfileToDruckliste(int auftragID, int ansatzNr)
	{
		int res = -3;
		int newID = DokumentenManagement.Instance.DokumentRepository.Add("Rechnungsdaten Ansatz " + ansatzNr, ".rtf");
		string prnFile = Path.Combine(TempVerzeichnis, "ansatz.prn");
		string file = prnFile.Replace("prn", "rtf");
		File.Move(prnFile, file);
		DokumentenManagement.Instance.Update(newID, file, "Rechnungsdaten Ansatz hinzugefügt", Contracts.Dokumente.DokumentStatus.LokalerOriginalpfad);
		try
		{
			DruckManager.Instance.AddDruckAuftrag(newID, null, auftragID, null);
			res = 1;
		}
		catch
		{
		;
		}

		return (IntPtr)res;
	}

	/// <summary>
	/// A null file returns null without opening a form. Otherwise AutoLoad is switched off and the
	/// control is filled at once if the form is shown, or else when it is shown. The control is
	/// returned before that fill may have happened.
	/// </summary>
	public static Windows.Forms.Controls.GBVorgang SetzeVorgang(string file, string subject, bool adressVorgang, string refMailAdresse, EmailInfo bemerkung, bool ausgehend, DateTime datum)
	{
		if (file == null)
			return null;

		Windows.Forms.Controls.GBVorgang vorgangBearbeiten = null;
		Windows.Forms.FormDetail frmVorgang = GetVorgangsForm();
		frmVorgang.AutoLoad = false;
		vorgangBearbeiten = frmVorgang.ObjektControl as Windows.Forms.Controls.GBVorgang;
		if (frmVorgang.IsShown)
		{
			FillVorgangBearbeiten(file, subject, adressVorgang, refMailAdresse, bemerkung, ausgehend, datum, vorgangBearbeiten);
		}
		else
		{
			frmVorgang.Shown += (sender, e) =>
			{
				FillVorgangBearbeiten(file, subject, adressVorgang, refMailAdresse, bemerkung, ausgehend, datum, vorgangBearbeiten);
			};
		}
		return vorgangBearbeiten;
	}
}

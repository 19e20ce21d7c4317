/*
 * Hosts one data-entry or list control inside an MDI child or modal window, with a header row
 * holding a caption label, a selection combobox and share, copy-window and favourite buttons, plus
 * a ribbon of edit commands. The static CreateFormDetail overloads build the form through one of
 * two private constructors, resolve the hosted control from the Autofac container or by
 * reflection, check the caller's access right, and then show the form or dispose it and return
 * null. DoInit wires the combobox, the ribbon buttons and the bookmark, in that order. Record
 * changes flow through LoadData, which the combobox's SelectedIndexChanged and Leave handlers,
 * AutoLoad and the ID setter trigger; it first offers to save pending changes, and closing the
 * form does the same. Focus is remembered on deactivation and restored on activation, and the
 * header's context menu is rebuilt from the print types on every popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.Core.Forms.DynamicTypeDescriptor;
using VELVORA.GEObüro.BL;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using NLog;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using System.Data;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms;

/// <summary>
/// Dieses Innerliche Formular wird bei Öffnen eines neuen Fensters erstellt und beherbergt den eigentlichen Inhalt (das UserControl).
/// </summary>
public partial class FormDetail : GBForm
{
	public const string IdFürLeerenDatensatz = "-2";
	private BookmarkInitializer bookmarkInitializer;
	private GBComboBox auswahlCombo;
	public bool SaveDialogYesNo;
	private IUserCommunicator communicator;
	public XtraUserControl ObjektControl;
	/// <summary>
	/// Set by typing in the combobox (Combo_KeyDown) and by SetID so that the next
	/// SelectedIndexChanged does not load. It is cleared once the combobox has a valid index again
	/// or a load on Leave has succeeded.
	/// </summary>
	public bool dontLoadForTheNextSelectedIndexChanged;
	private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
	/// <summary>
	/// Compared with ReferenceEquals, so two separately boxed equal numbers count as a new choice.
	/// SetIdToAuswahlCombobox stores a string here while the combobox holds an int, so the next
	/// LoadData always takes the combobox value.
	/// </summary>
	private object lastselectedValue;
	/// <summary>
	/// The record id as a string, or null. It is set by the ID setter, by the constructors, by
	/// SetIdForAutoLoad, and by LoadData once a load has succeeded.
	/// </summary>
	private string id;

	[DefaultValue(false)]
	public bool Quiet { get; set; }

	/// <summary>
	/// Falls back to the form's caption when there is no controller, or when the controller's name
	/// is null.
	/// </summary>
	public string TrimbleAnalyticsGroupName => ObjektController?.TrimbleAnalyticsGroupName ?? Text;

	[DefaultValue(0)]
	public int CallerIdent { get; set; }
	/// <summary>
	/// Stellt den Zugriff auf den Header-Bereich des Formulars dar.
	/// </summary>
	[DefaultValue(true)]
	public bool ShowHeaderPanel{
	    // Hiding the header hides the label, the combobox and all three buttons, because they sit
	    // in the table inside panel1.
	    get { return panel1.Visible; }
	    set { panel1.Visible = value; }
	}

	[DefaultValue(false)]
	public bool AllowLeaveEmpty { get; set; }

	private string cacheFormText;
	private bool disposed = false;
	private bool settingsContextMenuInitialized;
	private bool loadingData;
	private Control lastFocusedControl;

	/// <summary>
	/// Gibt ein ContextMenu für das Panel oben zurück.
	/// </summary>
	public ContextMenu PanelContextMenu{ get{ return contextMenu; } }

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public GBComboBox AuswahlCombo{ get { return auswahlCombo; } }

	public IUserCommunicator Communicator
	{
		get
		{
			if(DesignMode)
				return null;

			// Created on first use and reused afterwards. In design mode no communicator is built,
			// so callers get null.
			if(communicator == null)
				communicator = VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(this);

			return communicator;
		}
	}

	public void VisibleRibbon( bool visible)
	{
		LogWriter.Info(Logger, this, visible.ToString());
		ribbonControl1.Visible = visible;
	}

	/// <summary>
	/// Gibt den Controller des im Formular befindlichen ObjektControl zurück.
	/// Als Angabe wird ein IGBObjekt verwendet, da dieses Interface von allen
	/// dafür relevanten Klassen benutzt wird, egal ob GBObjekt oder ObjektBeispiel.
	/// </summary>
	public IGBObjekt ObjektController
	{
		get
		{
			// An explicit cast: a null control gives null, and a control that does not implement
			// IGBObjekt throws InvalidCastException.
			return (IGBObjekt)ObjektControl;
		}
	}

	[DefaultValue(false)]
    public bool AutoLoad { get; set; }

	[DefaultValue(null)]
	public string ID
	{
		get
		{
			return id;
		}
		set
		{
			if (DesignMode)
				return;
			SetIdToAuswahlCombobox(value);
		}
	}

	/// <summary>
	/// Resets the load suppression and records the value as both id and last selection before the
	/// combobox is touched. The combobox items are always cleared. Then null clears the selection,
	/// "-1" offers a new entry, and anything else is selected as a number and loaded at once.
	/// Example: "42" stores lastselectedValue = "42" and selects the int 42. Because they are
	/// different references, LoadData adds the item to the history and loads id "42".
	/// </summary>
	private void SetIdToAuswahlCombobox(string value)
	{
		dontLoadForTheNextSelectedIndexChanged = false;
		lastselectedValue = value;
		id = value;
		if (AuswahlCombo == null)
			return;

		AuswahlCombo.Items.Clear();

		if (value == null)
		{
			AuswahlCombo.SelectedValue = value;
		}
		else if (value == "-1")
		{
			SetNeuerEintrag();
		}
		else
		{
			SetComboboxSelectedValue(value);
		}
	}

	private void SetComboboxSelectedValue(string value)
	{
		// Convert.ToInt32 throws for a non-numeric id. The list is loaded for the value after
		// SelectedValue has been set.
		AuswahlCombo.SelectedValue = Convert.ToInt32(value);
		AuswahlCombo.LoadComboList(value);
		LoadData();
	}

	public static void TryToSaveChangesByFormDetail(Form form, CancelEventArgs e)
	{
		// Already-cancelled events and forms that are not a FormDetail are left unchanged.
		if(e.Cancel)
			return;

		var formDetail = form as FormDetail;
		if(formDetail == null)
			return;

		formDetail.TryToSaveChangesByFormDetail(e);
	}

	public void TryToSaveChangesByFormDetail(CancelEventArgs e)
	{
		if(e.Cancel)
			return;

		// A null result (the user chose cancel) sets Cancel and then throws CancelException, which
		// aborts the calling operation. A false result (the save failed) does not cancel.
		var saveChanges = SaveChangesMitAbbruch();
		e.Cancel = UserChooseAbbrechen(saveChanges) ? true : false;
		if(saveChanges == null)
			throw new CancelException();
	}

	public string TableName
	{
		get { return FormName.IdentName(this); }
	}

	private bool UserChooseAbbrechen(bool? saveChanges)
	{
		return !saveChanges.HasValue;
	}

	private void SetNeuerEintrag()
	{
		// A null right means no rule exists for the table, and creating entries is then allowed.
		var zugriff = GEObüroMain.getZugriffsRecht(TableName, true);

		if (zugriff == null || zugriff.Neu.Erlaubt)
		{
			// Without the right to create, the combobox is left with nothing selected and no "new
			// entry" item.
			AuswahlCombo.SelectedValue = -1;

			AddNeuItemToAuswahlCombobox();

			AuswahlCombo.SelectedValue = -1;
		}
		else
		{
			AuswahlCombo.SelectedValue = null;
		}
	}

	private void AddNeuItemToAuswahlCombobox()
	{
		// The value -1 marks this item; IsNewItem recognises it, so it never goes into the
		// history.
		BaseComboBox.ComboItem item = new VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem(VELVORA.GEObüro.ML.ml.ml_string(2730, "Neuer Eintrag"), -1);
		AuswahlCombo.Items.Add(item);
	}

	private  void StartStopwatch()
	{
		// Timing only runs when ActiveStopwatch is true. Otherwise the watch never starts and both
		// timings stay 0.
		if (ActiveStopwatch){
			Stopwatch.Start();
		}
	}

	public void LogTimeForShow()
	{
		// Stops the watch, so the value is the time from construction, or from the last restart,
		// up to this call.
		TimeForShow = GetStopwatchTotalSeconds();
	}

	private void LogTimeForLoad()
    {
		// Yields 0 when the watch is not running. This happens when timing is inactive, or when it
		// was already stopped by LogTimeForShow and not restarted by a load.
		TimeForLoad = Stopwatch.IsRunning ? GetStopwatchTotalSeconds() : 0D;
	}

    private void RestartStopwatch()
    {
		if (ActiveStopwatch){
			Stopwatch.Restart();
		}
	}

	public static bool ActiveStopwatch{
		get{
			// Evaluated on every access. Timing is active for super users or when the licence
			// manager holds the matching licence.
			return GEObüroMain.IsSuperUser || VELVORA.GEObüro.BL.VelvoraLizenzAnalyser.IsVelvoraLizenzIn(GEObüroMain.LizenzManager);
		}
	}

	private double GetStopwatchTotalSeconds()
	{
		if (!ActiveStopwatch)
			return 0D;

		// Stopping here freezes Elapsed, so later reads give the same number until
		// RestartStopwatch runs.
		Stopwatch.Stop();
		return Stopwatch.Elapsed.TotalSeconds;
	}

    public double TimeForShow { get; private set; }

    public double TimeForLoad { get; private set;}

	public System.Diagnostics.Stopwatch Stopwatch { get; private set;} = new System.Diagnostics.Stopwatch();

	/// <summary>
	/// Used by ProcessCmdKey to turn Enter into Tab.
	/// </summary>
	readonly ReturnTabTranslation returnTabTranslationInitializer = new ReturnTabTranslation();

	public FormDetail()
	{
		InitializeComponent();

		if(DesignMode)
			return;

        // Not reached in design mode. Runtime forms start timing, hide nothing and wire both
        // header buttons.
        StartStopwatch();
        AllowLeaveEmpty = false;
        InitShareButton();
        InitCopyWindowButton();
	}

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        // Deferred until a handle exists. The flag in InitSettingsContextMenu stops a re-created
        // handle from initialising the menu twice.
        InitSettingsContextMenu();
    }

    private void InitCopyWindowButton()
    {
        copyWindowButton.ImageOptions.Image = VELVORA.Ressource.Icons16.Window_New_16x16;
		copyWindowButton.Text = string.Empty;
        copyWindowButton.Click += CopyWindowButton_Click;
    }

    private void CopyWindowButton_Click(object sender, EventArgs e)
    {
        // Search and visualisation views have no name here, so clicking does nothing.
        var name = GetFormName();
        if (name == null)
	        return;

        var barItem = GEObüroMain.gbform.FindItemByTableName(name);
        try
        {
            // The flag makes the main window open another instance of this screen when the
            // matching bar item is clicked. It is reset in finally, so it is cleared again even
            // when no item is found or the click throws.
            GEObüroMain.gbform.ForceOpenMultiForm = true;
            if (barItem == null)
	            return;

            barItem.PerformClick();
        }
        finally
        {
            GEObüroMain.gbform.ForceOpenMultiForm = false;
        }
    }

	private void InitShareButton()
	{
		shareButton.ImageOptions.Image = DokumentTeilen.Icon;
		shareButton.Text = string.Empty;
        shareButton.Click += ShareButton_Click;
        shareButton.ToolTip = "Teilen mit Benutzer";
    }

    private void ShareButton_Click(object sender, EventArgs e)
    {
        var name = GetFormName();
        if (name == null)
	        return;

        // Null when the form has no id. A non-numeric id makes int.Parse throw.
        var id = GetId();
        var title = GetAuswahlInfo();

        // The title is the header text plus the combobox text from GetAuswahlInfo.
        var teilenService = new VELVORA.GEObüro.Services.TeilenService(this, GBDB.Instance, GBForm.GEObüroParameter, GEObüroMain.gbform.ProcessMessageManager);
        teilenService.Teile(title, name, id, null);
    }

    private string GetTableName()
	{
        return GetFormNameBy("GB");
    }

	private string GetFormNameBy(string prefix)
	{
		// Uses the hosted control's name, or the prefix plus the form's ident name when no control
		// exists. Individual statistics always map to "BarItem", and Replace swaps every "Objekt".
		// Example: "ObjektAuftrag" becomes "GBAuftrag" with prefix "GB" and "Auftrag" with an
		// empty prefix.
		var controlName = ObjektControl?.Name ?? prefix + FormName.IdentName(this);
        return BookmarkInitializer.IsIndividuelleStatistik(controlName) ? "BarItem" : controlName.Replace("Objekt", prefix);
	}

    /// <summary>
    /// Null for the search and visualisation views, which are neither shared nor copied.
    /// </summary>
    private string GetFormName()
    {
        var name = GetFormNameBy("");
        if (name == "Suche" || name == "Visualisieren")
	        return null;

        return name;
    }

    private int? GetId()
    {
        var id = ID;
        // "-1" parses to -1; only null or blank ids give null.
        return string.IsNullOrWhiteSpace(id)
	        ? null
	        : int.Parse(id);
    }

	/// <summary>
	/// Builds a form for a selection raised by another control. Name is saved before
	/// InitializeComponent and written back afterwards, because InitializeComponent sets it to
	/// "FormDetail". DoInit gets the image index -1 and the selected element id.
	/// </summary>
	private FormDetail(SelectEventArgs args)
		: base(args.ElementTyp)
	{
        StartStopwatch();

	    var name = Name;
	    InitializeComponent();
        InitShareButton();
        InitCopyWindowButton();
        AllowLeaveEmpty = false;
	    Name = name;

        try
        {
	        SuspendLayout();
	        ObjektControl = CreateControl(args);
	        InitObjektControl();

            // Only GBObjekt controls bring a navigator combobox. Other controls leave auswahlCombo
            // null here.
            if(ObjektControl is GBObjekt objekt)
	            auswahlCombo = objekt.Navigator as GBComboBox;

	        Text = args.ElementTyp;
			DoInit(-1, args.ElementId);
	        SetCaption(Text);
		}
        finally
		{
			// Runs even when building the control throws, so layout resumes and the form name is
			// made unique in every case.
			ResumeLayout();
			FormName.TryMakeFormNameUnique(this);
		}
	}

	private GBControl CreateControl(SelectEventArgs args)
	{
		// A type that UiFinder finds is built by type; otherwise the control is looked up as a
		// named registration.
		string className = UiFinder.GetTypeName(args.ElementTyp);
		var type = UiFinder.FindUiType(className);
		return type != null 
			? CreateControlByType(type)
			: CreateControlByName(className);
	}

	private GBControl CreateControlByName(String name)
	{
		GBControl control;
		// Registered controls get their own lifetime scope. In it, the optional access right and
		// module keyed by the name are added, and the named control is re-exposed as GBControl and
		// Control. ExternallyOwned keeps the scope from disposing the control, and the scope
		// itself is disposed with the form.
		if (GEObüroMain.gbform.IoC.IsRegisteredWithName(name,typeof(GBControl)))
		{
            Action<ContainerBuilder> moduleAction = builder =>
            {
                var moduleKey = GetModuleKey(name);
                RegisterZugriffsrecht(builder, moduleKey);
                RegisterModule(builder, moduleKey);
                builder.Register(c => c.ResolveNamed(name, typeof(GBControl)))
                    .As<GBControl>()
                    .As<Control>()
                    .ExternallyOwned()
                    .InstancePerLifetimeScope();
            };

            var context = GEObüroMain.gbform.IoC.BeginLifetimeScope(moduleAction);

            Disposed += (_, __) => context.Dispose();
            control = context.ResolveNamed(name, typeof(GBControl)) as GBControl;
		}
		else
		{
			// Names that are not registered fall back to a plain ID list.
			control = new GBIDBasisListe();
		}

		if(control is GBBasisListe gbBasisListe){
			// List controls always get their views enabled, whichever way they were created.
			gbBasisListe.EnableAnsichten = true;
		}

		return control;
	}

	private void RegisterModule(ContainerBuilder builder, object moduleKey)
	{
		// Nothing is registered when no module exists under the key.
		var module = GEObüroMain.gbform.IoC.ResolveOptionalKeyed<Module>(moduleKey);
		if (module != null)
			builder.RegisterModule(module);
	}

	private void RegisterZugriffsrecht(ContainerBuilder builder, object moduleKey)
	{
		var zugriffsrecht = GEObüroMain.gbform.IoC.ResolveOptionalKeyed<IGBZugriffsrecht>(moduleKey);
		if(zugriffsrecht != null)
		{
			// One instance is registered under three service types, so a control asking for any of
			// them receives the same right.
			builder.RegisterInstance(zugriffsrecht)
				.As<IGBZugriffsrecht>()
				.As<IZugriffsrecht>()
				.AsSelf();
		}
	}

	private GBControl CreateControlByType(Type type)
    {
	    // Registered types get the same scoped setup as named controls. Other types are built
	    // through their public parameterless constructor.
	    if (GEObüroMain.gbform.IoC.IsRegistered(type))
	    {
		    Action<ContainerBuilder> moduleAction = builder =>
		    {
				var moduleKey = GetModuleKey(type);
				RegisterZugriffsrecht(builder, moduleKey);
				RegisterModule(builder, moduleKey);
				builder.Register(c => c.Resolve(type))
					.As<GBControl>()
					.As<Control>()
					.ExternallyOwned()
					.InstancePerLifetimeScope();
		    };

		    var context = GEObüroMain.gbform.IoC.BeginLifetimeScope(moduleAction);

		    Disposed += (_, __) => context.Dispose();

		    return context.Resolve(type) as GBControl;
	    }
		else
		{
			return CreateControlByReflection(type);
		}
    }

	private object GetModuleKey(Type type)
	{
		// Drops the first two characters of the type name: "GBAuftrag" gives "Auftrag". A name
		// shorter than two characters makes Substring throw.
		var name = type.Name.Substring(2);
		return GetModuleKey(name);
	}

	private object GetModuleKey(String name)
	{
		// A name that matches a ViewTypes member, ignoring case, becomes that enum value. Any
		// other name is used as the string key itself.
		return !Enum.TryParse(name, true, out ViewTypes moduleKey) ? name : moduleKey;
	}

	private GBControl CreateControlByReflection(Type type)
    {
		var ctorInfo = type.GetConstructor(new Type[]{});
		// Yields null when there is no public parameterless constructor. A constructed object that
		// is not a GBControl makes the cast throw.
		return ctorInfo == null 
			? null 
			: (GBControl) ctorInfo.Invoke(new object[]{});
    }

	public static FormDetail CreateFormDetail(String name, String id = null)
	{
		// The name doubles as navigator type and access-right name, with no image index, non-modal
		// display and a caller ident of -1.
		return CreateFormDetail(name, id, name, -1, false);
	}

    public static FormDetail CreateFormDetail(String name, String id,
                                              String navigatortyp, int imageIndex = -1, bool modal = false)
    {
	    return CreateFormDetail(name, id, navigatortyp, name, imageIndex, modal);
    }

	public static FormDetail CreateFormDetail(String name, String id,
		String navigatortyp, String zugriffsrechtName, int imageIndex, bool modal, int? callerIdent = null)
	{
	    // Access rights are always checked on this path, and a missing caller ident becomes -1.
	    return CreateFormDetail(name, id, navigatortyp, zugriffsrechtName, imageIndex, modal, true, callerIdent ?? -1);
	}

	public static FormDetail CreateFormDetail(String name, String id,
		String navigatortyp, String zugriffsrechtName, int imageIndex, bool modal, bool rightCheck, int callerIdent)
	{
		String className = GetClassName(zugriffsrechtName);
		// Returns null from GiveFormIfAllowed when access is denied; ResetLookAndFeel then does
		// nothing.
		var formDetail = new FormDetail(name, imageIndex, navigatortyp,className, id, callerIdent);
		var form = GiveFormIfAllowed(formDetail, name, modal, rightCheck);
		ResetLookAndFeel(form);
		return form;
	}

    public static FormDetail CreateFormDetail(VELVORA.Core.Forms.Controls.SelectEventArgs args)
    {
	    var formDetail = new FormDetail(args);
	    var form = GiveFormIfAllowed(formDetail, args.ElementTyp, false, true);
		ResetLookAndFeel(form);
		return form;
    }

    private static void ResetLookAndFeel(FormDetail form)
    {
        form?.LookAndFeel.Reset();
    }

    public static String GetClassName(String text)
    {
		// Keeps only the first whitespace-separated word and removes every '&'. Example: "&Kunden
		// Liste" gives "Kunden".
		return text.Split((char[])null)[0].Replace("&", null);
	}

	private static FormDetail GiveFormIfAllowed(FormDetail formDetail, string dialogName, bool modal, bool rightCheck)
	{
	    GBZugriffsrecht right = null;
		// With rightCheck the controller's name must have a right whose Aufrufen permission exists
		// and is allowed. A missing right refuses the form.
		if (rightCheck)
			right = GEObüroMain.getZugriffsRecht(formDetail.ObjektController.Name, true);

        if (!rightCheck || right != null && right.Aufrufen != null && right.Aufrufen.Erlaubt)
        {
			ShowForm(formDetail, modal);
            return formDetail;
        }

        // A refusal for "ObjektAktuelleTermine" is silent; every other refusal shows an error. The
        // form is then disposed, so callers must handle a null result.
        if (formDetail.ObjektController?.Name != "ObjektAktuelleTermine")
            formDetail.Communicator.Error(dialogName, VELVORA.GEObüro.ML.ml.ml_string(2740, "Keine Zugriffsberechtigung für diesen Dialog!"));

        formDetail.Dispose();
        return null;
	}

	private static void ShowForm(FormDetail formDetail, bool modal)
	{
		if(formDetail.ObjektController != null)
        {
	        // Passes the form's group name, or its caption as the fallback, on to the controller
	        // before the form becomes visible.
	        formDetail.ObjektController.TrimbleAnalyticsGroupName = formDetail.TrimbleAnalyticsGroupName;
        }

		if (modal)
		{
			// A modal form blocks here, owned by the main window, and shows no wait indicator.
			formDetail.ShowDialog(GEObüroMain.gbform);
			return;
		}
		try
		{
			WaitController.Show(formDetail.Text, "Öffnen...");
			formDetail.MdiParent = GEObüroMain.gbform;
			formDetail.Show();
			formDetail.BringToFront();
		}
		finally
		{
			// The wait indicator is hidden even when showing the form throws.
			WaitController.Hide();
		}
	}

	/// <summary>
	/// Main construction path. The saved Name is restored after InitializeComponent and then
	/// replaced by the class name without its namespace prefix. The id is kept as a string and
	/// reaches DoInit through this.id.
	/// </summary>
	private FormDetail(String text, int imageIndex, String navigatorTyp, String className, object id, int callerIdent)
		: base(className)
	{
        StartStopwatch();

	    var name = Name;
	    InitializeComponent();
	    Name = name;
        InitShareButton();
        InitCopyWindowButton();

	    try
	    {
	        SuspendLayout();

	        this.id = id?.ToString();
		    CallerIdent = callerIdent;
		    RemoveNamespaceFrom(ref className);
		    Name = className;
		    AddControl(text, navigatorTyp, className);

		    DoInit(imageIndex, this.id);

		    SetCaption(className);
	    }
	    finally
	    {
			ResumeLayout();
			FormName.TryMakeFormNameUnique(this);
		}
	}

	private Type FindTypeFor(String className)
	{
	    var newClassName = AddNamespaceTo(className);
	    return FindType(newClassName);
	}

	private void RemoveNamespaceFrom(ref string className)
	{
		// Strips the prefix wherever it occurs, not only at the start.
		className = className.Replace("VELVORA.GEObüro.Windows.Forms.Controls.GB", "");
	}

	private string AddNamespaceTo(string className)
	{
		// Example: "Auftrag" becomes "VELVORA.GEObüro.Windows.Forms.Controls.GBAuftrag"; names
		// that already carry the prefix are returned unchanged.
		if (!className.StartsWith("VELVORA.GEObüro.Windows.Forms.Controls.GB"))
			className = "VELVORA.GEObüro.Windows.Forms.Controls.GB" + className;
		return className;
	}

	private void AddControl(string text, string navigatorTyp, string className)
	{
		var type = FindTypeFor(className);
		ObjektControl = CreateControlByType(type);
		InitObjektControl();

		// A GBObjekt provides its own navigator combobox and takes the class name as caption.
		// Other controls take the given text, and a combobox is built from the navigator type.
		if(ObjektControl is GBObjekt gbObjekt)
		{
			InitGBObjekt(className, gbObjekt);
		}
		else
        {
			InitGBControl(text, navigatorTyp);
		}
	}

	public void InitObjektControl()
	{
		InitObjektControl(ObjektControl);
	}

	private void InitObjektControl(XtraUserControl control)
	{
		// Routes the hosted control's load to FormLoad, which runs the controller's first-use
		// initialisation.
		var listner = new VELVORA.Core.Forms.FormLoadEventGuard(control);
		listner.Load += FormLoad;
		listner.RegisterForm(this);
	}

	private void FormLoad(object sender, EventArgs e)
	{
		ObjektController.InitializeForFirstUsage();
	}

	private void InitGBControl(string text, string navigatorTyp)
	{
		Text = text;
		CreateAuswahlCombobox(navigatorTyp);
	}

	private void CreateAuswahlCombobox(string navigatorTyp)
	{
		if (navigatorTyp != null)
		{
			auswahlCombo = GBComboBox.CreateComboBox(navigatorTyp);
			// Removing before adding keeps exactly one handler attached.
			auswahlCombo.DoubleClick -= auswahlCombo_DoubleClick;
			auswahlCombo.DoubleClick += auswahlCombo_DoubleClick;
		}
	}

	private void InitGBObjekt(string className, GBObjekt gbObjekt)
	{
		Text = className;
		RegisterAuswahlComboboxForDoubleClick(gbObjekt);
	}

    private void RegisterAuswahlComboboxForDoubleClick(GBObjekt gbObjekt)
    {
        auswahlCombo = gbObjekt.Navigator as GBComboBox;
        if (auswahlCombo != null)
        {
            auswahlCombo.DoubleClick -= auswahlCombo_DoubleClick;
            auswahlCombo.DoubleClick += auswahlCombo_DoubleClick;
        }
    }

	private Type FindType(string className)
	{
		// Type.GetType without an assembly name only finds types in the calling assembly and the
		// core library. Plug-in assemblies are searched next, the first match wins, and null means
		// the type was not found.
		Type type = System.Type.GetType(className, false);
		if (type == null)
		{
			foreach (System.Reflection.Assembly asm in VELVORA.GEObüro.IO.PlugInLoader.LoadedAssembly)
			{
				type = asm.GetType(className, false);
				if (type != null)
					break;
			}
		}
		return type;
	}

	private void SetCaption(string caption)
    {
		// The right is looked up by the caption with spaces removed. The right's Caption replaces
		// the form text only when both exist.
		var right = GEObüroMain.getZugriffsRecht(caption.Replace(" ",""), true);
        if (right != null && right.Caption != null)
        {
			Text = right.Caption;
		}
		// Holds the form text after the Text setter has inserted spaces.
		cacheFormText = Text;
	}

    private void LinkBarItemsWithMainItems()
    {
        // Ribbon image indexes refer to the main window's 16 and 32 pixel collections.
        ribbonControl1.Images = GEObüroMain.gbform.imageCollection16_16;
        ribbonControl1.LargeImages = GEObüroMain.gbform.imageCollection32_32;

        // The main window has no edit menu of its own: the form's buttons run the edit commands
        // themselves, unless a screen gives a button a command.
        RegisterBarItemToMainMenu(barButtonItemNeu);
        RegisterBarItemToMainMenu(barButtonItemSpeichern);
        RegisterBarItemToMainMenu(barButtonItemLöschen);
        RegisterBarItemToMainMenu(barButtonItemVerschmelzen);
        RegisterBarItemToMainMenu(barButtonItemAktualisieren);
        RegisterBarItemToMainMenu(barButtonItemDokumentErzeugen);
        RegisterBarItemToMainMenu(barButtonItemDokumentvorschau);

        // Cut, copy and paste always raise the main window's events; no Command check is made for
        // them.
        barButtonItemKopieren.ItemClick += (_, __) => GEObüroMain.RaiseKopieren();

        barButtonItemAusschneiden.ItemClick += (_, __) => GEObüroMain.RaiseAusschneiden();

        barButtonItemEinfügen.ItemClick += (_, __) => GEObüroMain.RaiseEinfügen();

        barButtonItemVorwärts.Command = NavigateToNextCommand;

        barButtonItemRückwärts.Command = NavigateToPreviousCommand;

		// Docks this form into the main window.
		barButtonItemShowGEObüroMain.ItemClick += (_, __) => GEObüroMain.gbform.DockMdiForm(this);
    }

    private void RegisterBarItemToMainMenu(BarItem barItem)
    {
        // Checked at click time: once a screen sets a Command on the button, the main window's
        // handler no longer runs.
        barItem.ItemClick += (_, e) =>
        {
            if (barItem.Command == null)
                ExecuteItem(e);
        };
    }

	/// <summary>
	/// Copies the main item's image indexes, which index into the collections set in
	/// LinkBarItemsWithMainItems.
	/// </summary>
	private void RegisterImage(BarItem barItem, BarItem mainBarItem)
	{
        barItem.ImageOptions.ImageIndex = mainBarItem.ImageIndex;
        barItem.ImageOptions.LargeImageIndex = mainBarItem.LargeImageIndex;
    }

	private void RegisterBearbeitenName(BarItem barItem, BarItem mainBarItem)
    {
        barItem.Name = mainBarItem.Name;
    }

	private void RegisterBearbeitenClick(BarItem ribbonItem, BarItem mainBarItem)
	{
        // While the ribbon is visible the click goes straight to the main window's handler.
        // Otherwise the main item is clicked, and only when it is enabled.
        ribbonItem.ItemClick += (_, e) =>
        {
            if (IsFloatingForm())
            {
                ExecuteItem(e);
            }
            else
            {
                if (IsClickingPossible(mainBarItem)) ForwardTo(mainBarItem);
            }
        };
    }

    private void ForwardTo(BarItem mainBarItem)
    {
        mainBarItem.PerformClick();
    }

    private void ExecuteItem(DevExpress.XtraBars.ItemClickEventArgs e)
    {
        GEObüroMain.gbform.OnBearbeitenItemClick(e);
    }

	private bool IsClickingPossible(BarItem mainBarItem)
	{
		return mainBarItem.Enabled;
	}

	private bool IsFloatingForm()
	{
		// The ribbon's visibility decides whether the form counts as floating here; see
		// VisibleRibbon.
		return ribbonControl1.Visible;
	}

    private void DoInit(int imageIndex, String id)
    {
        // AutoLoad follows the passed id only. An id taken from the history below is selected in
        // the combobox but does not trigger AutoLoad.
        AutoLoad = HasValue(id);
	    Activated += FormDetail_Activated;

        SubscribeForComboboxLeaveWorkaround();
        // Order matters: the buttons are linked before the control is added, and the combobox gets
        // its value before the SelectedIndexChanged handler is attached, so this initial selection
        // does not load through that handler.
        LinkBarItemsWithMainItems();

		if (ExistObjekt())
        {
			// The size is taken from the control before it is docked to fill the form.
			SetFormSize();
			AddGBObjektToForm();
		}

        if (ExistAuswahlComboBox())
        {
            AddAuswahlCombobox();
            if (id == null) 
                id = GetLastHistoryValue();

            SetSelectedValueByCombobox(id);
			AuswahlCombo.SelectedIndexChanged += auswahlCombo_SelectedIndexChanged;
        }
        else
            SetIdForAutoLoad(id);

        SetLookAndFeelColors();
		// Must run before any LoadData, because ShowButtons uses the bookmark initializer created
		// here.
		InitBookmark();
		HideRibbonPopUpMenu();
	}

    private void SubscribeForComboboxLeaveWorkaround()
    {
        // Until a load happens or another control gets focus, every activation focuses the first
        // input control.
        Activated += FormDetail_Activated_FirstControlFocus;
    }
    private void UnsubscribeForComboboxLeaveWorkaround()
    {
        Activated -= FormDetail_Activated_FirstControlFocus;
    }
    private void FormDetail_Activated_FirstControlFocus(object sender, EventArgs e)
    {
        FocusFirstControl();
    }

    private void HideRibbonPopUpMenu()
    {
	    // Turns off customisation, toolbar popups and minimising, so the ribbon has no right-click
	    // menu.
	    ribbonControl1.Manager.AllowCustomization = false;
	    ribbonControl1.Manager.AllowQuickCustomization = false;
	    ribbonControl1.Manager.AllowShowToolbarsPopup = false;
		ribbonControl1.AllowMinimizeRibbon = false;
    }

	private void FormDetail_Activated(object sender, EventArgs e)
	{
		// Only floating forms go on; a form whose state is unknown counts as floating.
		if (GEObüroMain.gbform.IsFloatMdiForm(this) == false)
			return;

		// Reached only for floating forms, as the comment above notes. The main window's
		// active-form state is cleared and this form is marked ready for loading.
		GEObüroMain.gbform.OnActivatedForm(null);
		GEObüroMain.gbform.SetActiveMdiFormReadyForLoading(this);
	}

	private void FocusFirstControl()
	{
        // BeginInvoke needs a handle and defers focusing until the current message has been
        // handled.
        if (IsHandleCreated)
			BeginInvoke(new Action(() =>
			{
                SetFocusToFirstEingabe();
			}));
	}

    private void SetFocusToFirstEingabe()
    {
	    // A control the user has already focused is never overridden.
	    if (lastFocusedControl != null)
		    return;
        var control = GetFirstEingabeControl();
        FocusControl(control);
    }

    private void SetIdForAutoLoad(String id)
	{
		this.id = id;
	}

    private Boolean HasValue(String value)
    {
		// "-1" is the new-entry marker, so it does not count as an id to load.
		return (value != null) && (value != "-1");
	}

	private String GetLastHistoryValue()
	{
		return GetLastHistoryItem(auswahlCombo)?.ToString();
	}

	private void SetLookAndFeelColors()
	{
		var skin = DevExpress.Skins.CommonSkins.GetSkin(UserLookAndFeel.Default);
		var backColor = skin.TranslateColor(SystemColors.Control);
		var textColor = skin.TranslateColor(SystemColors.ControlText);
		SetLookAndFeelFor(ObjektControl, backColor, textColor);
	}

	private void SetSelectedValueByCombobox(string ID)
	{
		// Empty ids select DBNull; int.Parse throws for a non-numeric id.
		if (!String.IsNullOrEmpty(ID))
		{
			int id = int.Parse(ID);
			AuswahlCombo.SelectedValue = id;
		}
		else
			AuswahlCombo.SelectedValue = System.DBNull.Value;
	}

	private void AddAuswahlCombobox()
	{
		// A combobox that already has a parent, such as a hosted navigator, keeps its position.
		// Otherwise it is centred vertically: a panel 30 high and a combobox 20 high give Top = 5.
		if (AuswahlCombo.Parent == null)
		{
			//Benutzeroberfläche
			AuswahlCombo.Left = 0;
			AuswahlCombo.Top = (panelContent.Height - AuswahlCombo.Height) / 2;
			AuswahlCombo.Width = panelContent.Width;
			AuswahlCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			AuswahlCombo.TabIndex = 1;

			panelContent.Controls.Add(AuswahlCombo);
            panelContent.Controls.SetChildIndex(AuswahlCombo, 0);
        }

		//Behavior
		AuswahlCombo.Leave -= auswahlCombo_Leave;
		AuswahlCombo.Leave += auswahlCombo_Leave;
		AuswahlCombo.KeyDown -= Combo_KeyDown;
		AuswahlCombo.KeyDown += Combo_KeyDown;
		AuswahlCombo.TabStop = true;
	}

    private void AddGBObjektToForm()
    {
        ObjektControl.Dock = System.Windows.Forms.DockStyle.Fill;
        // Selections inside the control open another form through OnSelected.
        ObjektController.Selected += OnSelected;
        ObjektControl.Name = "Objekt" + TableName;

        Controls.Add(ObjektControl);
        // Z-order index 0 is docked last, so the control fills the space that the ribbon and
        // header leave free.
        Controls.SetChildIndex(ObjektControl, 0);
    }

	private void SetFormSize()
	{
		Size = ObjektControl.Size;
		// Adds the header label and the window frame to the control's height. Example: control
		// 400x300, frame 40, label 25: Height becomes 300 + (25 + 300 - 260) = 365.
		Height = Height + (label1.Height + Height - ClientSize.Height);
	}

	protected override ISettingsStore GetStore()
	{
		// Controls implementing IDetailSettingsView use the detail store, the detail converter and
		// no generator unless they generate items themselves.
		if(ObjektControl is IDetailSettingsView)
			return DetailSettingsStore;

		return base.GetStore();
	}

	protected override ISettingItemGenerator GetGenerator()
	{
		if(ObjektControl is ISettingItemGenerator generator)
			return generator;

		if(ObjektControl is IDetailSettingsView)
			return null;

		return base.GetGenerator();
	}

	protected override ISettingsContainerConverter GetSettingsContainerConverter()
	{
		if(ObjektControl is IDetailSettingsView)
			return new SettingsContainerConverter();

		return base.GetSettingsContainerConverter();
	}

	private void SetLookAndFeelFor(Control control, System.Drawing.Color backColor, System.Drawing.Color textColor)
	{
		// Only TabPages are recoloured, and their children are not visited.
		if(control is TabPage)
		{
			TabPage tabPage = (TabPage)control;
			tabPage.BackColor = backColor;
			tabPage.ForeColor = textColor;
			return;
		}

		foreach (Control ctrl in control.Controls)
			SetLookAndFeelFor(ctrl, backColor, textColor);
	}

	//es wird nur ein Objekt(GBLieferant, GBAuftrag, GBMahnung ...) für die letzte History zurückgegeben,
	//wenn das Objekt in der Datenbank tatsächlich existiert
	public static object GetLastHistoryItem(GBComboBox cbo)
	{
		// Needs a history entry whose value parses as an int and a Typ made only of word
		// characters. Example: Typ "Auftrag", id 42 gives "if exists (select * from sysobjects
		// where name='GBAuftrag') select ID from GBAuftrag where ID=42".
		object returnValue = null;
		VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem historyItem = GEObüroMain.History.GetLast(cbo.Typ) as VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;
		if (historyItem != null && int.TryParse(Convert.ToString(historyItem.Wert), out int wertId)
			&& System.Text.RegularExpressions.Regex.IsMatch(cbo.Typ ?? string.Empty, @"^\w+$"))
		{
			string SQLStatement = "if exists (select * from sysobjects where name='GB" + cbo.Typ +
				"') select ID from GB" + cbo.Typ + " where ID=" + wertId;

			// Order comboboxes also apply the archive filter and the main window's order filter,
			// so a hidden order is not returned.
			if (cbo is GBComboBoxAuftrag)
			{
				if (((GBComboBoxAuftrag)cbo).IsNurLaufendeEinträgeAktiv())
					SQLStatement += " and archiviert=0";

				SQLStatement += " and " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("ID", true, false);
			}

			//Überprüfung, ob das zuletzt bearbeitete Objekt tatsächlich existiert
			if (GBDB.Instance.CreateCommand(SQLStatement).ExecuteScalar() != null)
				returnValue = historyItem.Wert;
		}

		return returnValue;
	}

	protected override void Dispose(bool disposing)
	{
		// The flag makes this cleanup run once, whatever disposing is. The base Dispose is called
		// every time.
		if(!disposed) 
		{
			if (components != null) 
			{
				components.Dispose();
				components = null;
			}
			this.SettingsController = null;
			this.ObjektControl = null;

			menuItemBenutzereinstellungen?.Dispose();
			menuItemBenutzereinstellungen = null;

			menuItemDruckart?.Dispose();
			menuItemDruckart = null;

			contextMenu?.Dispose();
			contextMenu = null;

			// Runs on every dispose of a form.
			VELVORA.Core.Forms.DynamicTypeDescriptor.TypeDescriptor.CleanUpRef();

			disposed = true;
		}
		base.Dispose(disposing);
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		if(DesignMode)
			return;

		// Focus is set before loading, and the load runs after the form is visible.
		FocusFirstControl();
		ProcessAutoLoad();
	}

	/// <summary>
	/// Loads the data at once when AutoLoad is set; returns whether it did.
	/// </summary>
	public bool ProcessAutoLoad()
	{
		if(!AutoLoad)
			return false;

		// IsAutoLoadActive is true only for the duration of this load and is reset even when
		// LoadData throws.
		try
		{
			IsAutoLoadActive = true;
			LoadData();
		}
		finally
        {
			IsAutoLoadActive = false;
		}
		return true;
	}

	public bool IsAutoLoadActive { get; set; }

	private void InitSettingsContextMenu()
	{
		if(DesignMode)
			return;

		// The menu is initialised once per form, even when the handle is created again.
		if(settingsContextMenuInitialized)
			return;

		settingsContextMenuInitialized = true;

		var menuInitializer = new SettingsContextMenuInitializer(menuItemBenutzereinstellungen, SettingsController, new(() => VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(this)), new (() => new AdjustAssemblyBinder()));
	}

	// Raised, before the dialog start to ask, whether changes should be save
	public event CancelEventHandler SavingChanges;
	// Raised, before the dialog start to ask, whether changes should be save
	protected virtual void OnSavingChanges(object sender, CancelEventArgs e)
	{
		// A handler that sets Cancel makes SaveChangesMitAbbruch return true without asking or
		// saving.
		SavingChanges?.Invoke(sender, e);
	}

	public bool SaveChanges(bool reloadAfterSave = true)
	{
		// A cancelled prompt (null) counts as false, so closing and loading stop.
		return SaveChangesMitAbbruch(reloadAfterSave).GetValueOrDefault();
	}

	[DefaultValue(false)]
    public bool AutoSave { get; set; }

	// Fragt den Benutzer wenn ein Objekte verändert wurde und zum Verlassen noch nicht gespeichert wurde, ob die Änderungen übernommen werden sollen
	// gibt true zurück wenn das userControl noch verlassen werden kann, false wenn nicht, also z.B. Änderungen nicht übernommen werden konnten
	// gibt eben auch noch nullable bool als Wert zurück. Hier wird im Abbruch Falle null zurückgegeben
	public bool? SaveChangesMitAbbruch(bool reloadAfterSave = true)
	{
		// True means the record may be left: no one wants a save, saving is not allowed, or
		// nothing changed. AskUserForSaving returns null for cancel, true once changes are
		// discarded, and false to go on and save. Trace: "No" rejects the changes and returns
		// true; "Yes" saves and returns the save result, or the answer to the discard question.
		if(!OnSavingChanges())
			return true;

		if (!IsSpeichernErlaubt())
			return true;

		if(!ObjektController.HasChanges())
			return true;

		var saveChanges = AskUserForSaving();
		if(saveChanges.HasValue == false)
			return saveChanges;

		if(saveChanges.GetValueOrDefault())
			return saveChanges;

		var wasSaved = SaveObjekt();
		return AskForRejectChanges(wasSaved);
	}

	private bool SaveObjekt()
	{
		return ObjektController.OnSpeichern();
	}

	private bool AskForRejectChanges(bool wasSaved)
	{
		// A failed save is offered for discarding only when the global AutoSave is on. Discarding
		// returns true, so the caller can move on.
		if(wasSaved)
			return wasSaved;

		if(!GEObüroMain.GBEinstellungen.AutoSave)
			return wasSaved;

		if(!AskUserForRejectChanges())
			return wasSaved;

		RejectObjekt();
		return true;
	}

	private bool AskUserForRejectChanges()
	{
		return Communicator.Question(this.Text, VELVORA.GEObüro.ML.ml.ml_string(2761, "Änderungen verwerfen ?"), false);
	}

	private void RejectObjekt()
	{
		ObjektController.RejectChanges();
	}

	private bool? AskUserForSaving()
	{
		// With either AutoSave setting the question is skipped and the save happens at once.
		if(GEObüroMain.GBEinstellungen.AutoSave)
			return false;

		if(AutoSave)
			return false;

		// Brought forward so the question refers to a visible window.
		BringToFront();
		var userInput = AskUserForSavingChanges();
		if(!userInput.HasValue)
			return null;

		if(!userInput.Value)
		{
			RejectObjekt();
			return true;
		}

		return false;
	}

	private bool? AskUserForSavingChanges()
	{
		// The yes/no variant has no cancel button, so the result is never null and the caller can
		// never abort.
		if(!SaveDialogYesNo)
		{
			return Communicator.QuestionCancel(this.Text, VELVORA.GEObüro.ML.ml.ml_string(2750, "Änderungen übernehmen ?"), true);
		}
		return Communicator.Question(this.Text, VELVORA.GEObüro.ML.ml.ml_string(2750, "Änderungen übernehmen ?"), true);
	}

	private bool OnSavingChanges()
	{
		var arg = new CancelEventArgs();
		OnSavingChanges(this, arg);
		return !arg.Cancel;
	}

	private bool IsSpeichernErlaubt()
	{
		// Controllers that ignore rights may always save.
		if(!ObjektController.RechteBerücksichtigen)
			return true;

		GBZugriffsrecht right = GEObüroMain.getZugriffsRecht(ObjektController.Name, true);
		// Saving needs a Speichern permission that exists and is allowed.
		return right.Speichern != null && right.Speichern.Erlaubt;
	}

	protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
	{
		if (DesignMode)
			return;

		// A failed or cancelled save keeps the form open. No reload is done because the form is
		// closing.
		if (!e.Cancel)
			e.Cancel = !SaveChanges(false);

		base.OnFormClosing(e);
	}

	private void OnSelected(object sender, SelectEventArgs e)
	{
		// Opens the selected element in its own MDI form.
		GEObüroMain.gbform.ShowMdiForm(e.ElementTyp, e.ElementId, null, null, e, false);
	}

	private void Combo_KeyDown(object sender, KeyEventArgs e)
	{
		// Any key except Ctrl alone or Ctrl+V suppresses loading on the next selection change, so
		// typing does not load record by record. The load then happens when the combobox loses
		// focus.
		if(e.KeyCode != Keys.ControlKey)
		{
			if(e.KeyCode != Keys.V || e.Modifiers != Keys.Control)
			{
				dontLoadForTheNextSelectedIndexChanged = true;
			}
		}
	}
	#region Datenbank

	public override void LoadData()
    {
	    // The flag blocks re-entry when saving or loading changes the combobox selection.
	    if(loadingData)
		    return;

        // Once data is loaded, activation no longer moves focus to the first control.
        UnsubscribeForComboboxLeaveWorkaround();
        try
        {
			loadingData = true;
            var dataId = id;

            // A combobox value that differs from the last one wins over the stored id and goes to
            // the history first.
            if (ExistSelectedValueInAuswahlCombobox()) 
                if (IsSelectedValueDifferentToLastSelectedValue())
                {
					AddSelectedItemToHistory();
					dataId = AuswahlCombo.SelectedValue.ToString();
                }

            if (ExistObjekt() && dataId != null)
            {
                // Pending changes are saved or discarded before another record is loaded. Refusing
                // keeps the old record and puts its id back into the combobox.
                if (SaveChanges ())
                {
                    RestartStopwatch();
                    LoadObjekt(dataId);
                    id = dataId;

                    if (ExistAuswahlComboBox())
                        CacheSelectedValue();
                }
                else
                {
                    // Änderungen nicht gespeichert, in Combobox den ursprünglichen Wert wiederherstellen
                    if (ExistAuswahlComboBox())
                        if (ExistElement())
                            SelectCurrentElementInAuswahlCombobox();
                }
            }

            // The bookmark and buttons are refreshed after every call, whether or not a record was
            // loaded.
            ShowButtons();
        }
        finally
		{
			LogTimeForLoad();
			// Reset in finally, so a failed load does not block later loads.
			loadingData = false;
		}
	}

	private void ShowButtons()
	{
		bookmarkInitializer.RegisterBookmark();
		MakeButtonsVisible();
	}

	private void MakeButtonsVisible()
    {
        // The share button is hidden for search and visualisation views. The main window decides
        // whether a second copy may open.
        var name = GetFormName();
        shareButton.Visible = name != null;

        copyWindowButton.Visible = GEObüroMain.gbform.CanOpenMultiFormsBy(name);
	}

	private bool IsSelectedValueDifferentToLastSelectedValue()
	{
		return !ReferenceEquals(AuswahlCombo.SelectedValue, lastselectedValue);
	}

	private bool ExistSelectedValueInAuswahlCombobox()
	{
		return AuswahlCombo?.SelectedValue != null;
	}

	private void LoadObjekt(String id)
	{
		// Uses the form name without its prefix as the element type.
		var args = new SelectEventArgs(GetFormNameBy(""), id);
		ObjektController.SetSelect(args);
	}

	private void CacheSelectedValue()
	{
		lastselectedValue = AuswahlCombo.SelectedValue;
	}

	private void SelectCurrentElementInAuswahlCombobox()
	{
		// ElementId is converted to int to match the combobox's values.
		AuswahlCombo.SelectedValue = Convert.ToInt32(ObjektController.CurrentElem.ElementId);
	}

	private bool ExistObjekt()
	{
		return ObjektControl != null;
	}

	private bool ExistElement()
	{
		return ObjektController.CurrentElem != null;
	}

	private bool ExistAuswahlComboBox()
	{
		return AuswahlCombo != null;
	}

	#endregion Datenbank

	private void AddSelectedItemToHistory()
	{
		var selectedItem = AuswahlCombo.SelectedItem as BaseComboBox.ComboItem;
		if (selectedItem != null)
		{
			// The new-entry item is skipped; every other item is stored in the history as a copy.
			if (selectedItem != null && !IsNewItem(selectedItem))
			{
				BaseComboBox.ComboItem clone = new VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem(selectedItem);
				GEObüroMain.History.Add(AuswahlCombo.Typ, clone);
			}
		}
	}

	private bool IsNewItem(BaseComboBox.ComboItem item)
	{
		// True only when Wert is a boxed int equal to -1; a string "-1" does not match.
		return item.Wert.Equals(-1);
	}

	#region Bookmark

	private void InitBookmark()
	{
		var bookmarkRepository = GEObüroMain.gbform.BookmarkRepository;
		// Evaluated on each call: individual statistics bookmark the caller ident, all other views
		// the current ID.
		Func<String> getId = () => BookmarkInitializer.IsIndividuelleStatistik(Name) ? CallerIdent.ToString() : ID;
		var viewName = GetTableName();
		bookmarkInitializer = new BookmarkInitializer(checkEditFavorit, bookmarkRepository, viewName, getId, GetAuswahlInfo);

		// Forms without a combobox show the bookmark and buttons right away; the others get them
		// from LoadData.
		if (AuswahlCombo == null)
		{
			ShowButtons();
		}
	}

	private string GetAuswahlInfo()
    {
	    string auswahlName = GetAuswahlName();
	    string auswahlText = GetAuswahlText();

	    // Example: label "Auftrag" and combobox text "Nr 12" give "Auftrag:" and "Nr 12" on two
	    // lines. Empty combobox text gives only "Auftrag".
	    return string.IsNullOrEmpty(auswahlText)
		    ? auswahlName
		    : auswahlName + @":" + Environment.NewLine + auswahlText;
    }

    private string GetAuswahlText()
    {
	    return AuswahlCombo?.Text;
    }

    private string GetAuswahlName()
    {
	    return label1.Text;
    }

    #endregion Bookmark

    [DefaultValue(false)]
    public bool AlwaysHandleAuswahlComboSelectedIndexChanged { get; set; }

	public void SetID(object id)
	{
		// != compares object references. The flag stops the resulting SelectedIndexChanged from
		// loading, and the list is loaded for the id before it is selected.
		if(ExistAuswahlComboBox() && AuswahlCombo.SelectedValue != id)
        {
            dontLoadForTheNextSelectedIndexChanged = true;
			AuswahlCombo.LoadComboList(id);
			AuswahlCombo.SelectedValue = id;
		}
	}

    private void auswahlCombo_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if(IsLoadByNavigatorChangedAllowed())
		{
			LoadData();
		}
		// Only a valid index clears the suppression, so text typed without a match keeps loading
		// deferred until Leave.
		if (AuswahlCombo.SelectedIndex >= 0)
		{
			dontLoadForTheNextSelectedIndexChanged = false;
		}
	}

	public bool IsLoadByNavigatorChangedAllowed()
	{
		return !dontLoadForTheNextSelectedIndexChanged || AlwaysHandleAuswahlComboSelectedIndexChanged;
	}

	private void auswahlCombo_Leave(object sender, EventArgs e)
	{
        LoadDataFromAuswahlCombobox();
	}

	private void LoadDataFromAuswahlCombobox()
	{
        // These checks run before the deferral and are repeated in ProcessLoadData, because the
        // state can change before the queued call runs.
        if (!IsHandleCreated) return;
        if (!IsActiveMdiChild()) return;
        if (!IsFocusedControlInsideMdi()) return;
        if (IsSettingsRestoring()) return;
        // Leave events caused by OnActivated restoring focus never load.
        if (IsResetingFocusedControl) return;

        BeginInvoke(new Action(ProcessLoadData));
    }

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		// Any command key hides the current tooltip.
		GEObüroMain.ToolTipManager.HideToolTip();
		if (TranslateEnterToTab(ref msg, keyData))
			return true;

		return base.ProcessCmdKey(ref msg, keyData);
	}

	private bool TranslateEnterToTab(ref Message msg, Keys keyData)
	{
		// When the form has an AcceptButton, Enter keeps its normal meaning and is not turned into
		// Tab.
		if (AcceptButton != null) return false;

		return returnTabTranslationInitializer.ProcessingReturnCmdKey(ref msg, keyData, this);
	}

    private void ProcessLoadData()
    {
        if (loadingData) return;
        if (IsResetingFocusedControl) return;
        if (IsSettingsRestoring()) return;
        if (!IsActiveMdiChild()) return;
        if (!IsFocusedControlInsideMdi()) return;
        // Leaving the combobox without choosing a new value does nothing.
        if (!IsSelectedValueDifferentToLastSelectedValue()) return;

		if (IsAuswahlComboBoxEmpty())
		{
			// An empty combobox beeps unless AllowLeaveEmpty or Quiet is set, and nothing is
			// loaded either way.
			if (!AllowLeaveEmpty && !Quiet)
				Win32.Beep();
            return;
		}

		LoadData();
		// Clears the typing suppression only when the combobox still has text after the load.
		if (!IsAuswahlComboBoxEmpty())
			dontLoadForTheNextSelectedIndexChanged = false;
	}

	private bool IsSettingsRestoring()
	{
		return SettingsController.IsRestoring;
	}

	public bool IsFocusedControlInsideMdi()
    {
	    // True when the base form reports a focused control.
	    return FocusedControl != null;
    }

    public bool IsActiveMdiChild()
    {
	    return GEObüroMain.gbform.ActiveMdiForm == this;
    }

    private bool IsAuswahlComboBoxEmpty()
    {
	    return string.IsNullOrEmpty(auswahlCombo.Text);
    }

	public PanelControl AuswahlPanel { get { return panelContent; } }

	public GBToolTipLabel AuswahlLabel{ get { return label1; } }

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override string Text
	{
		get
		{
			return base.Text;
		}
		set
		{
			// Inserts a space before each A–Z that is neither first nor after whitespace.
			// "KundenAuftrag" becomes "Kunden Auftrag" and "ABC" becomes "A B C". The header label
			// gets the same text.
			var caption = AddSpaceForEveryUpperChar(value);
			label1.Text = caption;
			base.Text = caption;
		}
	}

	private String AddSpaceForEveryUpperChar(string caption)
	{
		if(String.IsNullOrEmpty(caption))
			return caption;

		return System.Text.RegularExpressions.Regex.Replace(caption, "(?<!^)(?<!\\s)([A-Z])", " $1");
	}

	public bool IsResetingFocusedControl { get; private set; } = false;

	public void SetLastFocusedControl(Control control)
	{
		lastFocusedControl = control;
		// Focusing any control other than the combobox ends the activation workaround.
		if(control != auswahlCombo)
		{
            UnsubscribeForComboboxLeaveWorkaround();
        }
	}

	protected override void OnDeactivate(EventArgs e)
	{
		// Remembered so that OnActivated can return focus; after dispose nothing is kept.
		lastFocusedControl = disposed ? null : FocusedControl;
		base.OnDeactivate(e);
	}

	protected override void OnActivated(EventArgs e)
	{
		base.OnActivated(e);
		if(DesignMode)
			return;

		// Focus is restored only once the form has been shown; before that OnShown handles focus.
		if(!IsShown)
			return;

		if(lastFocusedControl == null)
		{
			// Without a remembered control, the first input control is used: the hosted control's
			// choice, else the combobox.
			InitLastFocusedControl();
		}

		try
		{
			// Set while focus moves, so combobox Leave events triggered here do not load data.
			IsResetingFocusedControl = true;

			while(lastFocusedControl != null)
			{
				// For the combobox, its parent is focused first; the combobox itself is then
				// focused if it is usable.
				if (lastFocusedControl == auswahlCombo)
					FocusAuswahlComboboxParent();

				if(lastFocusedControl.Visible && lastFocusedControl.Enabled)
				{
					FocusLastFocusedControl();
					return;
				}
				// Walks up the parents until one is visible and enabled. Reaching the top without
				// a match leaves the field null.
				lastFocusedControl = lastFocusedControl.Parent;
			}
		}
		finally
        {
			IsResetingFocusedControl = false;
		}
	}

	private void InitLastFocusedControl()
	{
		lastFocusedControl = GetFirstEingabeControl();
	}

    private Control GetFirstEingabeControl()
    {
	    Control control = ObjektController is GBControl gbControl
		    ? gbControl.FirstFocusedControl
		    : null;

	    // May still be null when the form has no combobox; FocusControl then does nothing.
	    control ??= auswahlCombo;

	    return control;
    }

    public void FocusLastFocusedControl()
	{
		FocusControl(lastFocusedControl);
	}

	public void FocusControl(Control control)
	{
		if (control == null)
			return;

		// Select and Focus both run, and the control is recorded as the last focused one.
		control.Select();
		control.Focus();
        SetLastFocusedControl(control);
	}

	public void FocusAuswahlComboboxParent()
    {
	    auswahlCombo?.Parent?.Focus();
	}

	private void auswahlCombo_DoubleClick(object sender, EventArgs e)
	{
		// Opens the selected record of the combobox's type in its own form.
		if (auswahlCombo.SelectedValue != null)
		{
			GEObüroMain.gbform.ShowMdiForm(auswahlCombo.Typ, auswahlCombo.SelectedValue.ToString());
		}
	}

	private void contextMenuDruckart_Popup(object sender, EventArgs e)
	{
		AddDruckArtMenuItemsToContextMenu();
	}

	private void AddDruckArtMenuItemsToContextMenu()
    {
		// The whole menu is rebuilt on every popup from all print types, with the "sofort löschen"
		// toggle first.
		GBComboBoxDruckart cboDruckart = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxDruckart();

		cboDruckart.LoadAllSearchedItems();

		var druckartFound = false;
		ContextMenuItem menuitem = new ContextMenuItem(VELVORA.GEObüro.ML.ml.ml_string(2771, "sofort löschen"), (itemLöschen_Click))
		                           {
			                           EnableChecked = true,
			                           Checked = ObjektController.SofortLöschen
		                           };

		menuItemDruckart.MenuItems.Clear();
		menuItemDruckart.MenuItems.Add(menuitem);

		foreach (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem druckartItem in cboDruckart.Items)
		{
			menuitem = new ContextMenuItem(druckartItem.Name,
				VELVORA.Ressource.Icons16.Druckart_16x16,
				Shortcut.None,
				(itemDruckart_Click));

			if (ObjektController.DruckArt.Equals(druckartItem.Name))
			{
				menuitem.Checked = true;
				druckartFound = true;
			}
			menuItemDruckart.MenuItems.Add(menuitem);
		}

		var druckart = ObjektController.DruckArt;
		// When the controller's print type is not in the list, fall back through nextDruckart and
		// store the first type that is. Example with StandardQuer on: an unknown type tries
		// "StandardQuer", then "Standard", then stops. The loop ends after at most three steps.
		while (!druckartFound)
		{
			druckart = nextDruckart(druckart);
			if (druckart == null)
				break;

			foreach (MenuItem item in menuItemDruckart.MenuItems)
			{
				if (item.Text == druckart)
				{
					item.Checked = true;
					ObjektController.DruckArt = druckart;
					druckartFound = true;
					break;
				}
			}
		}
	}

	private string nextDruckart(string druckart)
	{
		// All texts are compared in their localised form. Every type other than "Standard" moves
		// to "StandardQuer" when the controller allows it and the type is not already that;
		// otherwise it moves to "Standard". "Standard" itself ends the chain with null.
		if (druckart != VELVORA.GEObüro.ML.ml.ml_string(1098, "Standard"))
		{
			if (ObjektController.StandardQuer && druckart != VELVORA.GEObüro.ML.ml.ml_string(4623, "StandardQuer"))
				druckart = VELVORA.GEObüro.ML.ml.ml_string(4623, "StandardQuer");
			else
				druckart = VELVORA.GEObüro.ML.ml.ml_string(1098, "Standard");
		}
		else
			druckart = null;
		return druckart;
	}

	private void itemLöschen_Click(object sender, EventArgs e)
	{
		var menuItem = sender as ContextMenuItem;
		if (menuItem != null)
		{
			// The check mark and the controller's immediate-delete setting are toggled together.
			menuItem.Checked = !menuItem.Checked;
			ObjektController.SofortLöschen = menuItem.Checked;
		}
	}

	private void itemDruckart_Click(object sender, EventArgs e)
	{
		var menuItem = sender as ContextMenuItem;
		if (menuItem != null)
		{
			// The item text becomes the print type; the check mark follows on the next popup, when
			// the menu is rebuilt.
			ObjektController.DruckArt = menuItem.Text;
		}
	}
}

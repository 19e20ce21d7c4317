/*
 * Sets up the billing-module control at construction and keeps its module-options property grid in
 * step with the current calculations. Outside design mode the constructor creates the KoStat
 * manager, the settings generator and the XRechnung bindings, and points the shared static hooks
 * (Instance, AbrechnungsartBerechnung.BerechnungsInfo and SteuerInfo) at this control. Each
 * rebuild of abrechnungsartenListe.AbrechnungsHelper recomputes the ÖRF state beforehand and,
 * afterwards, replaces the module properties injected into AnsatzKonfigurationen. Adding an Ansatz
 * template copies selected calculations, gives them negative IDs, adds them and rebuilds, so the
 * same rebuild path runs.
 */
using Autofac;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using VELVORA.Core.BL;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.DynamicTypeDescriptor;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms.Acrobat;
using WaitView = VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Events;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO.XRechnungen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Mircosoft.Office;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Settings;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
    {
		private readonly WordHelper wordHelper = new WordHelper(true);
		private readonly SchriftverkehrsManager schriftverkehrsManager = new SchriftverkehrsManager();
		private readonly XtraSerializationHelper dockPanelSerializationHelper = new XtraSerializationHelper();
		/// <summary>
		/// Modules from the latest rebuild that have a non-null Optionen object;
		/// InitAbrechnungsmodulOptions refills it and InjectMissingProperties reads it.
		/// </summary>
		private List<Abrechnungsmodul> currentModulOptionen = new List<Abrechnungsmodul>();
        /// <summary>
        /// Assigned only outside design mode, so it stays null in the designer.
        /// </summary>
        private readonly KoStatManager koStatManager;
		private bool bestFit = true;
		private bool invalidateVoransicht = true;
		private readonly EventDisposer eventDisposer = new EventDisposer();
		/// <summary>
		/// Stored by the constructor; only XRechnungData changes on this model trigger a reload of
		/// the XRechnung grid.
		/// </summary>
		private XRechnungViewModel xRechnungViewModel;
		private ERechnungPositionsGenerator eRechnungPositionsGenerator = new ERechnungPositionsGenerator();

		public GBAbrechnungsmodule(XRechnungViewModel xRechnungViewModel)
		{
			// Runtime-only wiring; this block runs before InitializeComponent and only subscribes
			// to events or builds objects that need no designer controls.
			if (!Designer.DesignMode)
			{
				SofortLaden = true;
				this.xRechnungViewModel = xRechnungViewModel;
				BindERechnungsDatenToPropertyGrid(xRechnungViewModel);

				var kostatQuery = new KostatQuery();
				var kostatRepository = new KostatRepository(GBDB.Instance, GBForm.GEObüroParameter, kostatQuery);
				koStatManager = new KoStatManager(() => new UserCommunicator(this), this, GEObüroMain.GBEinstellungen, kostatRepository);
				koStatManager.SentKoStatDatenToWeb += KoStatManagerOnSentKoStatDatenToWeb;

				generator = new ControlSettingItemGenerator(this);
				generator.QueringSettingsItems += Generator_QueringSettingsItems;

				// From here on, calculations read their calculation info from this instance and
				// tax info from the global settings through static members, so the most recently
				// constructed control takes over these hooks.
				Instance = this;
				AnsatzKonfigurationen.DefaultValues.Clear();
				AbrechnungsartBerechnung.BerechnungsInfo = this;
				AbrechnungsartBerechnung.SteuerInfo = GEObüroMain.GBEinstellungen;
			}

			InitializeComponent();

			simpleButtonGaebExport.ToolTip = "GAEB Export";
			simpleButtonGaebImport.ToolTip = "GAEB Import";
			simpleButtonAnsatzDuplizieren.ToolTip = "Ansatz duplizieren";
			// The duplicate button starts disabled.
			simpleButtonAnsatzDuplizieren.Enabled = false;

			ansatzDuplizieren = new AnsatzDuplizieren(GBDB.Instance);

			// Calls GaebExport(false) and GaebImport(false), so both GAEB actions start disabled.
			GaebImportExportDisabled();

			// The preview HTML is written to a fixed file name inside the program's temp
			// directory, which the embedded web view then shows.
			var pathToVoransichtTempDatei = Path.Combine(GEObüroMain.TempVerzeichnis, "AbrechnungsmoduleVorschau.htm");

			webView = new CefWebView(pathToVoransichtTempDatei);
			webView.Dock = DockStyle.Fill;
			
			dockPanelVoransicht.AddControl(webView);

			htmlDesignerFuss.EditMode = true;
			htmlDesignerKopf.EditMode = true;

            // Everything below relies on runtime services and databases, so the designer stops
            // here.
            if (Designer.DesignMode)
			    return;

			// The handler detaches itself on the first Load, so LoadNewBySelection is set only
			// once per control.
			Load += GBAbrechnungsmodule_Load_LoadByNewSelectedValue;
			DockManager = dockManager1;
			ConfigureDockManager.Configure(DockManager);

			// The try/finally hides the wait view even when any initialisation step throws.
			try
			{
				WaitView.WaitController.Show("Abrechnungsmodule", "Initialisierung...");

				comboboxAuftrag.ForceNurLaufendeEinträge = null;
				new LayoutAutoResetInitializer(dockManager1);
				// The template control is left out of the generator's automatic control scan and
				// is registered under its own key in Generator_QueringSettingsItems instead.
				generator.ExceptControls.Add(addAnsatzvorlageControl1);

				CreateAbrechnungsmodulSubFolderIfNotExist();

				AnsatzKonfigurationen = new AnsatzKonfigurationen();
				userCommunicator = CoreFactory.CreateUserCommunicator(null);
				geobüroParameter = new GEObüroParameter(userCommunicator, () => GEObüroMain.GBEinstellungen)
				{
					UserID = GBForm.UserID,
					UserName = GEObüroMain.UserName,
					MitarbeiterID = GEObüroMain.MitarbeiterID
				};

				// Both executors wrap different grid views; the lambdas pull the row key and
				// module id from a Leistung row (GUID as string) or from a favourite label row
				// (Guid), and each executor goes into its column manager's container as IExecutor.
				executorLeistung = new ArtikelstammGridView(gridViewLeistungen, this, abrechnungsartenListe, o => ((ILeistung) o).GUID.ToString(), o => ((ILeistung) o).RechnungsmodulId);
				executorFavorit = new ArtikelstammGridView(gridView1, this, abrechnungsartenListe, o => ((IArtikelstammLabel) o).Guid, o => ((IArtikelstammLabel) o).RechnungsmodulId);

				autoGridColumnInitializerLeistungsAuswahl.AutoGridColumnManager.ContainerBuilder.RegisterInstance<IExecutor>(executorLeistung);
				autoGridColumnInitializerFavorit.AutoGridColumnManager.ContainerBuilder.RegisterInstance<IExecutor>(executorFavorit);

				dockManager1.Controller = GEObüroMain.gbform.dockingController;
				dockManager1.PopupMenuShowing += dockManager1_PopupMenuShowing;

				InitBasislisteDokumente();
				InitStylesheet();
				InitBegleittextKontextmenü();
				InitAbrechnungsartenListe();
				InitComboBox();
				InitEvents();

				leistungsFavoritenInitializer = new LeistungsFavoritenInitializer(GBDB.Instance, gridControlFavoriten, gridViewLeistungen, gridView1,
					autoGridColumnInitializerFavorit, artikelstammLabelBindingSource, GetArtikelstammIdsFromSelection, id => OpenArtikelstamm(id),
					Abrechnungsmodul.GetLizensierteKlassennamen(), FindForm);

				InitLeistungsAuswahl();
				InitAddAnsatzvorlagen();

				// Before each rebuild the ÖRF flag and module are recomputed from the
				// calculations; after it the module options in the property grid are rebuilt.
				abrechnungsartenListe.AbrechnungsHelper.BeforeRebuild += (_, __) =>
				{
					IsÖrf = ExistKOBerechnung();
					ÖrfModul = GetÖRFModul();
				};
				abrechnungsartenListe.AbrechnungsHelper.AfterRebuild += AbrechnungsHelper_AfterRebuild1;

				gridViewGroupColumnExpandSetting = new GridViewGroupColumnExpandSettings(gridViewLeistungen);

				// Ansatz save/load, checking and dialog testing are shown only to superusers.
				simpleButtonAnsatzSpeichern.Visible = geobüroParameter.IsSuperuser;
				simpleButtonAnsatzLaden.Visible = geobüroParameter.IsSuperuser;
				simpleButtonAnsatzPrüfen.Visible = geobüroParameter.IsSuperuser;
				simpleButtonAlleAnsatzdatenPrüfen.Visible = geobüroParameter.IsSuperuser;
				simpleButtonDialogeTesten.Visible = geobüroParameter.IsSuperuser;

				// KoStat controls start hidden; SimpleButtonKostat_Click calls RefreshKostatButton
				// after each send attempt.
				simpleButtonKostatWebFehler.Visible = false;
				simpleButtonKostatWebFehler.Click += SimpleButtonKostatWebFehler_Click;
				simpleButtonKostat.Visible = false;
				simpleButtonKostat.Click += SimpleButtonKostat_Click;
				pictureEditKostatWebSent.Visible = false;

				simpleButtonAnsatzSpeichern.Click += (_, __) => SaveAnsatzToFile();
				simpleButtonAnsatzLaden.Click += (_, __) => LoadAnsatzFromFile();
				simpleButtonGaebImport.Click += (_, __) => ImportGaeb();
				simpleButtonGaebExport.Click += (_, __) => ExportGaeb();
				simpleButtonAnsatzDuplizieren.Click += (_, __) => DuplicateAnsatz();
				simpleButtonAnsatzPrüfen.Click += (_, __) => VerifyAnsatz();
				simpleButtonAlleAnsatzdatenPrüfen.Click += (_, __) => VerifyAlleAnsatzDaten();
				simpleButtonDialogeTesten.Click += (_, __) => AnsatzDialogeÖffnenUndSchließen();

				cSSDateiBearbeitenToolStripMenuItem.Click += (_, __) => EditCssFile();
				// After the CSS layout is saved, the detail output is refreshed with true.
				new CssLayoutBearbeitenInitializer(layoutBearbeitenToolStripMenuItem, userCommunicator).LayoutSaved += () => RefreshDetailAusgabe(true);

				// The XRechnung grid gets a fixed order, null texts and field actions; the lambdas
				// use the null-conditional operator, so while xrechnungKonfigration is null they
				// return null and run nothing.
				XRechnungSortierungAusOrderAttribute();
				new PropertyGridControlNullTextInitializer(propertyGridControlXRechnung, o => xrechnungKonfigration?.GetNullTextForFieldName(o));
				new PropertyGridControlExecutionInitializer(propertyGridControlXRechnung, o => xrechnungKonfigration?.ExecuteForFieldName(o, AuftragsID, KostenträgerAdressID));
				new PropertyGridControlDisableCaretForDisabledInitializer(propertyGridControlXRechnung);
				new CloseFormOnFirmaChangedInitializer(this);

				EnableMultiLineInXRechnungPropertyGrid();
			}
			finally
			{
				WaitView.WaitController.Hide();
			}
        }

		private void GBAbrechnungsmodule_Load_LoadByNewSelectedValue(object sender, EventArgs e)
		{
			Load -= GBAbrechnungsmodule_Load_LoadByNewSelectedValue;
			FormDetail.NavigatorManager.LoadNewBySelection = true;
		}

		/// <summary>
		/// One shared memo editor with automatic height is used for multi-line text; rows and
		/// values may resize so wrapped text stays readable.
		/// </summary>
		private void EnableMultiLineInXRechnungPropertyGrid()
		{
			// Erlaube zeilenumbrüche in PropertyGrid
			propertyGridControlXRechnung.OptionsBehavior.ResizeRowHeaders = true;
			propertyGridControlXRechnung.OptionsBehavior.ResizeRowValues = true;
			propertyGridControlXRechnung.ShowButtonMode = ShowButtonModeEnum.ShowAlways;

			
			RepositoryItemMemoEdit memoEdit = new RepositoryItemMemoEdit
			{
				// Optional: Automatische Höhe anpassen lassen
				AutoHeight = true,
			};
			propertyGridControlXRechnung.RepositoryItems.Add(memoEdit);

            // These order-number fields stay single-line editors.
            List<string> listOfNotMultilineEditableFields = new List<string>();
            listOfNotMultilineEditableFields.Add("XRechnungBestellnummer");
            listOfNotMultilineEditableFields.Add("XRechnungVertragsnummer");
            listOfNotMultilineEditableFields.Add("XRechnungAuftragsnummer");

			// Setze das MemoEdit-Control für alle Textfelder außer den einzeiligen Feldern
			propertyGridControlXRechnung.CustomRecordCellEdit += (sender, e) =>
			{
				// Records with index -1 keep their default editor.
				if (e.RecordIndex == -1) return;

                // Only string rows are considered; e.g. a string field not in the list gets the
                // memo editor, while XRechnungBestellnummer keeps its single-line editor.
                if (!(e.Row.Properties.RowType == typeof(string))) return;

				if(!listOfNotMultilineEditableFields.Contains(e.Row.Properties.FieldName))
					e.RepositoryItem = memoEdit;
			};
		}

		/// <summary>
		/// Turning off both sorting options leaves the rows in the order given by the Order
		/// attributes.
		/// </summary>
		private void XRechnungSortierungAusOrderAttribute()
		{
			// Sortierung nach Order-Attribute erzwingen (nicht änderbar durch den User).
			propertyGridControlXRechnung.CustomSortingActive = false;
			propertyGridControlXRechnung.OptionsBehavior.AllowSort = false;
			propertyGridControlXRechnung.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
		}

        private void BindERechnungsDatenToPropertyGrid(XRechnungViewModel xRechnungViewModel)
        {
            xRechnungViewModel.PropertyChanged += NotifyRechnungViewModel_PropertyChanged;
        }

        private void NotifyRechnungViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
			// Other property changes are ignored; the data is loaded first and only then is the
			// configuration pushed to the grid.
			if(e.PropertyName != nameof(XRechnungViewModel.XRechnungData)) return;
            LoadERechnungsDaten();
            SetERechnungKonfigurationToPropertyGrid();
        }

        private void GaebImportExportDisabled()
        {
			GaebExport(false);
			GaebImport(false);
		}


		/// <summary>
		/// The fixed GUID strings are the keys of the three settings items; Dictionary.Add throws
		/// ArgumentException if the dictionary passed in already holds one of them.
		/// </summary>
		private void Generator_QueringSettingsItems(Dictionary<string, ISettingsItem> dict)
		{
			dict.Add("6F53F5C6-9C73-46A2-8654-54444746B520", addAnsatzvorlageControl1);
			dict.Add("2CC61981-CDB1-4BFB-9400-B55348AEEDFF", new ControlSizeSettingsItem(popupContainerControlAnsatzvorlagen));
			dict.Add("14EB2F60-F94A-49F2-A1DF-AB8633464496", new FormSettingsItem(FindForm()));
		}

		private void SimpleButtonKostatWebFehler_Click(object sender, EventArgs e)
		{
			koStatManager.Open();
		}

		/// <summary>
		/// SendAllData receives the dialog callback; a Cancel in the dialog ends up as
		/// OperationCanceledException, which is swallowed here, and finally hides any wait view the
		/// send may have shown and refreshes the KoStat button state.
		/// </summary>
		private void SimpleButtonKostat_Click(object sender, EventArgs e)
		{
			try
			{
				var showKostatDatenDialog = ShowKostatDatenDialog();
				koStatManager.SendAllData(showKostatDatenDialog);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				WaitView.WaitController.Hide();
				RefreshKostatButton();
			}
		}

		/// <summary>
		/// Returns a callback that shows the given data in a modal grid dialog; the view model gets
		/// an action that shows the "Senden der Daten" wait view, and Cancel aborts the whole send
		/// by throwing.
		/// </summary>
		private Action<object> ShowKostatDatenDialog()
		{
			return o =>
			{
				using (var form = new GridControlForm(new GridControlViewModel(o, () => WaitView.WaitController.Show("Kostat", "Senden der Daten"))))
				{
					form.Text = "Kostat-Daten senden";
					if (form.ShowDialog(this) == DialogResult.Cancel)
						throw new OperationCanceledException();
				}
			};
		}

		private void AbrechnungsHelper_AfterRebuild1(object sender, EventArgs e)
		{
			InitAbrechnungsmodulOptions();
		}

		/// <summary>
		/// Alle Ansatzspezifische Konfigurationen der Abrechnungsmodule, werden aus der ansatzKonfiguration entfernt.
		/// </summary>
		private void RemoveProperties()
		{
			TypeDescriptor.GetTypeDescriptor(AnsatzKonfigurationen).ResetProperties();
		}

		/// <summary>
		/// Alle Konfigurationen des Moduls werden, als property in ansatzKonfiguration eingefügt. Die Name der properties, werden mit Kurznamen angezeigt. Als property werden die Öptions-Class des Moduls übergeben
		/// </summary>
		private void InjectModulOptionsToAnsatzKonfiguration(Abrechnungsmodul modul)
		{
			// The injected property is named after the module's short name, typed as its Optionen
			// class and backed by that Optionen object, so edits in the grid change the module's
			// options directly; the category text comes from ml_string(629, "Module").
			var attributes = new Attribute[]
			{
				new System.ComponentModel.BrowsableAttribute(true),
				new System.ComponentModel.DisplayNameAttribute(modul.Kurzname),
				new System.ComponentModel.DescriptionAttribute(modul.Name),
				new System.ComponentModel.CategoryAttribute(ml.ml_string(629, "Module")),
				new System.ComponentModel.TypeConverterAttribute(typeof(ExtendedPropertyConverter))
			};

			var descriptor = new PropertyDescriptor(AnsatzKonfigurationen.GetType(), modul.Kurzname, modul.Optionen.GetType(),
				modul.Optionen, attributes);
			TypeDescriptor.GetTypeDescriptor(AnsatzKonfigurationen).GetProperties().Add(descriptor);
		}

		/// <summary>
		/// Die Konfigurationen werden an den Ansatzkonfigurationen angebracht
		/// </summary>
		private void InjectMissingProperties()
		{
			foreach (var modul in currentModulOptionen)
			{
				InjectModulOptionsToAnsatzKonfiguration(modul);
			}
			// RetrieveFields rebuilds the grid rows from the descriptor that now holds the
			// injected properties.
			propertyGridControlEigenschaften.RetrieveFields();
		}

		/// <summary>
		/// Saves the expansion state, resets all injected properties, collects the distinct modules
		/// of the current calculations, injects those with options and restores expansion. Example:
		/// calculations using modules A, A and B where B.Optionen is null end with one property,
		/// for A.
		/// </summary>
		private void InitAbrechnungsmodulOptions()
		{
			propertyGridControlEigenschaften.SaveExpansionState();
			var modules = abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen.Select(berechnung => berechnung.Abrechnungsmodul).Distinct();

			RemoveProperties();
			currentModulOptionen.Clear();

			if (modules != null)
			{
				foreach (var abrechnungsmodul in modules)
				{
					if (abrechnungsmodul.Optionen != null)
						currentModulOptionen.Add(abrechnungsmodul);
				}
			}

			InjectMissingProperties();
			propertyGridControlEigenschaften.RestoreExpansionStates();
		}


		private void InitAddAnsatzvorlagen()
		{
			// The initializer receives the template repository, AddAnsatzVorlagen to insert a
			// chosen template's calculations and OpenBerechnungsDialogForVorlage to open dialogs
			// for them.
			new AddAnsatzvorlageInitializer(popupContainerEditAddAnsatzvorlagen, new DataRowItemRepository<Ansatzvorlage, Ansatzvorlage>(GBDB.Instance, new AnsatzVorlagenQuery()), addAnsatzvorlageControl1,
				AddAnsatzVorlagen, OpenBerechnungsDialogForVorlage);
		}

		private void OpenBerechnungsDialogForVorlage(IEnumerable<AbrechnungsartBerechnung> berechnungen)
		{
			// Dialogs open one after another; the first cancelled one, flagged by
			// lastAbrechnungsartCancelled, stops the loop and the remaining calculations are not
			// opened.
			foreach (var berechnung in berechnungen)
			{
				OpenLeistung(berechnung, false,true);
				if (lastAbrechnungsartCancelled)
					return;
			}
		}

		private IEnumerable<AbrechnungsartBerechnung> AddAnsatzVorlagen(Ansatzvorlage vorlage)
		{
			// Pending grid edits are committed before the list is extended.
			AbrechnungsartenListe.CommitCurrentEdit();
			// Keeps calculations from non-standard modules, plus standard-module entries whose
			// GUID marks a separator, free text, heading, subtotal, discount or one of the two
			// listed GUIDs; each kept calculation is copied, not shared with the template.
			var berechnungen = AbrechnungsartenListe
				.LoadBerechnungenFromAnsatz(vorlage.AuftragId, vorlage.AnsatzNr)
				.Select(berechnung => new {berechnung, guid = berechnung.GUID.ToString()})
				.Where(a => !(a.berechnung.Abrechnungsmodul is StandardAbrechnungsmodul) || StandardAbrechnungsmodul.IsTrennlinienGuid(a.guid) || StandardAbrechnungsmodul.IsFreierTextGuid(a.guid) || StandardAbrechnungsmodul.IsÜberschriftenGuid(a.guid) || StandardAbrechnungsmodul.IsZwischensummeGuid(a.guid) || "4a7fa96b-ffcb-4f63-aff2-67d85152a731" == a.guid || "72de8ba8-f8dd-426c-8438-a4aa15f54d0c" == a.guid || StandardAbrechnungsmodul.IsRabattGuid(a.guid))
				.Select(a => a.berechnung.Copy())
				.ToList();

			// Ansatz vorlage 1 -x nummerieren, um zu unterscheiden nach dem speichern ob berechnung aus vorlage kommt oder bereits im ansatz bestand
			int nextID = GetNextNewRechnungsdatenArtikelstammID();
			// Negative IDs count down from the current minimum, e.g. existing IDs {5, -2} give new
			// IDs -3 and -4, and with no IDs below zero they start at -1.
			foreach (var berechnung in berechnungen)
			{
				nextID = nextID - 1;
				berechnung.RechnungsdatenArtikelstammID = nextID;
				AbrechnungsartenListe.AbrechnungsHelper.SetTables(berechnung);
			}

			// Rebuild fires BeforeRebuild and AfterRebuild, so the ÖRF state and the module
			// options grid pick up the new calculations.
			AbrechnungsartenListe.AbrechnungsHelper.BerechnungsList.AddRange(berechnungen);
			AbrechnungsartenListe.AbrechnungsHelper.Rebuild();

			return berechnungen;
		}

		private int GetNextNewRechnungsdatenArtikelstammID()
		{
			// Returns the smallest existing ID when it is negative, otherwise 0; an empty list
			// also yields 0.
			var berechnungen = Berechnungen;
			var min = berechnungen.Length == 0 ? 0 : berechnungen.Min(b => b.RechnungsdatenArtikelstammID);
			if (min > 0)
				min = 0;
			return min;
		}
	}
}

/*
 * Runtime setup and data handling for the address detail control. The constructor stores the
 * injected view models and lazy list factories, hides tabs the user has no rights for, and wires
 * the bank, anonymization, tab and contact-grid events. SetSelect runs every time an address is
 * chosen. It loads the row, resets the controls on each tab page, re-binds the column-change
 * handler and reloads the contact data for that address. Bank handling works in both directions:
 * leaving the account field derives and validates the BLZ from an IBAN, and the IBAN button builds
 * an IBAN from the account number and the BLZ. Anonymization changes only the in-memory DataSet,
 * so the user still has to save the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraVerticalGrid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.NLog;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms.XtraGrid;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Adresse.Auftrag;
using VELVORA.GEObüro.Adresse.Forms.Initializer;
using VELVORA.GEObüro.Adresse.Kontaktdaten;
using VELVORA.GEObüro.Adresse.Umsätze;
using VELVORA.GEObüro.AuftragAdresse;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Gemarkungs;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAdresse : ZusammenfassungGBObjekt, ISettingItemGenerator, IPresetAdresse, IKonfigurierbarerDialog
	{
		#region Fields

		/// <summary>
		/// Read once per instance from the global settings. When it is true, the Gemarkung tab is
		/// hidden in the constructor.
		/// </summary>
		private bool isIngModus = GEObüroMain.GBEinstellungen.IngModus;
		private readonly KontonummerConverter kontonummerConverter = new KontonummerConverter();
		private AdressenKonvertierung konvertierung = new AdressenKonvertierung();
		private XtraSerializationHelper dockPanelSerializationHelper = new XtraSerializationHelper();
		private bool useClipBoard = true;

		#endregion Fields

		#region Constructors

		public GBAdresse(
			AdresseViewModel viewModel,
			Lazy<GBVorgangsliste> createVorgangsliste,
			Lazy<GBAdresseAdressliste> createAdressliste,
			Lazy<GBGemarkungsliste> createGemarkungsliste,
			Lazy<GBUmsätze> createUmsätze,
			Lazy<GBAdresseAuftrag> createAuftragAdresse,
			Lazy<IMapService> mapService,
			Core.Contracts.Data.IDbConnector dbConnector,
			KontaktdatenViewModel kommunikationListeViewModel)
		{
			// The dependencies are stored before InitializeComponent and before the DesignMode
			// return, so they are set even in the designer.
			DbConnector = dbConnector;
			this.mapService = mapService;
			ViewModel = viewModel;
			this.createVorgangsliste = createVorgangsliste;
			this.createAdressliste = createAdressliste;
			this.createGemarkungsliste = createGemarkungsliste;
			this.createUmsätze = createUmsätze;
			createAdresseAuftrag = createAuftragAdresse;

			InitializeComponent();

			// In the designer, everything below is skipped: the map manager, user-data
			// repositories, access rights and event wiring.
			if (DesignMode) return;

			googleMap = new GBGoogleMapManager(dbConnector);
			AdresseUserdaten.InitRepositories(dbConnector);
			AdresseUserdaten.DbConnector = dbConnector;

			new PropertyGridControlDeactiviereSort(propertyGridControlXRechnung);

			googleDropDownButton1.HideRouteMitKoordinate();

			DockManager = dockManager;
			ConfigureDockManager.Configure(DockManager);

			// Lazy, so the TabLogger is first built when SetSelect calls tabLogger.Value.Log().
			tabLogger = new(() =>
			{
				return new TabLogger(Logger, tab, () =>
				{
					return TrimbleAnalyticsGroupName;
				});
			});

			((GBComboBoxAdresse)AuswahlComboBox).ForceNurLaufendeEinträge = null;   // Fall: Am Adresszusatz ist gibt, soll alles angezeigt werden auch wenn historische Adresse

			// Init.
			new TextEditIbanInitializer(textEditKontoNummer);
			AttachEditorWrapper();
			Init();
			CreatePageSelectionDictionary();
			dockManager.Controller = GEObüroMain.gbform.dockingController;

			// Each tab page is hidden when its access right does not allow opening it. The
			// Gemarkung page is also hidden in Ing mode, and the Umsätze page when the user may
			// not see monetary amounts.
			if (GEObüroMain.getZugriffsRecht("Adresse_Extras", true).Aufrufen.Erlaubt == false)
			{
				Extras.Visibility = LayoutVisibility.Never;
			}
			if (GEObüroMain.getZugriffsRecht("Adresse_AuftragAdresse", true).Aufrufen.Erlaubt == false)
			{
				AuftragAdresse.Visibility = LayoutVisibility.Never;
			}
			if (GEObüroMain.getZugriffsRecht("Adresse_AdresseAdressliste", true).Aufrufen.Erlaubt == false)
			{
				AdresseAdressliste.Visibility = LayoutVisibility.Never;
			}
			if (!GEObüroMain.getZugriffsRecht("Adresse_AuftragGemarkung", true).Aufrufen.Erlaubt || isIngModus)
			{
				AuftragGemarkung.Visibility = LayoutVisibility.Never;
			}
			if (!GEObüroMain.getZugriffsRecht("Adresse_Umsätze", true).Aufrufen.Erlaubt || GEObüroMain.meineRechte.Keine_Geldbeträge)
			{
				Umsätze.Visibility = LayoutVisibility.Never;
			}
			tab.SelectedTabPage = Adresse;
			zugriffsrechtAdresse = GEObüroMain.getZugriffsRecht(ClipboardTableName, true);
			// Anonymizing needs both the save right and the delete right on the address table.
			simpleButtonAnonymisieren.Enabled = zugriffsrechtAdresse.Speichern.Erlaubt && zugriffsrechtAdresse.Löschen.Erlaubt;
			// The archive checkbox needs the BSARCH module license and is disabled when the user's
			// Archivstatus right flag is set.
			Archiviert.Enabled = GEObüroMain.LizenzManager.Module.BSARCH && !GEObüroMain.meineRechte.Archivstatus;
			buttonTelefonbuchSuche.Image = Icons16.Telephone_Green_16x16;
			simpleButtonAnonymisieren.Image = Icons16.User_Permission_16x16;

			// Konto und BLZ
			textEditKontoNummer.TextChanged += (sender, e) =>
			{
				SetKontoControls();
			};

			textEditKontoNummer.Leave += TextEditKontoNummer_Leave_SetBlz;

			editorWrapperControlBlz.Edit.KeyDown += (sender, e) =>
			{
				SetKontoControls();
			};

			buttonIban.Click += (sender, e) =>
			{
				textEditKontoNummer.Text = GetIban();
				// The generated IBAN is written through the first data binding right away, so
				// GetKontoNr and IsKontonummer read it from the row when SetKontoControls
				// recomputes.
				textEditKontoNummer.DataBindings[0].WriteValue();
				SetKontoControls();
			};
			simpleButtonAnonymisieren.Click += (sender, e) =>
			{
				if (communicator.Question("Adresse anonymisieren", "Durch die Anonymisierung dieser Adresse gehen alle personenbezogenen Daten (Anschrift, Geburtstag, etc.) verloren.\nBitte speichern Sie im Anschluss den Dialog, um die Anonymisierung zu übernehemen.\nMöchten Sie fortfahren?"))
				{
					AnonymizeAdresse();
				}
			};

			// Detaching before attaching keeps any earlier subscription from firing the handler
			// twice.
			tab.SelectedPageChanging -= Tab_SelectedPageChanging;
			tab.SelectedPageChanging += Tab_SelectedPageChanging;

			tab.SelectedPageChanged -= tab_SelectedIndexChanged;
			tab.SelectedPageChanged += tab_SelectedIndexChanged;

			NamensZusatzCommands namensZusatzCommands = new();
			new EditorButtonCommandInitializer(buttonEditNachname.Properties, buttonEditNachname.Properties.Buttons[0], namensZusatzCommands.NachnameCommand);
			new EditorButtonCommandInitializer(buttonEditNachname2.Properties, buttonEditNachname2.Properties.Buttons[0], namensZusatzCommands.NachnameCommand);

			new LayoutAutoResetInitializer(layoutControl1);
			new LayoutAutoResetInitializer(layoutControl2);
			new LayoutAutoResetInitializer(layoutControl3);
			new LayoutAutoResetInitializer(layoutControl4);

			new CheckButtonLayoutItemVisibilityInitializer(checkButtonAnrede, layoutControlItemAnrede);
			new CheckButtonLayoutItemVisibilityInitializer(checkButtonFirma, layoutControlItemFirma);
			new CheckButtonLayoutItemVisibilityInitializer(checkButtonPerson2, layoutControlGroupPerson2);
			new CheckButtonLayoutItemVisibilityInitializer(checkButtonFunktion, layoutControlItemFunktion);
			new CheckButtonLayoutItemVisibilityInitializer(checkButtonLand, layoutControlGroupLand);
			new CheckButtonLayoutItemVisibilityInitializer(checkButtonPostfach, layoutControlGroupPostfach);
			new AbteilungsZusatzSwitcherInitializer(layoutControlItemFirma, layoutControlItemZusatz, layoutControlItemAbteilung, checkButtonAbteilung, checkButtonFirma);

			textEditAnrede.TextChanged += Anrede_TextChanged;

			textEdiKreditrahmen.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			textEdiKreditrahmen.KeyUp += (_, _) =>
			{
				// Clearing the text stores null as the edit value instead of keeping the previous
				// credit limit.
				if (string.IsNullOrEmpty(textEdiKreditrahmen.Text))
				{
					textEdiKreditrahmen.EditValue = null;
				}
			};

			Notizen.TextbausteinPfad = GEObüroMain.GBEinstellungen;
			new NotizenRtfFontInitializer(Notizen, GEObüroMain.GBEinstellungen.SchriftartNotizen);

			ReadOnlyChanged += (_, _) =>
			{
				setReadOnly();
			};

			controlPathProviderGenerator = new ControlPathProviderGenerator(controlPathProvider1, () => FindForm());
			AdresseUserdaten.SetSpaltenReihenfolge();

			kontaktdatenViewModel = kommunikationListeViewModel;
			kontaktdatenViewModel.StartTelefonbuchsuche = OnStartTelefonbuchsuche;
			buttonTelefonbuchSuche.Command = kontaktdatenViewModel.StartTelefonbuchsucheCommand;
			new GridControlKontaktdatenInitializer(gridViewKontaktdaten, gridControlKontaktdaten, popupMenu1, dragDropEventsKontaktdaten, kontaktdatenViewModel, autoGridColumnInitializerKommunikation);
			new PopUpMenuKontaktdatenInitializer(popupMenu1, gridViewKontaktdaten, DefiniereKontaktdatenAlsStandard);
		}

		private void DefiniereKontaktdatenAlsStandard()
		{
			// Stores the grid's current type order as the default contact types. Nothing changes
			// when the view model has no table yet.
			var kontaktdaten = kontaktdatenViewModel.KommunikationDataTable;

			if (kontaktdaten != null)
			{
				AktualisiereDefaultKontaktdatenTypen(kontaktdaten);
			}

		}

		private void AktualisiereDefaultKontaktdatenTypen(System.Data.DataTable table)
		{
			// The open cell editor is closed first, so a pending edit of Typ or Sortierung is in
			// the table before it is read.
			CloseKontaktdatenEditor();
			var kontaktdatenTypenInGridOrder = GetKontaktdatenTypenInGridOrder(table);
			defaultKontaktdatenTypen = ConvertToNullIfEmpty(kontaktdatenTypenInGridOrder);
		}

		private void CloseKontaktdatenEditor()
		{
			gridViewKontaktdaten.CloseEditor();
		}

		private int[] GetKontaktdatenTypenInGridOrder(System.Data.DataTable table)
		{
			// Rows are sorted by Sortierung. Rows whose Typ is not a defined Kommunikationstyp,
			// including DBNull, are dropped. Example: (Sortierung 2, Typ 3), (1, Typ 1), (3,
			// DBNull) gives [1, 3], assuming 1 and 3 are defined.
			return table.Select(string.Empty, "Sortierung ASC")
				.Where(IsKontaktdatenTypDefined).Select(GetKontaktdatenTyp).ToArray();

		}

		private bool IsKontaktdatenTypDefined(System.Data.DataRow row)
		{
			return row["Typ"] is int typ && Enum.IsDefined(typeof(Kommunikationstyp), typ);
		}

		private int GetKontaktdatenTyp(System.Data.DataRow row)
		{
			return (int)row["Typ"];
		}

		private int[] ConvertToNullIfEmpty(int[] typen)
		{
			// An empty result becomes null instead of an empty array.
			if (typen.Length == 0) return null;

			return typen;
		}
		#endregion Constructors

		#region Overrides on Base Events

		protected override void BeforeNeu(FormDetail f)
		{
			base.BeforeNeu(f);
			WorkaroundThemeChange();
		}

		private void WorkaroundThemeChange()
		{
			// Moves focus to the letter-salutation memo after the base preparation for a new
			// record.
			memoEditBriefanrede.Focus();
		}

		#endregion Overrides on Base Events

		#region TabControl

		private void Tab_SelectedPageChanging(object sender, LayoutTabPageChangingEventArgs e)
		{
			// No save attempt is made when another handler already cancelled or the current
			// element is new. Otherwise pending changes are saved through FormDetail, and a
			// CancelException from that save keeps the current page.
			if (e.Cancel || IsCurrentElementNew())
				return;

			try
			{
				var args = new CancelEventArgs();
				FormDetail.TryToSaveChangesByFormDetail(ParentForm, args);
			}
			catch (Core.Exceptions.CancelException)
			{
				e.Cancel = true;
			}
		}

		private void CreatePageSelectionDictionary()
		{
			// The map is built once. Each entry lazily creates the list control for its tab page
			// when that page is selected.
			if (dictPageSelection != null) return;

			dictPageSelection = new Dictionary<object, Action>() {
				{AdresseAdressliste,() =>{OnGridListPageIsSelected<GBAdresseAdressliste, MultiObjektViewModel>(createAdressliste);}},
				{Vorgang,() =>{OnGridListPageIsSelected<GBVorgangsliste, VorgangsViewModel>(createVorgangsliste);}},
				{AuftragGemarkung,() =>{OnGridListPageIsSelected<GBGemarkungsliste, GemarkungsViewModel>(createGemarkungsliste);}},
				{Umsätze,() => { OnGridListPageIsSelected<GBUmsätze, UmsätzeViewModel>(createUmsätze); }},
				{AuftragAdresse,() => { OnGridListPageIsSelected<GBAdresseAuftrag, AuftragAdresseViewModel>(createAdresseAuftrag);}}
			};
		}

		#endregion TabControl

		#region Konto BLZ

		private void TextEditKontoNummer_Leave_SetBlz(object sender, EventArgs e)
		{
			TrySetBicFromIban();
		}

		/// <summary>
		/// Sets the BIC based on the IBAN if it exists and won't throw exceptions.
		/// </summary>
		private void TrySetBicFromIban()
		{
			// Nothing happens for an empty IBAN. The BLZ is extracted first, but it is applied
			// only after validation passes. Any exception is shown as an error message instead of
			// being rethrown.
			string iban = GetIbanEditValue();

			if (string.IsNullOrEmpty(iban))
			{
				return;
			}

			try
			{
				var blz = GetBlzFromIban(iban);
				ValidateIban(iban);
				SetBlz(blz);
			}
			catch (Exception ex)
			{
				CoreFactory.CreateUserCommunicator(this).Error("Iban", ex.Message, ex);
			}
		}

		private string GetIbanEditValue()
		{
			string iban = textEditKontoNummer.EditValue as string;

			if (iban != null)
			{
				iban = RemovePlaceHolderAndLiteral(iban);
			}

			return iban;
		}

		private string RemovePlaceHolderAndLiteral(string iban)
		{
			// Strips the mask's placeholder character and spaces. With the placeholder '_', "DE12
			// 3456 ____" becomes "DE123456".
			iban = iban.Replace(textEditKontoNummer.Properties.Mask.PlaceHolder.ToString(), "").Replace(" ", "");
			return iban;
		}

		private void SetBlz(int? blz)
		{
			// The BLZ is applied only when the lookup's underlying table has a row with that ID.
			// Otherwise the current bank selection is kept.
			if (blz == null) return;

			var bankverbindung = (LookUpEditBase)editorWrapperControlBlz.Edit;

			var exists = (bankverbindung.Properties.DataSource as System.Data.DataView).Table.Select($"[ID]={blz}").Length != 0;

			if (exists)
			{
				bankverbindung.EditValue = blz;
			}
		}

		private void ValidateIban(string iban)
		{
			if (IsValidIban(iban) == false)
			{
				throw new Exception("Die eingegebene IBAN ist ungültig. Bitte überprüfen sie ihre Eingabe");
			}

		}

		private bool IsValidIban(string iban)
		{
			return Subsembly.Sepa.SepaIBAN.IsValid(iban);
		}

		private void AnonymizeAdresse()
		{
			// Works only on the first row of the main table. The listed columns are set to DBNull,
			// while the not-null columns get placeholder text, "00000", timestamps and the current
			// user.
			var row = ds.Tables[0].Rows[0];
			new List<string>
				{"Kurzname",
				"Anrede",
				"Name1",
				"Name2",
				"Name3",
				"Name4",
				"Name5",
				"Strasse",
				"Kundennummer",
				"Briefanrede",
				"GebDatum",
				"GebName",
				"GebOrt",
				"Bemerkung",
				"Postfach",
				"PostfachPLZ",
				"PostfachOrt",
				"Kreditrahmen",
				"#Funktion",
				"Notizen",
				"#BLZ",
				"Kontonr",
				"#PAnrede",
				"#Titel",
				"Vorname",
				"Nachname",
				"#PAnrede#PAnrede2",
				"#Titel#Titel2",
				"Vorname2",
				"Nachname2",
				"Abteilung",
				"Hausnr",
				"#Land",
				"#Bundesland",
				"AnredeAlt",
				"SEPASignature",
				"B2B",
				"#Stundensatz"
				}.ForEach(column => row[column] = System.DBNull.Value);

			//not null columns
			row["Firma"] = "ANONYMISIERT";
			// These values satisfy the not-null columns, so the anonymized row can still be saved.
			row["PLZ"] = "00000";
			row["Ort"] = "ANONYMISIERT";
			row["Datum_geändert"] = DateTime.Now;
			row["Datum_anonymisiert"] = DateTime.Now;
			row["#Benutzer_#anonymisiert"] = GBForm.UserID;

			// delete Contact
			Command.Execute(kontaktdatenViewModel.AnonymizeDatenCommand);

			// delete userdaten
			foreach (System.Data.DataRow rowToDelete in AdresseUserdaten.DataSet.Tables[0].Rows)
			{
				// The user-data rows are only marked for deletion. Like the other changes, they
				// reach the database only when the dialog is saved.
				rowToDelete.Delete();
			}

			// Visibility is refreshed, and the Vorgang page stays hidden for the anonymized
			// address.
			SetVisibility();
			tab.TabPages.FindByName("Vorgang").Visibility = LayoutVisibility.Never;
		}

		protected override void BindControls()
		{
			base.BindControls();
			var table = ds.Tables[0];
			// Binds the editors to the main table and applies the column lengths as maximum input
			// lengths.
			BindControlsTo(table);
			SetMaxLength(table.Columns);
		}

		#endregion Konto BLZ

		#region ISettingItemGenerator Members

		public IDictionary<string, Core.Contracts.Settings.ISettingsItem> Generate()
		{
			// Registers the control itself, the user-data controls and the dauernd panel, then
			// returns the settings items for every registered path.
			AddSettingsControlToPathProvider(this, "Stammdaten");
			AddUserdatenSettings();
			AddSettingsControlToPathProvider(dauernd, dauernd.Name);
			return controlPathProviderGenerator.Generate();
		}

		#endregion ISettingItemGenerator Members

		private void AddUserdatenSettings()
		{
			// Fixed path prefix. Each child control of the user-data panel is registered under
			// this prefix plus its own Name.
			string name = "Adresse.ObjektAdresse.tab.Adresse.panel1.panel2.panelContainer1.dockPanelAdresseUserdaten.controlContainer4.AdresseUserdaten.panel.";
			foreach (Control control in AdresseUserdaten.Controls[0].Controls)
			{
				var completeName = name + control.Name;
				AddSettingsControlToPathProvider(control, completeName);
			}
		}

		private void AddSettingsControlToPathProvider(Control control, string name)
		{
			// Only controls that implement ISettings are added. A name that is already registered
			// is skipped, so repeated calls to Generate do not add duplicates.
			if (control is Core.Contracts.Settings.ISettings && controlPathProvider1.ControlIdentifier.ContainsValue(name) == false)
				controlPathProvider1.Add(control, name);
		}

		private void SetKontoControls()
		{
			// The IBAN button is enabled only when the text is a plain account number and a BLZ is
			// known. The bank lookup shows BLZ numbers for an account number and BICs otherwise.
			buttonIban.Enabled = IsKontonummer() && ExistBlz();
			((LookUpEditBase)editorWrapperControlBlz.Edit).Properties.DisplayMember = (IsKontonummer() ? "BLZ" : "BIC");
		}

		/// <summary>
		/// Tries to Get the Blz from the Iban.
		/// </summary>
		private int? GetBlzFromIban(string iban)
		{
			// Requires at least 12 characters and a non-digit first character (a country code).
			// The eight characters after the four-character prefix are parsed:
			// "DE00123456780000000000" gives 12345678. A plain account number or a non-numeric
			// segment gives null.
			if (iban?.Length >= 12 && char.IsDigit(iban[0]) == false && int.TryParse(iban.Substring(4, 8), out int blz))
			{
				return blz;
			}

			return null;
		}

		/// <summary>
		/// Checks if the BLZ exists.
		/// </summary>
		private bool ExistBlz()
		{
			return GetBlz() != null;
		}

		private int? GetBlz()
		{
			// While the BLZ editor has focus, its live edit value is used. Otherwise the bound
			// "#Blz" value in the row is used.
			if (editorWrapperControlBlz.Edit.Focused == false)
				return GetValue("#Blz") as int?;
			else return editorWrapperControlBlz.Edit.EditValue as int?;
		}

		private string GetIban()
		{
			// A missing BLZ becomes an empty string through ToString on the null int?.
			return kontonummerConverter.ConvertToIban(GetKontoNr(), GetBlz().ToString());
		}

		private object GetValue(string name)
		{
			// Returns null when there is no DataSet, no table or no row, so callers see the same
			// result as for an empty field.
			if (DataSet != null && DataSet.Tables.Count > 0 && DataSet.Tables[0].Rows.Count > 0)
			{
				return DataSet.Tables[0].Rows[0][name];
			}
			return null;
		}

		private bool IsKontonummer()
		{
			string konto = GetKontoNr();
			return kontonummerConverter.IsKontonummer(konto);
		}

		private string GetKontoNr()
		{
			// While the account field is being edited, its unsaved text is used. Otherwise the
			// bound "Kontonr" value is used.
			if (textEditKontoNummer.IsEditorActive)
			{
				return textEditKontoNummer.Text;
			}
			else
			{
				return GetValue("Kontonr") as string;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (!disposed)
			{
				if (disposing)
				{
					if (context != null)
					{
						// The adapter reference is cleared together with the context it was taken
						// from.
						repositoryAdapter = null;
						context.Dispose();
						context = null;
					}

					if (components != null)
						components.Dispose();

					dockPanelKeyboardNavigator1.Dispose();
					disposed = true;
				}
			}
		}
		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();

			if (DesignMode) return;

			Notizen.PlainTextOnly = GEObüroMain.GBEinstellungen.SaveNotizenAsPlainText;

			var f = FormDetail;
			// The selection combo, label and panel of the hosting FormDetail all accept file-copy
			// drag and drop.
			aktiviereFileCopyDragDrop(f.AuswahlCombo);
			aktiviereFileCopyDragDrop(f.AuswahlLabel);
			aktiviereFileCopyDragDrop(f.AuswahlPanel);
			f.SettingsController.SettingItemProvider.Add(gridControlKontaktdaten, "89670872-5176-43E8-8F5C-2BD084BD3FC3", "Kontaktdaten");

			SetLayoutItemVisible(layoutControlItemKurzname, GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBAdresse"));
			SetVorlageVisible(false);
			SetLayoutItemVisible(layoutControlItemFirma, false);
			f.Activated += (sender, e) =>
			{
				// The repository cache is invalidated each time the hosting form is activated, so
				// lookups are reloaded after work elsewhere.
				repositoryAdapter.Invalidate();
			};
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (Visible && !DesignMode)
			{
				this.navigator.Focus();
			}
		}

		public override void OnLöschen()
		{
			// Captured before base.OnLöschen runs, so it holds the ID of the element being
			// deleted.
			löschId = CurrentElem.ElementId;
			base.OnLöschen();
		}

		protected override void Requery()
		{
			// The address tree is reset before the base reloads, so the tree does not keep entries
			// from before the requery.
			adressTree.Reset();
			base.Requery();
		}

		public override void SetSelect(SelectEventArgs e)
		{
			adressTree.SetSelect(e);
			SetZusammenfassung();
			SetIdsInViewModel(e);

			AdresseAdressliste.Enabled = true;
			AuftragAdresse.Enabled = true;
			AuftragGemarkung.Enabled = true;
			Vorgang.Enabled = true;

			if (GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)
			{
				// With the Mitarbeiteradressen_sperren right, employee addresses are filtered out
				// of the load, so such an address gives no row.
				_where = "ID not in (select #Adresse from GBMitarbeiter)";
			}

			repositoryAdapter.LoadData();

			base.SetSelect(e);
			var table = ds.Tables[0];

			// ReadOnly is only ever turned on here: an anonymized row makes the control read-only,
			// and an existing read-only state is kept.
			ReadOnly |= table.Rows.Count > 0 && (bool)table.Rows[0]["anonym"];

			// The message is shown only for an existing ID ("-1" is a new record) that yields no
			// row while the employee filter is active.
			if (GEObüroMain.meineRechte.Mitarbeiteradressen_sperren && table.Rows.Count == 0 && e.ElementId != "-1")
			{
				InfoMessage(ml.ml_string(1939,"Keine Zugriffsrechte für diese Adresse"));
			}

			table.Columns["#Land"].DefaultValue = DefaultLandId;
			table.Columns["#Bundesland"].DefaultValue = DefaultBundeslandId;
			// For a new record (Id -1) or a found row, the control on each tab page is reset. The
			// selected page index is restored afterwards, and the page handler is re-run so the
			// current page shows the new address. With no row, the current element is cleared.
			if (e.Id == -1 || table.Rows.Count > 0)
			{
				int selectedTabPageIndex = tab.SelectedTabPageIndex;
				AdresseUserdaten.SetSelect(e);
				SetIdsInViewModel(e);
				foreach (LayoutControlGroup page in tab.TabPages)
				{
					if (page.Items.Count == 0) continue;
					var control = FirstControlFrom(page) as GBControl;

					if (control != null)
						control.Reset();
				}
				tab.SelectedTabPageIndex = selectedTabPageIndex;
				tab_SelectedIndexChanged(null, null);
				SetInfo();
			}
			else
			{
				_currentelem = null;
			}

			SetVisibility();
			ds.Tables[0].ColumnChanged -= GBAdresse_ColumnChanged;				// nicht bestätigte Fehlermeldungen verursachen hier eine Endlosschleife
			ds.Tables[0].ColumnChanged += GBAdresse_ColumnChanged;
			setBriefanrede();												// ist in den allermeisten FÃ¤llen gleich, wird aber im Spezialfall abgeÃ„ndert.
			SetKontoControls();

			if (controller.Adresse == null)
				controller.SetBindingManager(Bm);

			tabLogger.Value.Log();

			// The contact grid is reloaded for the parsed address ID after the view model is given
			// that ID.
			int id = int.Parse(e.ElementId);
			SetKontaktdatenAdresseID(id);
			Command.Execute(kontaktdatenViewModel.LoadCommand);
			gridControlKontaktdaten.DataSource = kontaktdatenViewModel.KommunikationDataTable;
		}

		private void SetKontaktdatenAdresseID(int id)
		{
			kontaktdatenViewModel.AdresseID = id;
		}

		private void SetIdsInViewModel(SelectEventArgs e)
		{
			var currentIds = Data.IdConverter.ConvertToIntArray(e.ElementId);

			// With the summary active, the sub-IDs from the address tree are added to the view
			// model's IDs: ID 5 with sub-IDs 7 and 9 gives [5, 7, 9]. Without it, only the
			// selected IDs are used.
			if (IsZusammenfassungAktiv)
			{
				List<int> ids = new();
				ids.AddRange(currentIds);

				var subIds = adressTree.GetSubIDs(e.ElementId);
				ids.AddRange(subIds);

				ViewModel.Ids = ids.ToArray();
			}
			else
			{
				ViewModel.Ids = currentIds;
			}
		}

		protected override DevExpress.XtraLayout.LayoutControlItem GetZusammenfassungsCheckBox()
		{
			return layoutControlItemZusammenfassung;
		}
	}
}

/*
 * Runs the edit view for an incoming invoice: a header form bound to the controller's current
 * item, plus a grid of booking positions fed from the controller's position data source. The
 * constructor builds the controller first, since almost every later step subscribes to it or reads
 * from it. Loading brackets the grid in BeginUpdate/EndUpdate, and field bindings are made only on
 * the first Loaded. Access rights can switch the header and grid to read-only while still allowing
 * saves. Grid and layout settings are exposed to the host through a dictionary with fixed keys.
 */
using Autofac;
using Autofac.Builder;
using DevExpress.Data;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Eingangsrechnung.Data;
using VELVORA.GEObüro.Eingangsrechnung.Forms;
using VELVORA.GEObüro.Eingangsrechnung.Initializer;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using static VELVORA.GEObüro.Parameter;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBEingangsrechnung : ScanObjekt, ISettingItemGenerator, IDetailSettingsView
	{
		/// <summary>
		/// Autofac container built in AttachEditorWrapper for the editor wrappers; disposed and set
		/// to null in Dispose.
		/// </summary>
		Autofac.IContainer context;
		/// <summary>
		/// Same instance as the base Controller property, kept with its concrete type so its
		/// specific members and events can be reached.
		/// </summary>
		private EingangsrechnungsController controller;
		private GBDateTimePicker dateTimePickerRechnungsDatum;
		private GBDateTimePicker dateTimePickerFälligAm;
		private BindingSource eingangsRechnungBindingSource;
		/// <summary>
		/// Resolved once from context and shared by all five editor wrappers through AttachEditor.
		/// </summary>
		GEObüroRepositoryItemAdapter repositoryAdapter;
		private GBButton buttonScanDokument;
		private GBButton buttonDeleteDokument;
		private LayoutControl layoutControl1;
		private TextEdit textEditRechnungsnr;
		private GridControl gridControl1;
		private GridView gridView1;
		private MemoEdit memoEditBemerkung;
		private CheckEdit checkEditLastschrift;
		private TextEdit textEditSkonto;
		private TextEdit textEditBelegnummer;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlKostenstelle;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlLieferant;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem3;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private LayoutControlItem layoutControlItem7;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem8;
		private LayoutControlItem layoutControlItem10;
		private LayoutControlItem layoutControlItem11;
		private LayoutControlItem layoutControlItem12;
		private LayoutControlItem layoutControlItem13;
		private LayoutControlItem layoutControlItem14;
		private EmptySpaceItem emptySpaceItem1;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlAuftrag;
		private LayoutControlItem layoutControlItem4;
		private LayoutControlGroup layoutControlGroup2;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlPrüfer;
		private GBDateTimePicker dateTimePickerGeprüftAm;
		private GBDateTimePicker dateTimePickerBezahltAm;
		private GBDateTimePicker dateTimePickerAngewiesenAm;
		private LayoutControlGroup layoutControlGroup4;
		private LayoutControlItem layoutControlItem15;
		private LayoutControlItem layoutControlItem16;
		private LayoutControlItem layoutControlItem17;
		private LayoutControlItem layoutControlItem18;
		private EmptySpaceItem emptySpaceItem3;
		private LayoutControlGroup layoutControlGroup5;
		private GridColumn gridColumnAuftrag;
		private GridColumn gridColumnNebenkostenart;
		private GridColumn gridColumnKonto;
		private GridColumn gridColumnBuchungsart;
		private GridColumn gridColumnUstSatz;
		private GridColumn gridColumnNetto;
		private GridColumn gridColumnUst;
		private GridColumn gridColumnBrutto;
		private GridColumn gridColumnBuchen;
		private LayoutControlGroup layoutControlGroup3;
		private EmptySpaceItem emptySpaceItem2;
		private AutoGridColumnInitializer autoGridColumnInitializer1;
		private GridColumn gridColumnNebenkosten;
		private SimpleButton simpleButtonAddDokument;
		private LayoutControlItem layoutControlItem19;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlDokument;
		private LayoutControlItem layoutControlItem20;
		private LabelControl labelControl1;
		private LayoutControlItem layoutControlItem9;
		private GridColumn gridColumnDatum;
		private GridColumn gridColumnBuchungsBetrag;
		private GridColumn gridColumnBuchungsText;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;
		private DevExpress.XtraLayout.SplitterItem splitterItem2;
		private GridColumn gridColumnNebenkostenText;
		private CheckEdit checkEditDeleteDokument;
		private LayoutControlItem layoutControlItem21;
		private GridColumn gridColumnKostenstelle;
		private DevExpress.XtraLayout.SplitterItem splitterItem3;
		private GridColumn gridColumnUnverändert;
		System.Collections.ArrayList ISettingItemGenerator.ExceptControls => null;
		/// <summary>
		/// Filled once by InitSettings with two fixed GUID keys; Generate hands out this same
		/// dictionary and GetSettingsItem looks names up in it.
		/// </summary>
		private IDictionary<string, ISettingsItem> settingsDict = new Dictionary<string, ISettingsItem>();
		/// <summary>
		/// Order matters: InitController must run before any step that touches controller, and the
		/// Loaded handlers run in the order they are added here. So the bindings and grid data
		/// source from InitDataBinding are set before EndUpdate and before the BezahltAm check.
		/// </summary>
		public GBEingangsrechnung()
		{
			InitializeComponent();
			InitController();
			RegisterKostenkontoFilter();
			// Paired with the EndUpdate on Loaded, so the grid repaints once per load instead of
			// once per change.
			controller.Loading += (_, __) => gridControl1.BeginUpdate();
			InitPolicy();
			new GridControlDeleteRowsByKeyInitializer(gridControl1);
			new GridViewHeaderColorInitializer(gridView1);
			AttachEditorWrapper();
			InitDataBinding();
			InitAutoGrid();
			InitBelegNrAction();
			InitDokumentAction();
			InitSettings();
			InitFields();
			new ValidateNebenkostenInputInitializer(gridView1);
			new EingangsrechnungFileDragDropInitializer(this, controller);
			controller.Loaded += (_, __) => gridControl1.EndUpdate();
			// Re-evaluated on every load; once a payment date is stored the picker stays disabled,
			// e.g. BezahltAm set gives Enabled = false.
			controller.Loaded += (_, __) => dateTimePickerBezahltAm.Enabled = !controller.Item.BezahltAm.HasValue;
			// Both Load handlers remove themselves, so each runs only on the first Load.
			Load += RegisterForSettingsLoad;
			Load += GBEingangsrechnung_Load_BestFit;
		}
		private void GBEingangsrechnung_Load_BestFit(object sender, EventArgs e)
		{
			Load -= GBEingangsrechnung_Load_BestFit;
			layoutControl1.BestFit();
		}
		private void InitPolicy()
		{
			autoGridColumnInitializer1.AutoGridColumnManager.SetPolicyManager(gridView1, controller);
		}
		/// <summary>
		/// Requires the host form to be a GBForm, or the cast throws. After each settings restore,
		/// the new-item row is set again from controller.PositionenReadOnly.
		/// </summary>
		private void RegisterForSettingsLoad(object sender, EventArgs e)
		{
			Load -= RegisterForSettingsLoad;
			((GBForm)FindForm()).SettingsController.Restored += (_, __) => SetNewItemRow();
		}
		/// <summary>
		/// Registers a factory under two names, "GBKonto" and "BaseGBKonto". It wraps the
		/// configurator's existing FindFilter in a KontoFilter limited to KontoTyp.Kostenkonto and
		/// hides three lookup fields.
		/// </summary>
		private void RegisterKostenkontoFilter()
		{
			autoGridColumnInitializer1.AutoGridColumnManager.ContainerBuilder
				.Register(c =>
				{
					var kontoManager = c.Resolve<DefaultLookUpEditConfigurator>();
					kontoManager.FindFilter = new KontoFilter(kontoManager.FindFilter, KontoTyp.Kostenkonto, false, false);
					kontoManager.HiddenFields.AddRange(new[] { "NAME", "#KONTOTYP", "GESPERRT" });
					return kontoManager;
				})
				.Named<IRepositoryItemConfigurator>("GBKonto")
				.Named<IRepositoryItemConfigurator>("BaseGBKonto");
		}
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so this must run only once, as it does from
		/// the constructor.
		/// </summary>
		private void InitSettings()
		{
			layoutControl1.LayoutVersion = "1";
			new LayoutAutoResetInitializer(layoutControl1);
			settingsDict.Add("95A2AD4F-C6C3-488C-BB01-A81865505FC3", new XtraSerializerSettingsItem(gridControl1, "EingangsrechnungsPositionen"));
			settingsDict.Add("008194B6-0C91-4DBD-BDE8-012290F3C903", new XtraSerializerSettingsItem(layoutControl1, "Eingangsrechnungslayout"));
		}
		/// <summary>
		/// The report generator, repository, user communicator, document management and e-invoice
		/// importer all go into one controller. The Firma instance is disposed together with this
		/// control.
		/// </summary>
		private void InitController()
		{
			var rg = new Reports.ReportGenerator(this, new Reports.ReportInfo(this));
			var f = new Firma();
			Disposed += (_, __) => f.Dispose();
			// The parameter object is wrapped in Lazy, so GBForm.GEObüroParameter is read on first
			// use and not during construction.
			var eingangsrechnungsRepository = new EingangsrechnungsRepository(GBDB.Instance, f, new Lazy<IGEObüroParameter>(() => GBForm.GEObüroParameter));
			eingangsrechnungsRepository.Positionen.VerifyBuchungen = GEObüroMain.LizenzManager.Module.BSDOKU;
			// The company id is passed as a delegate, so the controller reads the current Firma.Id
			// each time rather than a value fixed now.
			controller = new EingangsrechnungsController(rg, eingangsrechnungsRepository, CoreFactory.CreateUserCommunicator(this), DokumentenManagement.Instance, () => Firma.Id, new ERechnungEingangsrechnungImporter());
			Controller = controller;
			// Read once at construction; a later change to the FibuVerfahren setting does not
			// reach this instance.
			controller.IsEinnahmenÜberschussVerfahrenActive = GEObüroMain.GBEinstellungen.FibuVerfahren == Contracts.Buchungen.FibuVerfahren.EinnahmenÜberschuss;
			// Reloads after every save unless the save was cancelled by an error, so the form
			// shows the stored state.
			Controller.Saved += (_, __) =>
			{
				if (!controller.SaveCanceledByError)
					Controller.Load();
			};
		}
		/// <summary>
		/// The keys match the grid columns' FieldName values (AuftragsId, KontoId, UstSatz and so
		/// on), so those columns get lookup editors instead of raw ids.
		/// </summary>
		private void InitAutoGrid()
		{
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("AuftragsId", "#Auftrag");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("NebenkostenArtId", "#Nebenkostenart");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("KontoId", "#Konto");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("BuchungsArtId", "#Buchungsart");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("UstSatz", "#UmsatzsteuerEinstellungen");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("KostenstelleId", "#Kostenstelle");
		}
		/// <summary>
		/// When saving is not allowed, the editors are made read-only and a new rights object is
		/// returned. It copies every right except Speichern, which comes from the
		/// "Fälligkeitsliste" rights, and Verschmelzen, which is null. For example, Speichern false
		/// here but true for Fälligkeitsliste gives a savable view whose fields are read-only.
		/// </summary>
		public override IGBZugriffsrecht GetZugriffsrecht()
		{
			var rechte = base.GetZugriffsrecht();
			SetReadonlyForFälligkeitsListe(!rechte.Speichern.Erlaubt);
			if (!rechte.Speichern.Erlaubt)
			{
				var rightsTemplate = GEObüroMain.getZugriffsRecht("Fälligkeitsliste");
				rechte = new GBZugriffsrecht
				{
					Ansicht = { Erlaubt = rechte.Ansicht.Erlaubt },
					Aufrufen = { Erlaubt = rechte.Aufrufen.Erlaubt },
					Drucken = { Erlaubt = rechte.Drucken.Erlaubt },
					Löschen = { Erlaubt = rechte.Löschen.Erlaubt },
					Neu = { Erlaubt = rechte.Neu.Erlaubt },
					Speichern = { Erlaubt = rightsTemplate.Speichern.Erlaubt },
					Verschmelzen = null,
					Name = rechte.Name,
					Caption = rechte.Caption,
					ClassName = rechte.ClassName,
				};
			}
			return rechte;
		}
		/// <summary>
		/// Leaves GeprüftAm, Prüfer and Auftrag alone; SetSelect handles those. textEditRechnungsnr
		/// is set again from controller.RechnungsnummerReadOnly whenever Item changes.
		/// </summary>
		private void SetReadonlyForFälligkeitsListe(bool readonly_)
		{
			controller.NurFälligkeitsListeSpeicherbar = readonly_;
			gridView1.OptionsBehavior.ReadOnly = readonly_;
			dateTimePickerAngewiesenAm.ReadOnly = readonly_;
			dateTimePickerBezahltAm.ReadOnly = readonly_;
			dateTimePickerRechnungsDatum.ReadOnly = readonly_;
			dateTimePickerFälligAm.ReadOnly = readonly_;
			editorWrapperControlKostenstelle.ReadOnly = readonly_;
			editorWrapperControlLieferant.ReadOnly = readonly_;
			textEditRechnungsnr.ReadOnly = readonly_;
			textEditBelegnummer.ReadOnly = readonly_;
			textEditSkonto.ReadOnly = readonly_;
			memoEditBemerkung.ReadOnly = readonly_;
			checkEditLastschrift.ReadOnly = readonly_;
		}
		/// <summary>
		/// The document number is recomputed when the company changes and when focus leaves the
		/// invoice date. The company handler is removed again in Dispose.
		/// </summary>
		private void InitBelegNrAction()
		{
			Firma.FirmaIdSelected += Firma_FirmaIdSelected;
			dateTimePickerRechnungsDatum.Leave += (_, __) =>
			{
				controller.SetBelegNr();
			};
		}
		private void Firma_FirmaIdSelected(int? firmaId)
		{
			controller.SetBelegNr();
		}
		private void InitDokumentAction()
		{
			// Adding documents needs both a configured Vorgangsart for incoming invoices and the
			// BSDOKU module; the document editor's executable state follows the same result.
			simpleButtonAddDokument.Enabled = !GEObüroMain.GBEinstellungen.VorgangsartEingangsrechnung.Equals(GEObüroEinstellungen.Vorgangsart.Empty) && GEObüroMain.LizenzManager.Module.BSDOKU;
			editorWrapperControlDokument.IsExecutable = simpleButtonAddDokument.Enabled;
			controller.ChooseDokumentFile += (_, e) =>
			{
				var dlg = new OpenFileDialog();
				// A cancelled dialog or an empty file name gives null to the controller.
				e.Value = dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.FileName) ? dlg.FileName : null;
			};
			controller.ScanDokumentToFile += (_, e) =>
			{
				// Scanning goes through the inherited scan method, using the scan button as its
				// argument.
				e.Value = scan(buttonScanDokument);
			};
		}
		/// <summary>
		/// Each control builds its own container. Every wrapper shares repositoryAdapter, but
		/// IExecutor is resolved separately for each one.
		/// </summary>
		private void AttachEditorWrapper()
		{
			var containerBuilder = new ContainerBuilder();
			GEObüro.Editors.IoC.Register(containerBuilder, true);
			context = containerBuilder.Build(ContainerBuildOptions.None);
			repositoryAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();
			AttachEditor(editorWrapperControlAuftrag);
			AttachEditor(editorWrapperControlKostenstelle);
			AttachEditor(editorWrapperControlLieferant);
			AttachEditor(editorWrapperControlPrüfer);
			AttachEditor(editorWrapperControlDokument);
		}
		private void AttachEditor(Core.Forms.Editors.EditorWrapperControl control)
		{
			control.Attach(repositoryAdapter, context.Resolve<IExecutor>());
		}
		private void SetNewItemRow()
		{
			// Read-only positions give no new-item row; otherwise it sits at the bottom,
			// overriding the designer default.
			gridView1.OptionsView.NewItemRowPosition = controller.PositionenReadOnly ? NewItemRowPosition.None : NewItemRowPosition.Bottom;
		}
		/// <summary>
		/// The BindingSource is created empty, and only its DataSource is swapped when Item
		/// changes, so bindings made once keep working across loads.
		/// </summary>
		private void InitDataBinding()
		{
			eingangsRechnungBindingSource = new BindingSource();
			controller.PropertyChanged += (_, e) =>
			{
				switch (e.PropertyName)
				{
					case nameof(controller.Item):
						{
							eingangsRechnungBindingSource.DataSource = controller.Item;
							textEditRechnungsnr.ReadOnly = controller.RechnungsnummerReadOnly;
							return;
						}
					// Copies the id to the host form, which must be a FormDetail or the cast
					// throws.
					case nameof(controller.Id):
						{
							((FormDetail)FindForm()).ID = controller.Id.ToString();
							return;
						}
					case nameof(controller.PositionenReadOnly):
						SetNewItemRow();
						return;
				}
			};
			// One-shot handler: it removes itself, so bindings and command buttons are set up on
			// the first load only.
			controller.Loaded += Controller_Loaded_PropertyChangedForDataBinding;
			controller.Loaded += (_, __) => gridControl1.DataSource = controller.DataSourcePositionen;
		}
		void Controller_Loaded_PropertyChangedForDataBinding(object sender, EventArgs e)
		{
			controller.Loaded -= Controller_Loaded_PropertyChangedForDataBinding;
			var binder = new ControlDataBinder(eingangsRechnungBindingSource, "EditValue");
			// The value read is discarded; only the effect of reading Item before the bindings are
			// made counts.
			_ = controller.Item;
			binder.BindTo(dateTimePickerRechnungsDatum, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.RechnungsDatum));
			binder.BindTo(editorWrapperControlLieferant.Edit, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.LieferantId));
			binder.BindTo(textEditRechnungsnr, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.RechnungsNummer));
			binder.BindTo(textEditBelegnummer, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.BelegNr));
			binder.BindTo(memoEditBemerkung, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.Bemerkung));
			binder.BindTo(textEditSkonto, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.Skonto));
			binder.BindTo(checkEditLastschrift, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.Lastschrift));
			binder.BindTo(editorWrapperControlKostenstelle.Edit, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.KostenstelleId));
			binder.BindTo(dateTimePickerFälligAm, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.FälligAm));
			binder.BindTo(dateTimePickerAngewiesenAm, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.AngewiesenAm));
			binder.BindTo(dateTimePickerBezahltAm, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.BezahltAm));
			binder.BindTo(dateTimePickerGeprüftAm, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.GeprüftAm));
			binder.BindTo(editorWrapperControlPrüfer.Edit, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.PrüferId));
			binder.BindTo(editorWrapperControlAuftrag.Edit, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.AuftragsId));
			binder.BindTo(editorWrapperControlDokument.Edit, nameof(VELVORA.GEObüro.Eingangsrechnung.Data.Eingangsrechnung.DokumentId));
			new ButtonCommandInitializer(buttonDeleteDokument, controller.DeleteDokumentCommand);
			new ButtonCommandInitializer(simpleButtonAddDokument, controller.AddDokumentCommand);
			new ButtonCommandInitializer(buttonScanDokument, controller.ScanDokumentCommand);
			// After a document is added, the grid is pointed at controller.DataSourcePositionen
			// again.
			controller.AddDokumentCommand.Executed += (_, __) => gridControl1.DataSource = controller.DataSourcePositionen;
			// Bound to the controller itself, not the item, so the checkbox state survives
			// switching invoices.
			var zw = new ControlDataBinder(controller, "EditValue");
			zw.BindTo(checkEditDeleteDokument, nameof(controller.DeleteDokumentAfterImport));
		}
		/// <summary>
		/// The company handler is removed only when FirmaFilterCombobox is non-null. The container
		/// is set to null after disposal, so a second Dispose call skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (GEObüroMain.gbform.FirmaFilterCombobox != null)
				{
					Firma.FirmaIdSelected -= Firma_FirmaIdSelected;
				}
				if (context != null)
				{
					context.Dispose();
					context = null;
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer setup. Both format rules show Brutto and BuchungsBetrag in blue with a resource
		/// font when Brutto differs from BuchungsBetrag and Brutto is nonzero; for example, 119
		/// against 100 is highlighted, while 0 against 100 is not. Unverändert is a read-only
		/// column.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(GBEingangsrechnung));
			GridFormatRule gridFormatRule1 = new GridFormatRule();
			FormatConditionRuleExpression formatConditionRuleExpression1 = new FormatConditionRuleExpression();
			GridFormatRule gridFormatRule2 = new GridFormatRule();
			FormatConditionRuleExpression formatConditionRuleExpression2 = new FormatConditionRuleExpression();
			this.gridColumnBrutto = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnBuchungsBetrag = new DevExpress.XtraGrid.Columns.GridColumn();
			this.buttonDeleteDokument = new VELVORA.Core.Forms.Controls.GBButton();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.checkEditDeleteDokument = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.editorWrapperControlDokument = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
			this.simpleButtonAddDokument = new DevExpress.XtraEditors.SimpleButton();
			this.editorWrapperControlPrüfer = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
			this.editorWrapperControlAuftrag = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
			this.textEditRechnungsnr = new DevExpress.XtraEditors.TextEdit();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnDatum = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnAuftrag = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnNebenkostenart = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnKonto = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnKostenstelle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnBuchungsart = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUstSatz = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnNebenkosten = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnNetto = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUst = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnBuchen = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnBuchungsText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnNebenkostenText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUnverändert = new DevExpress.XtraGrid.Columns.GridColumn();
			this.buttonScanDokument = new VELVORA.Core.Forms.Controls.GBButton();
			this.memoEditBemerkung = new DevExpress.XtraEditors.MemoEdit();
			this.checkEditLastschrift = new DevExpress.XtraEditors.CheckEdit();
			this.textEditSkonto = new DevExpress.XtraEditors.TextEdit();
			this.textEditBelegnummer = new DevExpress.XtraEditors.TextEdit();
			this.editorWrapperControlKostenstelle = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
			this.editorWrapperControlLieferant = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
			this.dateTimePickerGeprüftAm = new VELVORA.Core.Forms.GBDateTimePicker();
			this.dateTimePickerBezahltAm = new VELVORA.Core.Forms.GBDateTimePicker();
			this.dateTimePickerAngewiesenAm = new VELVORA.Core.Forms.GBDateTimePicker();
			this.dateTimePickerFälligAm = new VELVORA.Core.Forms.GBDateTimePicker();
			this.dateTimePickerRechnungsDatum = new VELVORA.Core.Forms.GBDateTimePicker();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
			this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
			this.splitterItem3 = new DevExpress.XtraLayout.SplitterItem();
			this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDeleteDokument.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditRechnungsnr.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEditBemerkung.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditLastschrift.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditSkonto.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditBelegnummer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem3)).BeginInit();
			this.SuspendLayout();
			// 
			// gridColumnBrutto
			// 
			resources.ApplyResources(this.gridColumnBrutto, "gridColumnBrutto");
			this.gridColumnBrutto.FieldName = "Brutto";
			this.gridColumnBrutto.Name = "gridColumnBrutto";
			this.gridColumnBrutto.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnBrutto.Summary"))), resources.GetString("gridColumnBrutto.Summary1"), resources.GetString("gridColumnBrutto.Summary2"))});
			// 
			// gridColumnBuchungsBetrag
			// 
			resources.ApplyResources(this.gridColumnBuchungsBetrag, "gridColumnBuchungsBetrag");
			this.gridColumnBuchungsBetrag.FieldName = "BuchungsBetrag";
			this.gridColumnBuchungsBetrag.Name = "gridColumnBuchungsBetrag";
			this.gridColumnBuchungsBetrag.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnBuchungsBetrag.Summary"))), resources.GetString("gridColumnBuchungsBetrag.Summary1"), resources.GetString("gridColumnBuchungsBetrag.Summary2"))});
            // 
            // buttonDeleteDokument
            // 
            resources.ApplyResources(this.buttonDeleteDokument, "buttonDeleteDokument");
			this.buttonDeleteDokument.Appearance.Options.UseTextOptions = true;
			this.buttonDeleteDokument.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.buttonDeleteDokument.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.buttonDeleteDokument.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteDokument.ImageOptions.Image")));
            this.buttonDeleteDokument.Name = "buttonDeleteDokument";
			this.buttonDeleteDokument.StyleController = this.layoutControl1;
			this.buttonDeleteDokument.UseVisualStyleBackColor = false;
			// 
			// layoutControl1
			// 
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.checkEditDeleteDokument);
			this.layoutControl1.Controls.Add(this.labelControl1);
			this.layoutControl1.Controls.Add(this.editorWrapperControlDokument);
			this.layoutControl1.Controls.Add(this.simpleButtonAddDokument);
			this.layoutControl1.Controls.Add(this.editorWrapperControlPrüfer);
			this.layoutControl1.Controls.Add(this.editorWrapperControlAuftrag);
			this.layoutControl1.Controls.Add(this.textEditRechnungsnr);
			this.layoutControl1.Controls.Add(this.buttonDeleteDokument);
			this.layoutControl1.Controls.Add(this.gridControl1);
			this.layoutControl1.Controls.Add(this.buttonScanDokument);
			this.layoutControl1.Controls.Add(this.memoEditBemerkung);
			this.layoutControl1.Controls.Add(this.checkEditLastschrift);
			this.layoutControl1.Controls.Add(this.textEditSkonto);
			this.layoutControl1.Controls.Add(this.textEditBelegnummer);
			this.layoutControl1.Controls.Add(this.editorWrapperControlKostenstelle);
			this.layoutControl1.Controls.Add(this.editorWrapperControlLieferant);
			this.layoutControl1.Controls.Add(this.dateTimePickerGeprüftAm);
			this.layoutControl1.Controls.Add(this.dateTimePickerBezahltAm);
			this.layoutControl1.Controls.Add(this.dateTimePickerAngewiesenAm);
			this.layoutControl1.Controls.Add(this.dateTimePickerFälligAm);
			this.layoutControl1.Controls.Add(this.dateTimePickerRechnungsDatum);
            this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1816, 219, 733, 611);
			this.layoutControl1.OptionsFocus.AllowFocusControlOnLabelClick = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			// 
			// checkEditDeleteDokument
			// 
			this.checkEditDeleteDokument.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkEditDeleteDokument, "checkEditDeleteDokument");
			this.checkEditDeleteDokument.Name = "checkEditDeleteDokument";
			this.checkEditDeleteDokument.Properties.Caption = resources.GetString("checkEditDeleteDokument.Properties.Caption");
			this.checkEditDeleteDokument.StyleController = this.layoutControl1;
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.labelControl1.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
			this.labelControl1.StyleController = this.layoutControl1;
			// 
			// editorWrapperControlDokument
			// 
			resources.ApplyResources(this.editorWrapperControlDokument, "editorWrapperControlDokument");
            this.editorWrapperControlDokument.Name = "editorWrapperControlDokument";
			this.editorWrapperControlDokument.ResolveName = "GBDokument";
			// 
			// simpleButtonAddDokument
			// 
			resources.ApplyResources(this.simpleButtonAddDokument, "simpleButtonAddDokument");
            this.simpleButtonAddDokument.Name = "simpleButtonAddDokument";
			this.simpleButtonAddDokument.StyleController = this.layoutControl1;
			// 
			// editorWrapperControlPrüfer
			// 
			resources.ApplyResources(this.editorWrapperControlPrüfer, "editorWrapperControlPrüfer");
            this.editorWrapperControlPrüfer.Name = "editorWrapperControlPrüfer";
			this.editorWrapperControlPrüfer.ResolveName = "GBBenutzer";
			// 
			// editorWrapperControlAuftrag
			// 
			resources.ApplyResources(this.editorWrapperControlAuftrag, "editorWrapperControlAuftrag");
            this.editorWrapperControlAuftrag.Name = "editorWrapperControlAuftrag";
			this.editorWrapperControlAuftrag.ResolveName = "GBAuftrag";
			// 
			// textEditRechnungsnr
			// 
			resources.ApplyResources(this.textEditRechnungsnr, "textEditRechnungsnr");
            this.textEditRechnungsnr.Name = "textEditRechnungsnr";
			this.textEditRechnungsnr.StyleController = this.layoutControl1;
			// 
			// gridControl1
			// 
			resources.ApplyResources(this.gridControl1, "gridControl1");
			this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDatum,
            this.gridColumnAuftrag,
            this.gridColumnNebenkostenart,
            this.gridColumnKonto,
            this.gridColumnKostenstelle,
            this.gridColumnBuchungsart,
            this.gridColumnUstSatz,
            this.gridColumnNebenkosten,
            this.gridColumnNetto,
            this.gridColumnUst,
            this.gridColumnBrutto,
            this.gridColumnBuchungsBetrag,
            this.gridColumnBuchen,
            this.gridColumnBuchungsText,
            this.gridColumnNebenkostenText,
            this.gridColumnUnverändert});
			gridFormatRule1.Column = this.gridColumnBrutto;
			gridFormatRule1.Description = null;
			gridFormatRule1.Name = "Format0";
			formatConditionRuleExpression1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
			formatConditionRuleExpression1.Appearance.ForeColor = System.Drawing.Color.Blue;
			formatConditionRuleExpression1.Appearance.Options.UseFont = true;
			formatConditionRuleExpression1.Appearance.Options.UseForeColor = true;
			formatConditionRuleExpression1.Expression = "[Brutto] <> [BuchungsBetrag] And [Brutto] != 0";
			formatConditionRuleExpression1.PredefinedName = "Red Bold Text";
			gridFormatRule1.Rule = formatConditionRuleExpression1;
			gridFormatRule2.Column = this.gridColumnBuchungsBetrag;
			gridFormatRule2.Description = null;
			gridFormatRule2.Name = "Format1";
			formatConditionRuleExpression2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
			formatConditionRuleExpression2.Appearance.ForeColor = System.Drawing.Color.Blue;
			formatConditionRuleExpression2.Appearance.Options.UseFont = true;
			formatConditionRuleExpression2.Appearance.Options.UseForeColor = true;
			formatConditionRuleExpression2.Expression = "[Brutto] <> [BuchungsBetrag] And [Brutto] <> 0";
			gridFormatRule2.Rule = formatConditionRuleExpression2;
            this.gridView1.FormatRules.Add(gridFormatRule1);
            this.gridView1.FormatRules.Add(gridFormatRule2);
			this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
			this.gridView1.OptionsLayout.LayoutVersion = "1";
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridView1.OptionsView.ShowFooter = true;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// gridColumnDatum
			// 
			resources.ApplyResources(this.gridColumnDatum, "gridColumnDatum");
			this.gridColumnDatum.FieldName = "Datum";
			this.gridColumnDatum.Name = "gridColumnDatum";
			// 
			// gridColumnAuftrag
			// 
			this.gridColumnAuftrag.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumnAuftrag.AppearanceHeader.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumnAuftrag.AppearanceHeader.BackColor2")));
			this.gridColumnAuftrag.AppearanceHeader.Options.UseBackColor = true;
			resources.ApplyResources(this.gridColumnAuftrag, "gridColumnAuftrag");
			this.gridColumnAuftrag.FieldName = "AuftragsId";
			this.gridColumnAuftrag.Name = "gridColumnAuftrag";
			// 
			// gridColumnNebenkostenart
			// 
			this.gridColumnNebenkostenart.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumnNebenkostenart.AppearanceHeader.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumnNebenkostenart.AppearanceHeader.BackColor2")));
			this.gridColumnNebenkostenart.AppearanceHeader.Options.UseBackColor = true;
			resources.ApplyResources(this.gridColumnNebenkostenart, "gridColumnNebenkostenart");
			this.gridColumnNebenkostenart.FieldName = "NebenkostenArtId";
			this.gridColumnNebenkostenart.Name = "gridColumnNebenkostenart";
			// 
			// gridColumnKonto
			// 
			resources.ApplyResources(this.gridColumnKonto, "gridColumnKonto");
			this.gridColumnKonto.FieldName = "KontoId";
			this.gridColumnKonto.Name = "gridColumnKonto";
			// 
			// gridColumnKostenstelle
			// 
			resources.ApplyResources(this.gridColumnKostenstelle, "gridColumnKostenstelle");
			this.gridColumnKostenstelle.FieldName = "KostenstelleId";
			this.gridColumnKostenstelle.Name = "gridColumnKostenstelle";
			// 
			// gridColumnBuchungsart
			// 
			resources.ApplyResources(this.gridColumnBuchungsart, "gridColumnBuchungsart");
			this.gridColumnBuchungsart.FieldName = "BuchungsArtId";
			this.gridColumnBuchungsart.Name = "gridColumnBuchungsart";
			// 
			// gridColumnUstSatz
			// 
			this.gridColumnUstSatz.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumnUstSatz.AppearanceHeader.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumnUstSatz.AppearanceHeader.BackColor2")));
			this.gridColumnUstSatz.AppearanceHeader.Options.UseBackColor = true;
			resources.ApplyResources(this.gridColumnUstSatz, "gridColumnUstSatz");
			this.gridColumnUstSatz.FieldName = "UstSatz";
			this.gridColumnUstSatz.Name = "gridColumnUstSatz";
			// 
			// gridColumnNebenkosten
			// 
			this.gridColumnNebenkosten.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumnNebenkosten.AppearanceHeader.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumnNebenkosten.AppearanceHeader.BackColor2")));
			this.gridColumnNebenkosten.AppearanceHeader.Options.UseBackColor = true;
			resources.ApplyResources(this.gridColumnNebenkosten, "gridColumnNebenkosten");
			this.gridColumnNebenkosten.FieldName = "NebenkostenBetrag";
			this.gridColumnNebenkosten.Name = "gridColumnNebenkosten";
			this.gridColumnNebenkosten.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnNebenkosten.Summary"))), resources.GetString("gridColumnNebenkosten.Summary1"), resources.GetString("gridColumnNebenkosten.Summary2"))});
			// 
			// gridColumnNetto
			// 
			resources.ApplyResources(this.gridColumnNetto, "gridColumnNetto");
			this.gridColumnNetto.FieldName = "Netto";
			this.gridColumnNetto.Name = "gridColumnNetto";
			this.gridColumnNetto.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnNetto.Summary"))), resources.GetString("gridColumnNetto.Summary1"), resources.GetString("gridColumnNetto.Summary2"))});
			// 
			// gridColumnUst
			// 
			resources.ApplyResources(this.gridColumnUst, "gridColumnUst");
			this.gridColumnUst.FieldName = "Ust";
			this.gridColumnUst.Name = "gridColumnUst";
			this.gridColumnUst.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
			new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnUst.Summary"))), resources.GetString("gridColumnUst.Summary1"), resources.GetString("gridColumnUst.Summary2"))});
			// 
			// gridColumnBuchen
			// 
			resources.ApplyResources(this.gridColumnBuchen, "gridColumnBuchen");
			this.gridColumnBuchen.FieldName = "Buchen";
			this.gridColumnBuchen.Name = "gridColumnBuchen";
			// 
			// gridColumnBuchungsText
			// 
			resources.ApplyResources(this.gridColumnBuchungsText, "gridColumnBuchungsText");
			this.gridColumnBuchungsText.FieldName = "BuchungsText";
			this.gridColumnBuchungsText.Name = "gridColumnBuchungsText";
			// 
			// gridColumnNebenkostenText
			// 
			this.gridColumnNebenkostenText.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumnNebenkostenText.AppearanceHeader.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumnNebenkostenText.AppearanceHeader.BackColor2")));
			this.gridColumnNebenkostenText.AppearanceHeader.Options.UseBackColor = true;
			resources.ApplyResources(this.gridColumnNebenkostenText, "gridColumnNebenkostenText");
			this.gridColumnNebenkostenText.FieldName = "NebenkostenText";
			this.gridColumnNebenkostenText.Name = "gridColumnNebenkostenText";
			// 
			// gridColumnUnverändert
			// 
			resources.ApplyResources(this.gridColumnUnverändert, "gridColumnUnverändert");
			this.gridColumnUnverändert.FieldName = "Unverändert";
			this.gridColumnUnverändert.Name = "gridColumnUnverändert";
			this.gridColumnUnverändert.OptionsColumn.ReadOnly = true;
			// 
			// buttonScanDokument
			// 
			resources.ApplyResources(this.buttonScanDokument, "buttonScanDokument");
			this.buttonScanDokument.Appearance.Options.UseTextOptions = true;
			this.buttonScanDokument.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.buttonScanDokument.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.buttonScanDokument.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonScanDokument.ImageOptions.Image")));
            this.buttonScanDokument.Name = "buttonScanDokument";
			this.buttonScanDokument.StyleController = this.layoutControl1;
			this.buttonScanDokument.UseVisualStyleBackColor = false;
			// 
			// memoEditBemerkung
			// 
			resources.ApplyResources(this.memoEditBemerkung, "memoEditBemerkung");
			this.memoEditBemerkung.Name = "memoEditBemerkung";
			this.memoEditBemerkung.StyleController = this.layoutControl1;
			// 
			// checkEditLastschrift
			// 
			resources.ApplyResources(this.checkEditLastschrift, "checkEditLastschrift");
			this.checkEditLastschrift.Name = "checkEditLastschrift";
			this.checkEditLastschrift.Properties.Caption = resources.GetString("checkEditLastschrift.Properties.Caption");
			this.checkEditLastschrift.StyleController = this.layoutControl1;
			// 
			// textEditSkonto
			// 
			resources.ApplyResources(this.textEditSkonto, "textEditSkonto");
			this.textEditSkonto.Name = "textEditSkonto";
			this.textEditSkonto.Properties.Mask.EditMask = resources.GetString("textEditSkonto.Properties.Mask.EditMask");
			this.textEditSkonto.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditSkonto.Properties.Mask.MaskType")));
			this.textEditSkonto.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditSkonto.Properties.Mask.UseMaskAsDisplayFormat")));
			this.textEditSkonto.StyleController = this.layoutControl1;
			// 
			// textEditBelegnummer
			// 
			resources.ApplyResources(this.textEditBelegnummer, "textEditBelegnummer");
			this.textEditBelegnummer.Name = "textEditBelegnummer";
			this.textEditBelegnummer.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.textEditBelegnummer.Properties.Mask.EditMask = resources.GetString("textEditBelegnummer.Properties.Mask.EditMask");
			this.textEditBelegnummer.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditBelegnummer.Properties.Mask.MaskType")));
			this.textEditBelegnummer.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditBelegnummer.Properties.Mask.UseMaskAsDisplayFormat")));
			this.textEditBelegnummer.StyleController = this.layoutControl1;
			// 
			// editorWrapperControlKostenstelle
			// 
			resources.ApplyResources(this.editorWrapperControlKostenstelle, "editorWrapperControlKostenstelle");
            this.editorWrapperControlKostenstelle.Name = "editorWrapperControlKostenstelle";
			this.editorWrapperControlKostenstelle.ResolveName = "GBKostenstelle";
			// 
			// editorWrapperControlLieferant
			// 
			resources.ApplyResources(this.editorWrapperControlLieferant, "editorWrapperControlLieferant");
            this.editorWrapperControlLieferant.Name = "editorWrapperControlLieferant";
			this.editorWrapperControlLieferant.TabellenName = "GBAdresse";
			this.editorWrapperControlLieferant.ResolveName = "GBAdresse#Lieferant";
			// 
			// dateTimePickerGeprüftAm
			// 
			resources.ApplyResources(this.dateTimePickerGeprüftAm, "dateTimePickerGeprüftAm");
            this.dateTimePickerGeprüftAm.Name = "dateTimePickerGeprüftAm";
			this.dateTimePickerGeprüftAm.StyleController = this.layoutControl1;
			// 
			// dateTimePickerBezahltAm
			// 
			resources.ApplyResources(this.dateTimePickerBezahltAm, "dateTimePickerBezahltAm");
            this.dateTimePickerBezahltAm.Name = "dateTimePickerBezahltAm";
			this.dateTimePickerBezahltAm.StyleController = this.layoutControl1;
			// 
			// dateTimePickerAngewiesenAm
			// 
			resources.ApplyResources(this.dateTimePickerAngewiesenAm, "dateTimePickerAngewiesenAm");
            this.dateTimePickerAngewiesenAm.Name = "dateTimePickerAngewiesenAm";
			this.dateTimePickerAngewiesenAm.StyleController = this.layoutControl1;
			// 
			// dateTimePickerFälligAm
			// 
			resources.ApplyResources(this.dateTimePickerFälligAm, "dateTimePickerFälligAm");
            this.dateTimePickerFälligAm.Name = "dateTimePickerFälligAm";
			this.dateTimePickerFälligAm.StyleController = this.layoutControl1;
			// 
			// dateTimePickerRechnungsDatum
			// 
			resources.ApplyResources(this.dateTimePickerRechnungsDatum, "dateTimePickerRechnungsDatum");
            this.dateTimePickerRechnungsDatum.Name = "dateTimePickerRechnungsDatum";
			this.dateTimePickerRechnungsDatum.StyleController = this.layoutControl1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
			this.layoutControlGroup3,
			this.splitterItem1,
			this.splitterItem2,
			this.splitterItem3});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Size = new System.Drawing.Size(985, 777);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem10,
            this.layoutControlItem1,
            this.layoutControlItem7,
            this.layoutControlItem14,
            this.emptySpaceItem1,
			this.layoutControlItem3,
			this.layoutControlItem13,
			this.layoutControlItem19,
			this.layoutControlItem20,
			this.layoutControlItem12,
			this.layoutControlItem21});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new System.Drawing.Size(373, 261);
			resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
			this.layoutControlItem10.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem10.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.layoutControlItem10.Control = this.memoEditBemerkung;
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 95);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Size = new System.Drawing.Size(349, 93);
			resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
			this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
			this.layoutControlItem10.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem1.Control = this.dateTimePickerRechnungsDatum;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 47);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(283, 24);
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem7.Control = this.textEditBelegnummer;
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 71);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(283, 24);
			resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
			this.layoutControlItem7.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem14.Control = this.textEditRechnungsnr;
			this.layoutControlItem14.Location = new System.Drawing.Point(0, 23);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Size = new System.Drawing.Size(283, 24);
			resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
			this.layoutControlItem14.TextSize = new System.Drawing.Size(87, 13);
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(283, 23);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(66, 72);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.Control = this.editorWrapperControlLieferant;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(349, 23);
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem13.Control = this.buttonScanDokument;
			this.layoutControlItem13.Location = new System.Drawing.Point(225, 188);
			this.layoutControlItem13.MaxSize = new System.Drawing.Size(31, 26);
			this.layoutControlItem13.MinSize = new System.Drawing.Size(31, 26);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Size = new System.Drawing.Size(31, 28);
			this.layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem13.TextVisible = false;
			this.layoutControlItem19.Control = this.simpleButtonAddDokument;
			this.layoutControlItem19.Location = new System.Drawing.Point(197, 188);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Size = new System.Drawing.Size(28, 28);
			this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			this.layoutControlItem20.Control = this.editorWrapperControlDokument;
			this.layoutControlItem20.Location = new System.Drawing.Point(0, 188);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Size = new System.Drawing.Size(197, 28);
			resources.ApplyResources(this.layoutControlItem20, "layoutControlItem20");
			this.layoutControlItem20.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem12.Control = this.buttonDeleteDokument;
			this.layoutControlItem12.Location = new System.Drawing.Point(319, 188);
			this.layoutControlItem12.MaxSize = new System.Drawing.Size(30, 0);
			this.layoutControlItem12.MinSize = new System.Drawing.Size(1, 1);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Size = new System.Drawing.Size(30, 28);
			this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			this.layoutControlItem21.Control = this.checkEditDeleteDokument;
			this.layoutControlItem21.FillControlToClientArea = false;
			this.layoutControlItem21.Location = new System.Drawing.Point(256, 188);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Size = new System.Drawing.Size(63, 28);
			resources.ApplyResources(this.layoutControlItem21, "layoutControlItem21");
			this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem21.TextVisible = false;
			// 
			// layoutControlGroup4
			// 
			this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem6,
            this.layoutControlItem5,
            this.layoutControlItem15,
            this.layoutControlItem16,
			this.layoutControlItem2,
			this.emptySpaceItem2});
			this.layoutControlGroup4.Location = new System.Drawing.Point(383, 0);
			this.layoutControlGroup4.Name = "layoutControlGroup4";
			this.layoutControlGroup4.Size = new System.Drawing.Size(293, 261);
			resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
			this.layoutControlItem8.Control = this.checkEditLastschrift;
			this.layoutControlItem8.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(269, 24);
			resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
			this.layoutControlItem8.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem6.Control = this.dateTimePickerFälligAm;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 124);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(269, 24);
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem5.Control = this.editorWrapperControlKostenstelle;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(269, 76);
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem15.Control = this.dateTimePickerAngewiesenAm;
			this.layoutControlItem15.Location = new System.Drawing.Point(0, 148);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Size = new System.Drawing.Size(269, 24);
			resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
			this.layoutControlItem15.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem16.Control = this.dateTimePickerBezahltAm;
			this.layoutControlItem16.Location = new System.Drawing.Point(0, 172);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Size = new System.Drawing.Size(269, 24);
			resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
			this.layoutControlItem16.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem2.Control = this.textEditSkonto;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(269, 24);
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.TextSize = new System.Drawing.Size(87, 13);
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 196);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(269, 20);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup5
			// 
			this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem17,
			this.layoutControlItem18,
			this.emptySpaceItem3,
			this.layoutControlItem4});
            this.layoutControlGroup5.Location = new System.Drawing.Point(686, 0);
			this.layoutControlGroup5.Name = "layoutControlGroup5";
			this.layoutControlGroup5.Size = new System.Drawing.Size(279, 261);
			resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
			this.layoutControlItem17.Control = this.dateTimePickerGeprüftAm;
			this.layoutControlItem17.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Size = new System.Drawing.Size(255, 24);
			resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
			this.layoutControlItem17.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItem18.Control = this.editorWrapperControlPrüfer;
			this.layoutControlItem18.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Size = new System.Drawing.Size(255, 83);
			resources.ApplyResources(this.layoutControlItem18, "layoutControlItem18");
			this.layoutControlItem18.TextSize = new System.Drawing.Size(87, 13);
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(0, 179);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(255, 37);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.Control = this.editorWrapperControlAuftrag;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 107);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(255, 72);
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.TextSize = new System.Drawing.Size(87, 13);
			// 
			// layoutControlGroup3
			// 
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem11,
			this.layoutControlItem9});
			this.layoutControlGroup3.Location = new System.Drawing.Point(0, 271);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.Size = new System.Drawing.Size(965, 486);
			resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
			this.layoutControlItem11.Control = this.gridControl1;
			this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Size = new System.Drawing.Size(941, 424);
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			this.layoutControlItem9.Control = this.labelControl1;
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 424);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Size = new System.Drawing.Size(941, 17);
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			this.splitterItem1.AllowHotTrack = true;
			this.splitterItem1.Location = new System.Drawing.Point(676, 0);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.Size = new System.Drawing.Size(10, 261);
			this.splitterItem2.AllowHotTrack = true;
			this.splitterItem2.Location = new System.Drawing.Point(373, 0);
			this.splitterItem2.Name = "splitterItem2";
			this.splitterItem2.Size = new System.Drawing.Size(10, 261);
			this.splitterItem3.AllowHotTrack = true;
			this.splitterItem3.Location = new System.Drawing.Point(0, 261);
			this.splitterItem3.Name = "splitterItem3";
			this.splitterItem3.Size = new System.Drawing.Size(965, 10);
			// 
			// autoGridColumnInitializer1
			// 
			this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // GBEingangsrechnung
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBEingangsrechnung";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditDeleteDokument.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditRechnungsnr.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEditBemerkung.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditLastschrift.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditSkonto.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditBelegnummer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem3)).EndInit();
			this.ResumeLayout(false);

		}
		private void InitFields()
		{
			// Adds text building blocks to the remark memo.
			new VELVORA.GEObüro.Forms.Initializer.TextEditTextBausteinInitializer(memoEditBemerkung);
		}
		protected override void Addnew()
		{
			controller.New();
		}
		/// <summary>
		/// "-1" loads nothing; any other id must parse as int, or int.Parse throws. ResetId runs in
		/// both cases.
		/// </summary>
		public override void SetSelect(SelectEventArgs e)
		{
			this._currentelem = e;
			if (e.ElementId != "-1")
			{
				controller.Load(int.Parse(e.ElementId));
				if (controller.NurFälligkeitsListeSpeicherbar)
				{
					// All three values must be set to lock the checker fields. For example,
					// GeprüftAm and PrüferId set but AuftragsId null keeps them editable. With id
					// "-1" their previous state is left unchanged.
					var isReadOnly = controller.Item.GeprüftAm.HasValue && controller.Item.PrüferId.HasValue && controller.Item.AuftragsId.HasValue;
					SetPrüferFelderReadonly(isReadOnly);
				}
			}
			ResetId(e);
		}

		private void SetPrüferFelderReadonly(bool readOnly)
		{
			dateTimePickerGeprüftAm.ReadOnly = readOnly;
			editorWrapperControlPrüfer.ReadOnly = readOnly;
			editorWrapperControlAuftrag.ReadOnly = readOnly;
		}
		public override bool HasChanges()
		{
			return controller.HasChanges();
		}
		/// <summary>
		/// When VerifyInputs throws, its message is shown and the method returns true, whatever the
		/// base check returned.
		/// </summary>
		public override bool CheckAll()
		{
			bool result = base.CheckAll();
			try
			{
				this.Controller.VerifyInputs();
			}
			catch (Exception ex)
			{
				ErrorMessage(ex.Message);
				result = true;
			}
			return result;
		}
		public override void SaveChanges()
		{
			Controller.Save();
		}
		protected override bool Delete()
		{
			return controller.Delete();
		}
		/// <summary>
		/// The bookings subtitle and grid are written only if the base report part succeeded.
		/// </summary>
		public override bool WriteReport(Reports.ReportWriter rp)
		{
			bool ret = base.WriteReport(rp);
			if (ret)
			{
				rp.WriteSubTitel("Liste der Buchungen");
				rp.Write(gridControl1, false);
			}
			return ret;
		}
		/// <summary>
		/// Unknown names give null rather than an exception.
		/// </summary>
		public ISettingsItem GetSettingsItem(string name)
		{
			if (settingsDict.TryGetValue(name, out ISettingsItem value))
				return value;
			return null;
		}
		/// <summary>
		/// Returns the live dictionary, not a copy, so changes by the caller show up in
		/// GetSettingsItem.
		/// </summary>
		public IDictionary<string, ISettingsItem> Generate()
		{
			return settingsDict;
		}
	}
}

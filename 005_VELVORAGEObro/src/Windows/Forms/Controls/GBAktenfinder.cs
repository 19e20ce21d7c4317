/*
 * A WinForms control that pairs a storage-location tree with a grid of files (Akten) loaded
 * through the file controller, and saves or restores the grid and layout arrangement as settings.
 * SetSelect turns a tree or combobox choice into a "LagerOrt" selection, adjusts the condition
 * manager, then calls aktenController.Load. The controller's Loading and Loaded events bracket
 * each load with grid BeginUpdate/EndUpdate and a wait dialog, and DataSourceChanged binds the new
 * data. After loading, the row count is compared with MAX_LOADED_ROWS, which shows or hides a
 * warning label whose format text was cached in its Tag at construction.
 */
using Autofac;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Aktenfinder;
using VELVORA.GEObüro.Aktenfinder.Initializer;
using VELVORA.GEObüro.Aktenfinder.Models;
using VELVORA.GEObüro.Aktenfinder.Policies;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.Linq;
using System.Windows.Forms;
using static VELVORA.Core.Forms.Initializer.ReadonlyCellInitializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBAktenfinder : GBObjekt
	{
		/// <summary>
		/// Strict upper bound for the row count; it is also passed as argument {1} to the warning
		/// format string.
		/// </summary>
		private const int MAX_LOADED_ROWS = 1000;
		private AkteController aktenController;
		private MainController mainController;
		private AkteMoveController aktenMoveController;

		private LagerortPolicyManager policyManager;
		private readonly XtraSerializationHelper helper = new XtraSerializationHelper();

		private AktenfinderSettings settings;
		private GBLagerortTree lagerortTree;
		private System.ComponentModel.IContainer components;
		private GridControl gridControl1;
		private GridView gridView1;
		private GridColumn colAuftrag;
		private GridColumn colProjekt;
		private GridColumn colAuftragsart;
		private GridColumn colObjekt;
		private GridColumn colLage;
		private GridColumn colDatum;
		private GridColumn colBemerkung;
		private AutoGridColumnInitializer autoGridColumnInitializer1;
		private RepositoryItemTextEdit repositoryItemTextEdit1;
		private GridColumn colGemarkung;
		private GridColumn colFlur;
		private GridColumn colFlurstück;
		private GridColumn colLagerort;
		private GBComboBoxLagerort combobox;
		private readonly IWaitController waitController;

		private readonly Func<int?, IConditionManager> funcConditionManager;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemWarnung;
		private readonly IExecutor defaultExecutor;

		/// <summary>
		/// The getter bundles the base settings with XML snapshots of the grid and the layout
		/// control; the setter restores both layouts only for an AktenfinderSettings value and
		/// passes any other object straight to the base class.
		/// </summary>
		public override object Settings
		{
			get
			{
				return new AktenfinderSettings()
				{
					Settings = base.Settings
					, AktenGridSettings = helper.GetXMLFromLayout(gridControl1)
					, LayoutControlSettings = helper.GetXMLFromLayout(layoutControl1)
				};
			}
			set
			{
				if (value is AktenfinderSettings)
				{
					settings = (AktenfinderSettings)value;
					base.Settings = settings.Settings;

					helper.RestoreLayout(gridControl1, settings.AktenGridSettings);
					helper.RestoreLayout(layoutControl1, settings.LayoutControlSettings);
				}
				else
				{
					base.Settings = value;
				}
			}
		}

		/// <summary>
		/// Created on first access and filled with every location, so the constructor's cast below
		/// triggers creation.
		/// </summary>
		public override GBComboBox AuswahlComboBox
		{
			get
			{
				if (combobox == null)
				{
					combobox = (GBComboBoxLagerort)GBComboBox.CreateComboBox("Lagerort");
					combobox.AddAllLagerorte();
				}

				return combobox;
			}
		}

		public GBAktenfinder(IWaitController waitController, AkteController akteController, AkteMoveController akteMoveController, MainController mainController, LagerortPolicyManager lagerortPolicyManager, Func<int?, IConditionManager> funcConditionManager, IExecutor defaultExecutor)
		{
			this.defaultExecutor = defaultExecutor;
			this.funcConditionManager = funcConditionManager;
			this.waitController = waitController;
			aktenController = akteController;
			aktenMoveController = akteMoveController;
			this.mainController = mainController;
			policyManager = lagerortPolicyManager;

			InitializeComponent();

			// In the designer only the visual parts exist; no controllers, events or initializers
			// are wired.
			if (System.Windows.Forms.Designer.DesignMode)
				return;

			((GBComboBoxLagerort)AuswahlComboBox).TransformUndefinedIDToDBNull = false;
			lagerortTree.AkteMoveController = aktenMoveController;
			lagerortTree.ObjektController = this;

			this.Initializers();
			this.InitAutoGrid();
			this.InitReadOnlyColumns();

			InitEvents();
			// Runs after InitializeComponent has applied resources, so the Tag receives the
			// localized format text before SetWarningText first overwrites Text.
			CacheWarningTextIntoTag();
		}

		private void CacheWarningTextIntoTag()
		{
			// Cache the text as a string into the Tag
			simpleLabelItemWarnung.Tag = simpleLabelItemWarnung.Text;
		}

		private void InitReadOnlyColumns()
		{
			var gridColumnManager = autoGridColumnInitializer1.AutoGridColumnManager.Manager;

			gridColumnManager.SetColumnReadOnly(colLagerort, true);
			gridColumnManager.SetColumnReadOnly(colAuftrag, true);
			gridColumnManager.SetColumnReadOnly(colAuftragsart, true);
			gridColumnManager.SetColumnReadOnly(colDatum, true);
			gridColumnManager.SetColumnReadOnly(colLage, true);
			gridColumnManager.SetColumnReadOnly(colObjekt, true);
			gridColumnManager.SetColumnReadOnly(colProjekt, true);
			gridColumnManager.SetColumnReadOnly(colGemarkung, true);
			gridColumnManager.SetColumnReadOnly(colFlur, true);
			gridColumnManager.SetColumnReadOnly(colFlurstück, true);
		}

		private void InitAutoGrid()
		{
			// Keys match the FieldName values given to the columns in InitializeComponent; a
			// renamed field must be changed in both places.
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("LagerortId", "#Lagerort");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("AuftragId", "#Auftrag");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("ProjektId", "#Projekt");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("AuftragsartId", "#Auftragsart");
			autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("GemarkungsId", "#Gemarkung");
			autoGridColumnInitializer1.GridControl = gridControl1;

			// Any IExecutor resolved from this manager's container is then an AktenfinderExecutor
			// wrapping the injected default executor.
			autoGridColumnInitializer1.AutoGridColumnManager.ContainerBuilder
				.Register(c => new AktenfinderExecutor(defaultExecutor))
				.As<IExecutor>();
		}

		private void Initializers()
		{
			// The saved grid layout carries this version value, so changing it affects how stored
			// layouts are treated on restore.
			gridView1.OptionsLayout.LayoutVersion = "1";
			// Each initializer hooks itself onto the view in its constructor; the instances are
			// not kept.
			new LayoutAutoResetInitializer(gridView1);
			new ReadonlyCellInitializer(gridView1, policyManager);
			new GridDragNDropInitializer(gridView1, aktenMoveController);
			new CachedSortLookUpForSpeed(gridView1, autoGridColumnInitializer1);
		}

		protected internal void InitEvents()
		{
			aktenController.DataSourceChanged += (sender, e) => LoadIntoGridControl();
			GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedValueChanged;

			// Handlers run in subscription order. The grid update lock and the wait dialog depend
			// on every Loading being followed by Loaded; otherwise the grid stays frozen.
			aktenController.Loading += (_, __) => gridControl1.BeginUpdate();
			aktenController.Loaded += (_, __) => gridControl1.EndUpdate();

			//Erweiterte Ladeanzeige
			aktenController.Loading += (_, __) => waitController.Show("Aktenfinder", "Lade Daten");
			aktenController.Loaded += (_, __) => waitController.Hide();

			// A move changes which files belong where, so the whole list is reloaded rather than
			// patched.
			aktenMoveController.ItemMoved += (_, __) => aktenController.Load();
			// When loading readiness changes, the tree selection is cleared and the root node is
			// selected.
			ReadyForLoadingChanged += (_, __) =>
			{
				lagerortTree.SetSelect(null);
				lagerortTree.SelectRootNode();
			};

			new GridViewSelectAllByClickInitializer(gridView1);
		}

		private void LoadIntoGridControl()
		{
			// The finally block hides the wait dialog even if binding the data source throws.
			try
			{
				waitController.Show("Aktenfinder", "Lade Tabelle");
				gridControl1.DataSource = aktenController.DataSourceAkte;
			}
			finally
			{
				waitController.Hide();
			}
		}

		protected override bool Delete()
		{
			return lagerortTree.DoDelete();
		}

		protected override void Addnew()
		{
			lagerortTree.Focus();
			lagerortTree.NewLagerort();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				autoGridColumnInitializer1.Dispose();
			}
			base.Dispose(disposing);

			// The main form is static and outlives this control, so the handler is removed on
			// dispose. Otherwise the form would keep this control alive and still call Requery on
			// it. The null check covers a main form that no longer exists.
			if (GEObüroMain.gbform != null)
				GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedValueChanged;
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAktenfinder));
			this.lagerortTree = new GBLagerortTree();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colLagerort = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAuftrag = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colProjekt = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAuftragsart = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colObjekt = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDatum = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBemerkung = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.colGemarkung = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFlur = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFlurstück = new DevExpress.XtraGrid.Columns.GridColumn();
			this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			this.simpleLabelItemWarnung = new DevExpress.XtraLayout.SimpleLabelItem();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemWarnung)).BeginInit();
			this.SuspendLayout();
			// 
			// lagerortTree
			// 
			this.lagerortTree.AkteMoveController = null;
			this.lagerortTree.HighlightColor = System.Drawing.Color.LightGray;
			resources.ApplyResources(this.lagerortTree, "lagerortTree");
			this.lagerortTree.Name = "lagerortTree";
			this.lagerortTree.ObjektController = null;
			this.lagerortTree.SetFormId = true;
			// 
			// gridControl1
			// 
			resources.ApplyResources(this.gridControl1, "gridControl1");
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLagerort,
            this.colAuftrag,
            this.colProjekt,
            this.colAuftragsart,
            this.colObjekt,
            this.colLage,
            this.colDatum,
            this.colBemerkung,
            this.colGemarkung,
            this.colFlur,
            this.colFlurstück});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
			this.gridView1.OptionsFilter.ColumnFilterPopupMaxRecordsCount = 3000;
			this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridView1.OptionsPrint.AllowMultilineHeaders = true;
			this.gridView1.OptionsPrint.EnableAppearanceEvenRow = true;
			this.gridView1.OptionsPrint.EnableAppearanceOddRow = true;
			this.gridView1.OptionsPrint.ExpandAllDetails = true;
			this.gridView1.OptionsSelection.MultiSelect = true;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			// 
			// colLagerort
			// 
			resources.ApplyResources(this.colLagerort, "colLagerort");
			this.colLagerort.FieldName = "LagerortId";
			this.colLagerort.Name = "colLagerort";
			// 
			// colAuftrag
			// 
			resources.ApplyResources(this.colAuftrag, "colAuftrag");
			this.colAuftrag.FieldName = "AuftragId";
			this.colAuftrag.Name = "colAuftrag";
			this.colAuftrag.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			// 
			// colProjekt
			// 
			resources.ApplyResources(this.colProjekt, "colProjekt");
			this.colProjekt.FieldName = "ProjektId";
			this.colProjekt.Name = "colProjekt";
			// 
			// colAuftragsart
			// 
			resources.ApplyResources(this.colAuftragsart, "colAuftragsart");
			this.colAuftragsart.FieldName = "AuftragsartId";
			this.colAuftragsart.Name = "colAuftragsart";
			// 
			// colObjekt
			// 
			resources.ApplyResources(this.colObjekt, "colObjekt");
			this.colObjekt.FieldName = ObjektName;
			this.colObjekt.Name = "colObjekt";
			// 
			// colLage
			// 
			resources.ApplyResources(this.colLage, "colLage");
			this.colLage.FieldName = "Lage";
			this.colLage.Name = "colLage";
			// 
			// colDatum
			// 
			resources.ApplyResources(this.colDatum, "colDatum");
			this.colDatum.FieldName = "Datum";
			this.colDatum.Name = "colDatum";
			// 
			// colBemerkung
			// 
			resources.ApplyResources(this.colBemerkung, "colBemerkung");
			this.colBemerkung.ColumnEdit = this.repositoryItemTextEdit1;
			this.colBemerkung.FieldName = "Bemerkung";
			this.colBemerkung.Name = "colBemerkung";
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// colGemarkung
			// 
			resources.ApplyResources(this.colGemarkung, "colGemarkung");
			this.colGemarkung.FieldName = "GemarkungsId";
			this.colGemarkung.Name = "colGemarkung";
			// 
			// colFlur
			// 
			resources.ApplyResources(this.colFlur, "colFlur");
			this.colFlur.FieldName = "Flur";
			this.colFlur.Name = "colFlur";
			// 
			// colFlurstück
			// 
			resources.ApplyResources(this.colFlurstück, "colFlurstück");
			this.colFlurstück.FieldName = "Flurstück";
			this.colFlurstück.Name = "colFlurstück";
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.gridControl1);
			this.layoutControl1.Controls.Add(this.lagerortTree);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1368, 414, 650, 400);
			this.layoutControl1.Root = this.layoutControlGroup1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.splitterItem1,
            this.simpleLabelItemWarnung});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Size = new System.Drawing.Size(1361, 656);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gridControl1;
			this.layoutControlItem1.Location = new System.Drawing.Point(342, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(999, 598);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.lagerortTree;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(337, 636);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// splitterItem1
			// 
			this.splitterItem1.AllowHotTrack = true;
			this.splitterItem1.Location = new System.Drawing.Point(337, 0);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.Size = new System.Drawing.Size(5, 636);
			// 
			// simpleLabelItemWarnung
			// 
			this.simpleLabelItemWarnung.AllowHotTrack = false;
			this.simpleLabelItemWarnung.AllowHtmlStringInCaption = true;
			this.simpleLabelItemWarnung.AppearanceItemCaption.BackColor = System.Drawing.Color.DarkKhaki;
			this.simpleLabelItemWarnung.AppearanceItemCaption.ForeColor = System.Drawing.Color.White;
			this.simpleLabelItemWarnung.AppearanceItemCaption.Options.UseBackColor = true;
			this.simpleLabelItemWarnung.AppearanceItemCaption.Options.UseForeColor = true;
			this.simpleLabelItemWarnung.AppearanceItemCaption.Options.UseTextOptions = true;
			this.simpleLabelItemWarnung.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.simpleLabelItemWarnung.Location = new System.Drawing.Point(342, 598);
			this.simpleLabelItemWarnung.Name = "simpleLabelItemWarnung";
			this.simpleLabelItemWarnung.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 6, 6);
			this.simpleLabelItemWarnung.Size = new System.Drawing.Size(999, 38);
			resources.ApplyResources(this.simpleLabelItemWarnung, "simpleLabelItemWarnung");
			this.simpleLabelItemWarnung.TextSize = new System.Drawing.Size(906, 26);
			this.simpleLabelItemWarnung.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// GBAktenfinder
			// 
			this.Controls.Add(this.layoutControl1);
			this.Name = "GBAktenfinder";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemWarnung)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The grid is written only when the base report part succeeded, and that result is
		/// returned unchanged.
		/// </summary>
		public override bool WriteReport(ReportWriter rp)
		{
			var write = base.WriteReport(rp);
			if (write)
			{
				rp.Write(gridControl1, false);
			}
			return write;
		}

		public override bool HasChanges()
		{
			return aktenController.HasChanges();
		}

		public override void SaveChanges()
		{
			aktenController.Save();
		}

		/// <summary>
		/// With a non-null argument, an empty ElementId becomes "-2" and the arguments are rebuilt
		/// with type "LagerOrt". The condition manager gets the parsed id, or null when the id is
		/// not an integer. With null, only the load and the tree selection run.
		/// </summary>
		public override void SetSelect(SelectEventArgs e)
		{
			if (e != null)
			{
				var elementId = e.ElementId == string.Empty ? (-2).ToString() : e.ElementId;

				e = new SelectEventArgs("LagerOrt", elementId);
				funcConditionManager(int.TryParse(e.ElementId, out var val) ? val : (int?)null)
					.AdjustCondition();

				AuswahlComboBox.SelectedValue = Convert.ToInt32(elementId);
			}

			aktenController.Load();
			lagerortTree.SetSelect(e);

			// Example: 1500 loaded rows exceed 1000, so the label becomes visible and reads the
			// format with {0}=1500, {1}=1000. Exactly 1000 rows keep it hidden. Visibility must be
			// set first, because SetWarningText does nothing while the label is hidden.
			var warning = IsWarningNeeded();
			VerifyAllDataWasLoaded(warning);
			SetWarningText();
		}

		private void SetWarningText()
		{
			if (simpleLabelItemWarnung.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never)
			{
				return;
			}

			var text = GetCachedWarningText();
			var count = GetLoadedRowCount();
			SetWarningText(text, count);
		}

		/// <summary>
		/// Text is overwritten on every call, which is why the unformatted template lives in Tag
		/// and not in Text.
		/// </summary>
		private void SetWarningText(string text, int count)
		{
			simpleLabelItemWarnung.Text = string.Format(text, count, MAX_LOADED_ROWS);
		}

		private int GetLoadedRowCount()
		{
			// LINQ Count enumerates the data source, and it runs twice per SetSelect: once for the
			// check and once for the text.
			return aktenController.DataSourceAkte.Count();
		}

		private string GetCachedWarningText()
		{
			return (string)simpleLabelItemWarnung.Tag;
		}

		private void VerifyAllDataWasLoaded(bool enableWarning)
		{
			simpleLabelItemWarnung.Visibility = enableWarning
				? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
				: DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
		}

		private bool IsWarningNeeded()
		{
			var rows = GetLoadedRowCount();
			return rows > MAX_LOADED_ROWS;
		}

		/// <summary>
		/// The form's ID is read before both requeries and written back afterwards, so the open
		/// record id is the same after the refresh.
		/// </summary>
		protected override void Requery()
		{
			FormDetail formDetail = (FormDetail)FindForm();
			var id = formDetail.ID;

			base.Requery();
			this.lagerortTree._Requery();

			formDetail.ID = id;
		}

		/// <summary>
		/// Subscribed to SelectedIndexChanged in InitEvents despite its name, so every index change
		/// of the order filter triggers a full Requery.
		/// </summary>
		private void AuftragFilterCombobox_SelectedValueChanged(object sender, EventArgs e)
		{
			this.Requery();
		}
	}
}

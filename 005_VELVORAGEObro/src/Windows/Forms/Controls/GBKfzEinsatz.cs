/*
 * Shows vehicle use as a pivot grid, with years and vehicles as rows, months as columns, and day
 * counts and utilisation as data. The constructor lays out the controls and then, outside the
 * designer, sets the toolbar, settings hook, current-year filter and custom summary initializer.
 * CreateViewModel links a firm-scoped query, repository, controller and merge service into the
 * view model. The pivot gets its rows only when the view model reports a new DataSource. Update
 * batching on the base view is passed on to the pivot.
 */
using System.Windows.Forms;

using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;


using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.KfzEinsatz;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.Services;
using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBKfzEinsatz : BaseGBKfzEinsatz
    {
        private DevExpress.XtraPivotGrid.PivotGridControl pivotGridControl1;
        private PivotGridField pivotGridFieldJahr;
        private PivotGridField pivotGridFieldMonat;
        private PivotGridField pivotGridFieldKfz;
        private PivotGridField pivotGridFieldArbeitstage;
        private PivotGridField pivotGridFieldAuslastung;
        private PivotGridField pivotGridFieldTage;
        private BarManager barManager1;
        private System.ComponentModel.IContainer components;
        private Bar bar1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private StandaloneBarDockControl standaloneBarDockControl1;
        private PivotGridField pivotGridFieldDatum;
        private GridControlBarSettingsInitializer barSettingsInitializer;

        /// <summary>
        /// Typed shortcut to ViewModel; the initializer below reads it through a lambda, so it
        /// always sees the current view model.
        /// </summary>
        private KfzEinsatzViewModel KfzEinsatzViewModel { get { return ViewModel; } }

        public GBKfzEinsatz()
			: base()
        {
			InitializeComponent();
			// In the designer the constructor stops after layout, so no toolbar, settings hook,
			// filter or summary initializer is attached.
			if (Designer.DesignMode)
				return;

			ConfigureStandAloneBar();
			// Settings items are only built when the manager raises QueryItems;
			// barSettingsInitializer stays null until then.
			SettingsControlManager.QueryItems += (provider) =>
			{
				AddSettingItems(provider);
			};
			
			// The criteria refer to the field by its Name, so renaming pivotGridFieldDatum breaks
			// this filter.
			SetFilterForCurrentYear();
			// The result is not kept in a field; the two Custom-summary fields are handed over
			// because they have no FieldName of their own.
			new PivotGridTageUndAuslastungsInitializer(pivotGridControl1, () => KfzEinsatzViewModel, pivotGridFieldArbeitstage, pivotGridFieldAuslastung);
		}

		void ConfigureStandAloneBar()
		{
			ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);
		}

        private void SetFilterForCurrentYear()
        {
            pivotGridControl1.ActiveFilterString = "IsThisYear([pivotGridFieldDatum])";
        }

		/// <summary>
		/// Jahr and Monat both bind Datum, grouped by year and by month; Auslastung shows values as
		/// "{0:n2}%", so 87.5 appears as 87.50% with the current culture's separators.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pivotGridControl1 = new DevExpress.XtraPivotGrid.PivotGridControl();
			this.pivotGridFieldJahr = new DevExpress.XtraPivotGrid.PivotGridField();
			this.pivotGridFieldMonat = new DevExpress.XtraPivotGrid.PivotGridField();
			this.pivotGridFieldKfz = new DevExpress.XtraPivotGrid.PivotGridField();
			this.pivotGridFieldTage = new DevExpress.XtraPivotGrid.PivotGridField();
			this.pivotGridFieldArbeitstage = new DevExpress.XtraPivotGrid.PivotGridField();
			this.pivotGridFieldAuslastung = new DevExpress.XtraPivotGrid.PivotGridField();
			this.pivotGridFieldDatum = new DevExpress.XtraPivotGrid.PivotGridField();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// pivotGridControl1
			// 
			this.pivotGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pivotGridControl1.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.pivotGridFieldJahr,
            this.pivotGridFieldMonat,
            this.pivotGridFieldKfz,
            this.pivotGridFieldTage,
            this.pivotGridFieldArbeitstage,
            this.pivotGridFieldAuslastung,
            this.pivotGridFieldDatum});
			this.pivotGridControl1.Location = new System.Drawing.Point(0, 20);
			this.pivotGridControl1.Name = "pivotGridControl1";
			this.pivotGridControl1.OptionsView.ShowCustomTotalsForSingleValues = true;
			this.pivotGridControl1.OptionsView.ShowGrandTotalsForSingleValues = true;
			this.pivotGridControl1.OptionsView.ShowTotalsForSingleValues = true;
			this.pivotGridControl1.Size = new System.Drawing.Size(1413, 965);
			this.pivotGridControl1.TabIndex = 0;
			// 
			// pivotGridFieldJahr
			// 
			this.pivotGridFieldJahr.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
			this.pivotGridFieldJahr.AreaIndex = 0;
			this.pivotGridFieldJahr.Caption = "Jahr";
			this.pivotGridFieldJahr.FieldName = "Datum";
			this.pivotGridFieldJahr.GroupInterval = DevExpress.XtraPivotGrid.PivotGroupInterval.DateYear;
			this.pivotGridFieldJahr.Name = "pivotGridFieldJahr";
			this.pivotGridFieldJahr.UnboundFieldName = "pivotGridFieldJahr";
			// 
			// pivotGridFieldMonat
			// 
			this.pivotGridFieldMonat.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
			this.pivotGridFieldMonat.AreaIndex = 0;
			this.pivotGridFieldMonat.Caption = "Monat";
			this.pivotGridFieldMonat.FieldName = "Datum";
			this.pivotGridFieldMonat.GroupInterval = DevExpress.XtraPivotGrid.PivotGroupInterval.DateMonth;
			this.pivotGridFieldMonat.Name = "pivotGridFieldMonat";
			this.pivotGridFieldMonat.UnboundFieldName = "pivotGridFieldMonat";
			// 
			// pivotGridFieldKfz
			// 
			this.pivotGridFieldKfz.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
			this.pivotGridFieldKfz.AreaIndex = 1;
			this.pivotGridFieldKfz.Caption = "Kfz";
			this.pivotGridFieldKfz.FieldName = "Kfz";
			this.pivotGridFieldKfz.Name = "pivotGridFieldKfz";
			this.pivotGridFieldKfz.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
			// 
			// pivotGridFieldTage
			// 
			this.pivotGridFieldTage.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
			this.pivotGridFieldTage.AreaIndex = 1;
			this.pivotGridFieldTage.Caption = "Tage";
			this.pivotGridFieldTage.FieldName = "Tage";
			this.pivotGridFieldTage.Name = "pivotGridFieldTage";
			this.pivotGridFieldTage.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
			this.pivotGridFieldTage.Width = 50;
			// 
			// pivotGridFieldArbeitstage
			// 
			this.pivotGridFieldArbeitstage.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
			this.pivotGridFieldArbeitstage.AreaIndex = 0;
			this.pivotGridFieldArbeitstage.Caption = "mögl. Arbeitstage";
			this.pivotGridFieldArbeitstage.Name = "pivotGridFieldArbeitstage";
			this.pivotGridFieldArbeitstage.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
			this.pivotGridFieldArbeitstage.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Custom;
			this.pivotGridFieldArbeitstage.Width = 50;
			// 
			// pivotGridFieldAuslastung
			// 
			this.pivotGridFieldAuslastung.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
			this.pivotGridFieldAuslastung.AreaIndex = 2;
			this.pivotGridFieldAuslastung.Caption = "Auslastung";
			this.pivotGridFieldAuslastung.CellFormat.FormatString = "{0:n2}%";
			this.pivotGridFieldAuslastung.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.pivotGridFieldAuslastung.Name = "pivotGridFieldAuslastung";
			this.pivotGridFieldAuslastung.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
			this.pivotGridFieldAuslastung.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Custom;
			this.pivotGridFieldAuslastung.TotalCellFormat.FormatString = "{0:n2}%";
			this.pivotGridFieldAuslastung.TotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.pivotGridFieldAuslastung.TotalValueFormat.FormatString = "{0:n2}%";
			this.pivotGridFieldAuslastung.TotalValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.pivotGridFieldAuslastung.ValueFormat.FormatString = "{0:n2}%";
			this.pivotGridFieldAuslastung.ValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.pivotGridFieldAuslastung.Width = 50;
			// 
			// pivotGridFieldDatum
			// 
			this.pivotGridFieldDatum.AreaIndex = 0;
			this.pivotGridFieldDatum.Caption = "Zeitbereich";
			this.pivotGridFieldDatum.FieldName = "Datum";
			this.pivotGridFieldDatum.Name = "pivotGridFieldDatum";
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
			this.barManager1.Form = this;
			// 
			// bar1
			// 
			this.bar1.BarName = "Tools";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
			this.bar1.Text = "Tools";
			// 
			// standaloneBarDockControl1
			// 
			this.standaloneBarDockControl1.AutoSize = true;
			this.standaloneBarDockControl1.CausesValidation = false;
			this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
			this.standaloneBarDockControl1.Manager = this.barManager1;
			this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
			this.standaloneBarDockControl1.Size = new System.Drawing.Size(1413, 20);
			this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Manager = this.barManager1;
			this.barDockControlTop.Size = new System.Drawing.Size(1413, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 985);
			this.barDockControlBottom.Manager = this.barManager1;
			this.barDockControlBottom.Size = new System.Drawing.Size(1413, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Manager = this.barManager1;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 985);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(1413, 0);
			this.barDockControlRight.Manager = this.barManager1;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 985);
			// 
			// GBKfzEinsatz
			// 
			this.Controls.Add(this.pivotGridControl1);
			this.Controls.Add(this.standaloneBarDockControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "GBKfzEinsatz";
			this.Size = new System.Drawing.Size(1413, 985);
			((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// C# runs field initializers before the base constructor, so firma is set even if the base
		/// calls CreateViewModel; the query and the view model share this one instance.
		/// </summary>
		private Firma firma = new Firma(null);

		/// <summary>
		/// The controller is given -1 and the lazy report generator; the access right is looked up
		/// under "Kfz-Einsatz".
		/// </summary>
		protected override KfzEinsatzViewModel CreateViewModel()
		{
			KfzEinsatzSelectQuery itemQuery = new KfzEinsatzSelectQuery(firma);

			var itemRepository = new DataRowItemRepository<DataRowItem, IDataRow>(GBDB.Instance, itemQuery);
			var lazyReportGeneator = CreateReportGenerator();
			DefaultController itemController = new ItemController<DataRowItem, IDataRow, int>(itemRepository, -1, null, null) { ReportGenerator = lazyReportGeneator };
			var lazyUserCommunicator = CreateUserCommunicator();
			var mergeService = new MergeService(DbConnector, () => excludedMergeIDs);
			var defaultrecht = GEObüroMain.getZugriffsRecht("Kfz-Einsatz", true);

			return new KfzEinsatzViewModel(itemController, mergeService, lazyUserCommunicator, firma, defaultrecht, GEObüroMain.GBEinstellungen, WaitView.WaitController);
		}

		protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
		{
			base.InitDataBinding(notify);
			BindToPivotGridControl(notify);
		}

		private void BindToPivotGridControl(System.ComponentModel.INotifyPropertyChanged notify)
		{
			// This handler is the only place shown that fills the pivot, so rows appear only after
			// a DataSource change notification.
			notify.PropertyChanged += (_, e) =>
			{
				if (e.PropertyName == nameof(ViewModel.DataSource))
					pivotGridControl1.DataSource = ViewModel.DataSource;
			};
		}

		protected override void BeginUpdate()
		{
			base.BeginUpdate();
			// The base starts batching first and the pivot second, so the pivot redraws once per
			// update.
			pivotGridControl1.BeginUpdate();
		}

		protected override void EndUpdate()
		{
			base.EndUpdate();
			pivotGridControl1.EndUpdate();
		}

		protected void AddSettingItems(ISettingItemProvider provider)
		{
			// The pivot is passed both as grid and as layout target; the lambda lets bar items act
			// only once data is bound.
			barSettingsInitializer = new GridControlBarSettingsInitializer(this.bar1, this.pivotGridControl1, null, this.pivotGridControl1, () => pivotGridControl1.DataSource != null);
			provider.AddSettingItem("1FD42151-2469-436F-802B-D00DF991CC07", barSettingsInitializer);
		}
	}
}

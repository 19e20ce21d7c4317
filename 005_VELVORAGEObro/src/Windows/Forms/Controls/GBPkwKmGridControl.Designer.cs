namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	partial class GBPkwKmGridControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBandMain = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnMitarbeiter = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnJahr = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandJan = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnJankm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnJanTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandFeb = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnFebKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnFebTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandMrz = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnMrzKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnMrzTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandApr = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnAprKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnAprTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandMai = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnMaiKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnMaiTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandJun = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnJunKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnJunTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandJul = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnJulKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnJulTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandAug = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnAugKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnAugTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandSep = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnSepKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnSepTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandOkt = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnOktKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnOktTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandNov = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnNovKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnNovTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandDez = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumnDezKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridColumnDezTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandSum = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.GridColumnSumKm = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.GridColumnSumTage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gridControl1.Location = new System.Drawing.Point(0, 20);
            this.gridControl1.MainView = this.bandedGridView1;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(845, 573);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridView1});
            // 
            // bandedGridView1
            // 
            this.bandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBandMain,
            this.gridBandJan,
            this.gridBandFeb,
            this.gridBandMrz,
            this.gridBandApr,
            this.gridBandMai,
            this.gridBandJun,
            this.gridBandJul,
            this.gridBandAug,
            this.gridBandSep,
            this.gridBandOkt,
            this.gridBandNov,
            this.gridBandDez,
            this.gridBandSum});
            this.bandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.gridColumnMitarbeiter,
            this.gridColumnJahr,
            this.gridColumnJankm,
            this.gridColumnJanTage,
            this.gridColumnFebKm,
            this.gridColumnFebTage,
            this.gridColumnMrzKm,
            this.gridColumnMrzTage,
            this.gridColumnAprKm,
            this.gridColumnAprTage,
            this.gridColumnMaiKm,
            this.gridColumnMaiTage,
            this.gridColumnJunKm,
            this.gridColumnJunTage,
            this.gridColumnJulKm,
            this.gridColumnJulTage,
            this.gridColumnAugKm,
            this.gridColumnAugTage,
            this.gridColumnSepKm,
            this.gridColumnSepTage,
            this.gridColumnOktKm,
            this.gridColumnOktTage,
            this.gridColumnNovKm,
            this.gridColumnNovTage,
            this.gridColumnDezKm,
            this.gridColumnDezTage,
            this.GridColumnSumKm,
            this.GridColumnSumTage});
            this.bandedGridView1.DetailHeight = 227;
            this.bandedGridView1.GridControl = this.gridControl1;
            this.bandedGridView1.GroupCount = 1;
            this.bandedGridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "", null, ""),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "", this.gridColumnMitarbeiter, "Summe:"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jan_km", this.gridColumnJankm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jan_Anzahl", this.gridColumnJanTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Feb_km", this.gridColumnFebKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Feb_Anzahl", this.gridColumnFebTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mrz_km", this.gridColumnMrzKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mrz_Anzahl", this.gridColumnMrzTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Apr_km", this.gridColumnAprKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Apr_Anzahl", this.gridColumnAprTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mai_km", this.gridColumnMaiKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mai_Anzahl", this.gridColumnMaiTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jun_km", this.gridColumnJunKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jun_Anzahl", this.gridColumnJunTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jul_km", this.gridColumnJulKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jul_Anzahl", this.gridColumnJulTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Aug_km", this.gridColumnAugKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Aug_Anzahl", this.gridColumnAugTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sep_km", this.gridColumnSepKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sep_Anzahl", this.gridColumnSepTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Okt_km", this.gridColumnOktKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Okt_Anzahl", this.gridColumnOktTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Nov_km", this.gridColumnNovKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Nov_Anzahl", this.gridColumnNovTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Dez_km", this.gridColumnDezKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Dez_Anzahl", this.gridColumnDezTage, "{0:d}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sum_km", this.GridColumnSumKm, "{0:d} km"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sum_Anzahl", this.GridColumnSumTage, "{0:d}")});
            this.bandedGridView1.Name = "bandedGridView1";
            this.bandedGridView1.OptionsBehavior.ReadOnly = true;
            this.bandedGridView1.OptionsMenu.EnableFooterMenu = false;
            this.bandedGridView1.OptionsMenu.ShowFooterItem = true;
            this.bandedGridView1.OptionsView.ColumnAutoWidth = false;
            this.bandedGridView1.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this.bandedGridView1.OptionsView.ShowChildrenInGroupPanel = true;
            this.bandedGridView1.OptionsView.ShowFooter = true;
            this.bandedGridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnJahr, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridBandMain
            // 
            this.gridBandMain.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandMain.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandMain.Columns.Add(this.gridColumnMitarbeiter);
            this.gridBandMain.Columns.Add(this.gridColumnJahr);
            this.gridBandMain.MinWidth = 7;
            this.gridBandMain.Name = "gridBandMain";
            this.gridBandMain.VisibleIndex = 0;
            this.gridBandMain.Width = 224;
            // 
            // gridColumnMitarbeiter
            // 
            this.gridColumnMitarbeiter.Caption = "Mitarbeiter";
            this.gridColumnMitarbeiter.FieldName = "#Mitarbeiter";
            this.gridColumnMitarbeiter.Name = "gridColumnMitarbeiter";
            this.gridColumnMitarbeiter.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "#Mitarbeiter", "Summe:")});
            this.gridColumnMitarbeiter.Visible = true;
            this.gridColumnMitarbeiter.Width = 149;
            // 
            // gridColumnJahr
            // 
            this.gridColumnJahr.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnJahr.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumnJahr.Caption = "Jahr";
            this.gridColumnJahr.FieldName = "Jahr";
            this.gridColumnJahr.Name = "gridColumnJahr";
            this.gridColumnJahr.Visible = true;
            // 
            // gridBandJan
            // 
            this.gridBandJan.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandJan.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandJan.Caption = "Januar";
            this.gridBandJan.Columns.Add(this.gridColumnJankm);
            this.gridBandJan.Columns.Add(this.gridColumnJanTage);
            this.gridBandJan.MinWidth = 7;
            this.gridBandJan.Name = "gridBandJan";
            this.gridBandJan.VisibleIndex = 1;
            this.gridBandJan.Width = 100;
            // 
            // gridColumnJankm
            // 
            this.gridColumnJankm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnJankm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnJankm.Caption = "km";
            this.gridColumnJankm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnJankm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnJankm.FieldName = "Jan_km";
            this.gridColumnJankm.Name = "gridColumnJankm";
            this.gridColumnJankm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jan_km", "{0:d} km")});
            this.gridColumnJankm.Visible = true;
            this.gridColumnJankm.Width = 50;
            // 
            // gridColumnJanTage
            // 
            this.gridColumnJanTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnJanTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnJanTage.Caption = "Tage";
            this.gridColumnJanTage.FieldName = "Jan_Tage";
            this.gridColumnJanTage.Name = "gridColumnJanTage";
            this.gridColumnJanTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jan_Tage", "{0:d}")});
            this.gridColumnJanTage.Visible = true;
            this.gridColumnJanTage.Width = 50;
            // 
            // gridBandFeb
            // 
            this.gridBandFeb.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandFeb.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandFeb.Caption = "Februar";
            this.gridBandFeb.Columns.Add(this.gridColumnFebKm);
            this.gridBandFeb.Columns.Add(this.gridColumnFebTage);
            this.gridBandFeb.MinWidth = 7;
            this.gridBandFeb.Name = "gridBandFeb";
            this.gridBandFeb.VisibleIndex = 2;
            this.gridBandFeb.Width = 100;
            // 
            // gridColumnFebKm
            // 
            this.gridColumnFebKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFebKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnFebKm.Caption = "km";
            this.gridColumnFebKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnFebKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnFebKm.FieldName = "Feb_km";
            this.gridColumnFebKm.Name = "gridColumnFebKm";
            this.gridColumnFebKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Feb_km", "{0:d} km")});
            this.gridColumnFebKm.Visible = true;
            this.gridColumnFebKm.Width = 50;
            // 
            // gridColumnFebTage
            // 
            this.gridColumnFebTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnFebTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnFebTage.Caption = "Tage";
            this.gridColumnFebTage.FieldName = "Feb_Tage";
            this.gridColumnFebTage.Name = "gridColumnFebTage";
            this.gridColumnFebTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Feb_Tage", "{0:d}")});
            this.gridColumnFebTage.Visible = true;
            this.gridColumnFebTage.Width = 50;
            // 
            // gridBandMrz
            // 
            this.gridBandMrz.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandMrz.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandMrz.Caption = "März";
            this.gridBandMrz.Columns.Add(this.gridColumnMrzKm);
            this.gridBandMrz.Columns.Add(this.gridColumnMrzTage);
            this.gridBandMrz.MinWidth = 7;
            this.gridBandMrz.Name = "gridBandMrz";
            this.gridBandMrz.VisibleIndex = 3;
            this.gridBandMrz.Width = 100;
            // 
            // gridColumnMrzKm
            // 
            this.gridColumnMrzKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnMrzKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnMrzKm.Caption = "km";
            this.gridColumnMrzKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnMrzKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnMrzKm.FieldName = "Mrz_km";
            this.gridColumnMrzKm.Name = "gridColumnMrzKm";
            this.gridColumnMrzKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mrz_km", "{0:d} km")});
            this.gridColumnMrzKm.Visible = true;
            this.gridColumnMrzKm.Width = 50;
            // 
            // gridColumnMrzTage
            // 
            this.gridColumnMrzTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnMrzTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnMrzTage.Caption = "Tage";
            this.gridColumnMrzTage.FieldName = "Mrz_Tage";
            this.gridColumnMrzTage.Name = "gridColumnMrzTage";
            this.gridColumnMrzTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mrz_Tage", "{0:d}")});
            this.gridColumnMrzTage.Visible = true;
            this.gridColumnMrzTage.Width = 50;
            // 
            // gridBandApr
            // 
            this.gridBandApr.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandApr.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandApr.Caption = "April";
            this.gridBandApr.Columns.Add(this.gridColumnAprKm);
            this.gridBandApr.Columns.Add(this.gridColumnAprTage);
            this.gridBandApr.MinWidth = 7;
            this.gridBandApr.Name = "gridBandApr";
            this.gridBandApr.VisibleIndex = 4;
            this.gridBandApr.Width = 100;
            // 
            // gridColumnAprKm
            // 
            this.gridColumnAprKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnAprKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnAprKm.Caption = "km";
            this.gridColumnAprKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnAprKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnAprKm.FieldName = "Apr_km";
            this.gridColumnAprKm.Name = "gridColumnAprKm";
            this.gridColumnAprKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Apr_km", "{0:d} km")});
            this.gridColumnAprKm.Visible = true;
            this.gridColumnAprKm.Width = 50;
            // 
            // gridColumnAprTage
            // 
            this.gridColumnAprTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnAprTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnAprTage.Caption = "Tage";
            this.gridColumnAprTage.FieldName = "Apr_Tage";
            this.gridColumnAprTage.Name = "gridColumnAprTage";
            this.gridColumnAprTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Apr_Tage", "{0:d}")});
            this.gridColumnAprTage.Visible = true;
            this.gridColumnAprTage.Width = 50;
            // 
            // gridBandMai
            // 
            this.gridBandMai.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandMai.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandMai.Caption = "Mai";
            this.gridBandMai.Columns.Add(this.gridColumnMaiKm);
            this.gridBandMai.Columns.Add(this.gridColumnMaiTage);
            this.gridBandMai.MinWidth = 7;
            this.gridBandMai.Name = "gridBandMai";
            this.gridBandMai.VisibleIndex = 5;
            this.gridBandMai.Width = 100;
            // 
            // gridColumnMaiKm
            // 
            this.gridColumnMaiKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnMaiKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnMaiKm.Caption = "km";
            this.gridColumnMaiKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnMaiKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnMaiKm.FieldName = "Mai_km";
            this.gridColumnMaiKm.Name = "gridColumnMaiKm";
            this.gridColumnMaiKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mai_km", "{0:d} km")});
            this.gridColumnMaiKm.Visible = true;
            this.gridColumnMaiKm.Width = 50;
            // 
            // gridColumnMaiTage
            // 
            this.gridColumnMaiTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnMaiTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnMaiTage.Caption = "Tage";
            this.gridColumnMaiTage.FieldName = "Mai_Tage";
            this.gridColumnMaiTage.Name = "gridColumnMaiTage";
            this.gridColumnMaiTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Mai_Tage", "{0:d}")});
            this.gridColumnMaiTage.Visible = true;
            this.gridColumnMaiTage.Width = 50;
            // 
            // gridBandJun
            // 
            this.gridBandJun.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandJun.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandJun.Caption = "Juni";
            this.gridBandJun.Columns.Add(this.gridColumnJunKm);
            this.gridBandJun.Columns.Add(this.gridColumnJunTage);
            this.gridBandJun.MinWidth = 7;
            this.gridBandJun.Name = "gridBandJun";
            this.gridBandJun.VisibleIndex = 6;
            this.gridBandJun.Width = 100;
            // 
            // gridColumnJunKm
            // 
            this.gridColumnJunKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnJunKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnJunKm.Caption = "km";
            this.gridColumnJunKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnJunKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnJunKm.FieldName = "Jun_km";
            this.gridColumnJunKm.Name = "gridColumnJunKm";
            this.gridColumnJunKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jun_km", "{0:d} km")});
            this.gridColumnJunKm.Visible = true;
            this.gridColumnJunKm.Width = 50;
            // 
            // gridColumnJunTage
            // 
            this.gridColumnJunTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnJunTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnJunTage.Caption = "Tage";
            this.gridColumnJunTage.FieldName = "Jun_Tage";
            this.gridColumnJunTage.Name = "gridColumnJunTage";
            this.gridColumnJunTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jun_Tage", "{0:d}")});
            this.gridColumnJunTage.Visible = true;
            this.gridColumnJunTage.Width = 50;
            // 
            // gridBandJul
            // 
            this.gridBandJul.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandJul.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandJul.Caption = "Juli";
            this.gridBandJul.Columns.Add(this.gridColumnJulKm);
            this.gridBandJul.Columns.Add(this.gridColumnJulTage);
            this.gridBandJul.MinWidth = 7;
            this.gridBandJul.Name = "gridBandJul";
            this.gridBandJul.VisibleIndex = 7;
            this.gridBandJul.Width = 100;
            // 
            // gridColumnJulKm
            // 
            this.gridColumnJulKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnJulKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnJulKm.Caption = "km";
            this.gridColumnJulKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnJulKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnJulKm.FieldName = "Jul_km";
            this.gridColumnJulKm.Name = "gridColumnJulKm";
            this.gridColumnJulKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jul_km", "{0:d} km")});
            this.gridColumnJulKm.Visible = true;
            this.gridColumnJulKm.Width = 50;
            // 
            // gridColumnJulTage
            // 
            this.gridColumnJulTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnJulTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnJulTage.Caption = "Tage";
            this.gridColumnJulTage.FieldName = "Jul_Tage";
            this.gridColumnJulTage.Name = "gridColumnJulTage";
            this.gridColumnJulTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Jul_Tage", "{0:d}")});
            this.gridColumnJulTage.Visible = true;
            this.gridColumnJulTage.Width = 50;
            // 
            // gridBandAug
            // 
            this.gridBandAug.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandAug.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandAug.Caption = "August";
            this.gridBandAug.Columns.Add(this.gridColumnAugKm);
            this.gridBandAug.Columns.Add(this.gridColumnAugTage);
            this.gridBandAug.MinWidth = 7;
            this.gridBandAug.Name = "gridBandAug";
            this.gridBandAug.VisibleIndex = 8;
            this.gridBandAug.Width = 100;
            // 
            // gridColumnAugKm
            // 
            this.gridColumnAugKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnAugKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnAugKm.Caption = "km";
            this.gridColumnAugKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnAugKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnAugKm.FieldName = "Aug_km";
            this.gridColumnAugKm.Name = "gridColumnAugKm";
            this.gridColumnAugKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Aug_km", "{0:d} km")});
            this.gridColumnAugKm.Visible = true;
            this.gridColumnAugKm.Width = 50;
            // 
            // gridColumnAugTage
            // 
            this.gridColumnAugTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnAugTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnAugTage.Caption = "Tage";
            this.gridColumnAugTage.FieldName = "Aug_Tage";
            this.gridColumnAugTage.Name = "gridColumnAugTage";
            this.gridColumnAugTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Aug_Tage", "{0:d}")});
            this.gridColumnAugTage.Visible = true;
            this.gridColumnAugTage.Width = 50;
            // 
            // gridBandSep
            // 
            this.gridBandSep.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandSep.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandSep.Caption = "September";
            this.gridBandSep.Columns.Add(this.gridColumnSepKm);
            this.gridBandSep.Columns.Add(this.gridColumnSepTage);
            this.gridBandSep.MinWidth = 7;
            this.gridBandSep.Name = "gridBandSep";
            this.gridBandSep.VisibleIndex = 9;
            this.gridBandSep.Width = 100;
            // 
            // gridColumnSepKm
            // 
            this.gridColumnSepKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnSepKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnSepKm.Caption = "km";
            this.gridColumnSepKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnSepKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnSepKm.FieldName = "Sep_km";
            this.gridColumnSepKm.Name = "gridColumnSepKm";
            this.gridColumnSepKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sep_km", "{0:d} km")});
            this.gridColumnSepKm.Visible = true;
            this.gridColumnSepKm.Width = 50;
            // 
            // gridColumnSepTage
            // 
            this.gridColumnSepTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnSepTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnSepTage.Caption = "Tage";
            this.gridColumnSepTage.FieldName = "Sep_Tage";
            this.gridColumnSepTage.Name = "gridColumnSepTage";
            this.gridColumnSepTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sep_Tage", "{0:d}")});
            this.gridColumnSepTage.Visible = true;
            this.gridColumnSepTage.Width = 50;
            // 
            // gridBandOkt
            // 
            this.gridBandOkt.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandOkt.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandOkt.Caption = "Oktober";
            this.gridBandOkt.Columns.Add(this.gridColumnOktKm);
            this.gridBandOkt.Columns.Add(this.gridColumnOktTage);
            this.gridBandOkt.MinWidth = 7;
            this.gridBandOkt.Name = "gridBandOkt";
            this.gridBandOkt.VisibleIndex = 10;
            this.gridBandOkt.Width = 100;
            // 
            // gridColumnOktKm
            // 
            this.gridColumnOktKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnOktKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnOktKm.Caption = "km";
            this.gridColumnOktKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnOktKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnOktKm.FieldName = "Okt_km";
            this.gridColumnOktKm.Name = "gridColumnOktKm";
            this.gridColumnOktKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Okt_km", "{0:d} km")});
            this.gridColumnOktKm.Visible = true;
            this.gridColumnOktKm.Width = 50;
            // 
            // gridColumnOktTage
            // 
            this.gridColumnOktTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnOktTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnOktTage.Caption = "Tage";
            this.gridColumnOktTage.FieldName = "Okt_Tage";
            this.gridColumnOktTage.Name = "gridColumnOktTage";
            this.gridColumnOktTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Okt_Tage", "{0:d}")});
            this.gridColumnOktTage.Visible = true;
            this.gridColumnOktTage.Width = 50;
            // 
            // gridBandNov
            // 
            this.gridBandNov.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandNov.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandNov.Caption = "November";
            this.gridBandNov.Columns.Add(this.gridColumnNovKm);
            this.gridBandNov.Columns.Add(this.gridColumnNovTage);
            this.gridBandNov.MinWidth = 7;
            this.gridBandNov.Name = "gridBandNov";
            this.gridBandNov.VisibleIndex = 11;
            this.gridBandNov.Width = 100;
            // 
            // gridColumnNovKm
            // 
            this.gridColumnNovKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnNovKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnNovKm.Caption = "km";
            this.gridColumnNovKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnNovKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnNovKm.FieldName = "Nov_km";
            this.gridColumnNovKm.Name = "gridColumnNovKm";
            this.gridColumnNovKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Nov_km", "{0:d} km")});
            this.gridColumnNovKm.Visible = true;
            this.gridColumnNovKm.Width = 50;
            // 
            // gridColumnNovTage
            // 
            this.gridColumnNovTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnNovTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnNovTage.Caption = "Tage";
            this.gridColumnNovTage.FieldName = "Nov_Tage";
            this.gridColumnNovTage.Name = "gridColumnNovTage";
            this.gridColumnNovTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Nov_Tage", "{0:d}")});
            this.gridColumnNovTage.Visible = true;
            this.gridColumnNovTage.Width = 50;
            // 
            // gridBandDez
            // 
            this.gridBandDez.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandDez.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandDez.Caption = "Dezember";
            this.gridBandDez.Columns.Add(this.gridColumnDezKm);
            this.gridBandDez.Columns.Add(this.gridColumnDezTage);
            this.gridBandDez.MinWidth = 7;
            this.gridBandDez.Name = "gridBandDez";
            this.gridBandDez.VisibleIndex = 12;
            this.gridBandDez.Width = 100;
            // 
            // gridColumnDezKm
            // 
            this.gridColumnDezKm.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnDezKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnDezKm.Caption = "km";
            this.gridColumnDezKm.DisplayFormat.FormatString = "{0:d} km";
            this.gridColumnDezKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnDezKm.FieldName = "Dez_km";
            this.gridColumnDezKm.Name = "gridColumnDezKm";
            this.gridColumnDezKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Dez_km", "{0:d} km")});
            this.gridColumnDezKm.Visible = true;
            this.gridColumnDezKm.Width = 50;
            // 
            // gridColumnDezTage
            // 
            this.gridColumnDezTage.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnDezTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnDezTage.Caption = "Tage";
            this.gridColumnDezTage.FieldName = "Dez_Tage";
            this.gridColumnDezTage.Name = "gridColumnDezTage";
            this.gridColumnDezTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Dez_Tage", "{0:d}")});
            this.gridColumnDezTage.Visible = true;
            this.gridColumnDezTage.Width = 50;
            // 
            // gridBandSum
            // 
            this.gridBandSum.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBandSum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBandSum.Caption = "Summe";
            this.gridBandSum.Columns.Add(this.GridColumnSumKm);
            this.gridBandSum.Columns.Add(this.GridColumnSumTage);
            this.gridBandSum.MinWidth = 7;
            this.gridBandSum.Name = "gridBandSum";
            this.gridBandSum.VisibleIndex = 13;
            this.gridBandSum.Width = 100;
            // 
            // GridColumnSumKm
            // 
            this.GridColumnSumKm.AppearanceHeader.Options.UseTextOptions = true;
            this.GridColumnSumKm.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.GridColumnSumKm.Caption = "km";
            this.GridColumnSumKm.DisplayFormat.FormatString = "{0:d} km";
            this.GridColumnSumKm.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridColumnSumKm.FieldName = "Sum_km";
            this.GridColumnSumKm.Name = "GridColumnSumKm";
            this.GridColumnSumKm.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sum_km", "{0:d} km")});
            this.GridColumnSumKm.Visible = true;
            this.GridColumnSumKm.Width = 50;
            // 
            // GridColumnSumTage
            // 
            this.GridColumnSumTage.AppearanceHeader.Options.UseTextOptions = true;
            this.GridColumnSumTage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.GridColumnSumTage.Caption = "Tage";
            this.GridColumnSumTage.FieldName = "Sum_Tage";
            this.GridColumnSumTage.Name = "GridColumnSumTage";
            this.GridColumnSumTage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sum_Tage", "{0:d}")});
            this.GridColumnSumTage.Visible = true;
            this.GridColumnSumTage.Width = 50;
            // 
            // autoGridColumnInitializer1
            // 
            this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.AutoSize = true;
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            this.standaloneBarDockControl1.Manager = this.barManager1;
            this.standaloneBarDockControl1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(845, 20);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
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
            this.bar1.FloatLocation = new System.Drawing.Point(569, 183);
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar1.Text = "Tools";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.barDockControlTop.Size = new System.Drawing.Size(845, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 593);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.barDockControlBottom.Size = new System.Drawing.Size(845, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 593);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(845, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 593);
            // 
            // GBPkwKmGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.standaloneBarDockControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "GBPkwKmGridControl";
            this.Size = new System.Drawing.Size(845, 593);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnJankm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnJanTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnFebKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnFebTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnMrzKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnMrzTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnAprKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnAprTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnMaiKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnMaiTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnJunKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnJunTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnJulKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnJulTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnAugKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnAugTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnSepKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnSepTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnOktKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnOktTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnNovKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnNovTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnDezKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnDezTage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnMitarbeiter;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridColumnJahr;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn GridColumnSumKm;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn GridColumnSumTage;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandMain;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandJan;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandFeb;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandMrz;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandApr;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandMai;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandJun;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandJul;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandAug;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandSep;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandOkt;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandNov;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandDez;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandSum;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
    }
}

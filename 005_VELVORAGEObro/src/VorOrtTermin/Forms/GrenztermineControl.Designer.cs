namespace VELVORA.GEObüro.VorOrtTermin.Forms
{
    partial class GrenztermineControl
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDokument = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDatum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVorgangsart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAdresse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrist = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEnde = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBemerkung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZugestimmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAnwesend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridViewMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnButtonLadungen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditLadungen = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridColumnGrenzterminStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminVorgangsartId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminDatum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDatumUhrzeit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnGrenzterminFrist = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminEnde = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminAuftrag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminGemarkung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminOrt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminÖbVI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGrenzterminBearbeiter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonAnwenden = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditTermineImZeitbereich = new DevExpress.XtraEditors.CheckEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.checkEditNurAktuelleTermine = new DevExpress.XtraEditors.CheckEdit();
            this.dateEditBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.dateEditVon = new VELVORA.Core.Forms.GBDateTimePicker();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditLadungen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.Windows.Forms.Control)this.layoutControl1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditTermineImZeitbereich.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNurAktuelleTermine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            base.SuspendLayout();
            // 
            // gridViewDetails
            // 
            ((DevExpress.XtraGrid.Views.Base.ColumnView)(this.gridViewDetails)).Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumnDokument, this.gridColumnStatus, this.gridColumnDatum, this.gridColumnVorgangsart, this.gridColumnAdresse, this.gridColumnFrist, this.gridColumnEnde, this.gridColumnBemerkung, this.gridColumnZugestimmt, this.gridColumnAnwesend });
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.gridViewDetails)).DetailHeight = 239;
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.gridViewDetails)).GridControl = this.gridControl1;
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.gridViewDetails)).Name = "gridViewDetails";
            ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior)(this.gridViewDetails.OptionsBehavior)).AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior)(this.gridViewDetails.OptionsBehavior)).ReadOnly = true;
            this.gridViewDetails.OptionsView.ColumnAutoWidth = false;
            this.gridViewDetails.OptionsView.ShowGroupPanel = false;
            ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsView)(this.gridViewDetails.OptionsView)).ShowViewCaption = true;
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.gridViewDetails)).ViewCaption = "Bereits erstellte Dokumente";
            // 
            // gridColumnDokument
            // 
            this.gridColumnDokument.Caption = "Dokument";
            this.gridColumnDokument.FieldName = "DokumentId";
            this.gridColumnDokument.Name = "gridColumnDokument";
            this.gridColumnDokument.UnboundDataType = typeof(int);
            this.gridColumnDokument.Visible = true;
            this.gridColumnDokument.VisibleIndex = 0;
            this.gridColumnDokument.Width = 29;
            // 
            // gridColumnStatus
            // 
            this.gridColumnStatus.Caption = "Status";
            this.gridColumnStatus.FieldName = "BeteiligteStatus";
            this.gridColumnStatus.Name = "gridColumnStatus";
            this.gridColumnStatus.UnboundDataType = typeof(int);
            this.gridColumnStatus.Visible = true;
            this.gridColumnStatus.VisibleIndex = 1;
            this.gridColumnStatus.Width = 35;
            // 
            // gridColumnDatum
            // 
            this.gridColumnDatum.Caption = "Datum";
            this.gridColumnDatum.FieldName = "Datum";
            this.gridColumnDatum.Name = "gridColumnDatum";
            this.gridColumnDatum.UnboundDataType = typeof(System.DateTime);
            this.gridColumnDatum.Visible = true;
            this.gridColumnDatum.VisibleIndex = 2;
            // 
            // gridColumnVorgangsart
            // 
            this.gridColumnVorgangsart.Caption = "Vorgangsart";
            this.gridColumnVorgangsart.FieldName = "VorgangsartId";
            this.gridColumnVorgangsart.Name = "gridColumnVorgangsart";
            this.gridColumnVorgangsart.UnboundDataType = typeof(int);
            this.gridColumnVorgangsart.Visible = true;
            this.gridColumnVorgangsart.VisibleIndex = 3;
            this.gridColumnVorgangsart.Width = 225;
            // 
            // gridColumnAdresse
            // 
            this.gridColumnAdresse.Caption = "Adresse";
            this.gridColumnAdresse.FieldName = "AdresseId";
            this.gridColumnAdresse.Name = "gridColumnAdresse";
            this.gridColumnAdresse.UnboundDataType = typeof(int);
            this.gridColumnAdresse.Visible = true;
            this.gridColumnAdresse.VisibleIndex = 4;
            this.gridColumnAdresse.Width = 321;
            // 
            // gridColumnFrist
            // 
            this.gridColumnFrist.Caption = "Frist";
            this.gridColumnFrist.FieldName = "Frist";
            this.gridColumnFrist.Name = "gridColumnFrist";
            this.gridColumnFrist.UnboundDataType = typeof(System.DateTime);
            this.gridColumnFrist.Visible = true;
            this.gridColumnFrist.VisibleIndex = 5;
            // 
            // gridColumnEnde
            // 
            this.gridColumnEnde.Caption = "Ende";
            this.gridColumnEnde.FieldName = "Ende";
            this.gridColumnEnde.Name = "gridColumnEnde";
            this.gridColumnEnde.UnboundDataType = typeof(System.DateTime);
            this.gridColumnEnde.Visible = true;
            this.gridColumnEnde.VisibleIndex = 6;
            // 
            // gridColumnBemerkung
            // 
            this.gridColumnBemerkung.Caption = "Bemerkung";
            this.gridColumnBemerkung.FieldName = "Bemerkung";
            this.gridColumnBemerkung.Name = "gridColumnBemerkung";
            this.gridColumnBemerkung.UnboundDataType = typeof(string);
            this.gridColumnBemerkung.Visible = true;
            this.gridColumnBemerkung.VisibleIndex = 7;
            this.gridColumnBemerkung.Width = 218;
            // 
            // gridColumnZugestimmt
            // 
            this.gridColumnZugestimmt.Caption = "Vorab zugestimmt";
            this.gridColumnZugestimmt.FieldName = "Zugestimmt";
            this.gridColumnZugestimmt.Name = "gridColumnZugestimmt";
            this.gridColumnZugestimmt.UnboundDataType = typeof(bool);
            this.gridColumnZugestimmt.Visible = true;
            this.gridColumnZugestimmt.VisibleIndex = 8;
            this.gridColumnZugestimmt.Width = 120;
            // 
            // gridColumnAnwesend
            // 
            this.gridColumnAnwesend.Caption = "anwesend";
            this.gridColumnAnwesend.FieldName = "Anwesend";
            this.gridColumnAnwesend.Name = "gridColumnAnwesend";
            // 
            // gridControl1
            // 
            ((System.Windows.Forms.Control)(this.gridControl1.EmbeddedNavigator)).Margin = new System.Windows.Forms.Padding(1);
            gridLevelNode1.LevelTemplate = this.gridViewDetails;
            gridLevelNode1.RelationName = "Beteiligte";
            ((DevExpress.XtraGrid.GridLevelNode)(this.gridControl1.LevelTree)).Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
            ((System.Windows.Forms.Control)(this.gridControl1)).Location = new System.Drawing.Point(229, 36);
            this.gridControl1.MainView = this.gridViewMain;
            ((System.Windows.Forms.Control)(this.gridControl1)).Margin = new System.Windows.Forms.Padding(2);
            ((System.Windows.Forms.Control)(this.gridControl1)).Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemButtonEditLadungen, this.repositoryItemTimeEdit1 });
            ((System.Windows.Forms.Control)(this.gridControl1)).Size = new System.Drawing.Size(1026, 869);
            ((System.Windows.Forms.Control)(this.gridControl1)).TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewMain, this.gridViewDetails });
            // 
            // gridViewMain
            // 
            ((DevExpress.XtraGrid.Views.Base.ColumnView)(this.gridViewMain)).Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumnButtonLadungen, this.gridColumnGrenzterminStatus, this.gridColumnGrenzterminVorgangsartId, this.gridColumnGrenzterminDatum, this.gridColumnDatumUhrzeit, this.gridColumnGrenzterminFrist, this.gridColumnGrenzterminEnde, this.gridColumnGrenzterminAuftrag, this.gridColumnGrenzterminGemarkung, this.gridColumnGrenzterminOrt, this.gridColumnGrenzterminÖbVI, this.gridColumnGrenzterminBearbeiter });
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.gridViewMain)).DetailHeight = 239;
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.gridViewMain)).GridControl = this.gridControl1;
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.gridViewMain)).Name = "gridViewMain";
            this.gridViewMain.OptionsDetail.ShowDetailTabs = false;
            // 
            // gridColumnButtonLadungen
            // 
            this.gridColumnButtonLadungen.Caption = "Schriftverkehr erstellen";
            this.gridColumnButtonLadungen.ColumnEdit = this.repositoryItemButtonEditLadungen;
            this.gridColumnButtonLadungen.FieldName = "Ladungen";
            this.gridColumnButtonLadungen.Name = "gridColumnButtonLadungen";
            this.gridColumnButtonLadungen.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridColumnButtonLadungen.UnboundDataType = typeof(object);
            this.gridColumnButtonLadungen.Visible = true;
            this.gridColumnButtonLadungen.VisibleIndex = 0;
            this.gridColumnButtonLadungen.Width = 155;
            // 
            // repositoryItemButtonEditLadungen
            // 
            this.repositoryItemButtonEditLadungen.AutoHeight = false;
            this.repositoryItemButtonEditLadungen.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.repositoryItemButtonEditLadungen.Name = "repositoryItemButtonEditLadungen";
            this.repositoryItemButtonEditLadungen.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // gridColumnGrenzterminStatus
            // 
            this.gridColumnGrenzterminStatus.Caption = "Ladung";
            this.gridColumnGrenzterminStatus.FieldName = "Status";
            this.gridColumnGrenzterminStatus.Name = "gridColumnGrenzterminStatus";
            this.gridColumnGrenzterminStatus.UnboundDataType = typeof(int);
            this.gridColumnGrenzterminStatus.Visible = true;
            this.gridColumnGrenzterminStatus.VisibleIndex = 1;
            this.gridColumnGrenzterminStatus.Width = 86;
            // 
            // gridColumnGrenzterminVorgangsartId
            // 
            this.gridColumnGrenzterminVorgangsartId.Caption = "Vorgangsart";
            this.gridColumnGrenzterminVorgangsartId.FieldName = "VorgangsartId";
            this.gridColumnGrenzterminVorgangsartId.Name = "gridColumnGrenzterminVorgangsartId";
            this.gridColumnGrenzterminVorgangsartId.UnboundDataType = typeof(int);
            this.gridColumnGrenzterminVorgangsartId.Visible = true;
            this.gridColumnGrenzterminVorgangsartId.VisibleIndex = 2;
            this.gridColumnGrenzterminVorgangsartId.Width = 91;
            // 
            // gridColumnGrenzterminDatum
            // 
            this.gridColumnGrenzterminDatum.Caption = "Datum";
            this.gridColumnGrenzterminDatum.FieldName = "Datum";
            this.gridColumnGrenzterminDatum.Name = "gridColumnGrenzterminDatum";
            this.gridColumnGrenzterminDatum.UnboundDataType = typeof(System.DateTime);
            this.gridColumnGrenzterminDatum.Visible = true;
            this.gridColumnGrenzterminDatum.VisibleIndex = 3;
            this.gridColumnGrenzterminDatum.Width = 79;
            // 
            // gridColumnDatumUhrzeit
            // 
            this.gridColumnDatumUhrzeit.Caption = "Uhrzeit";
            this.gridColumnDatumUhrzeit.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnDatumUhrzeit.FieldName = "Datum";
            this.gridColumnDatumUhrzeit.Name = "gridColumnDatumUhrzeit";
            this.gridColumnDatumUhrzeit.Visible = true;
            this.gridColumnDatumUhrzeit.VisibleIndex = 4;
            // 
            // repositoryItemTimeEdit1
            // 
            this.repositoryItemTimeEdit1.AutoHeight = false;
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(this.repositoryItemTimeEdit1)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemTimeEdit1.MaskSettings.Set("mask", "t");
            this.repositoryItemTimeEdit1.MaskSettings.Set("useAdvancingCaret", true);
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            this.repositoryItemTimeEdit1.UseMaskAsDisplayFormat = true;
            // 
            // gridColumnGrenzterminFrist
            // 
            this.gridColumnGrenzterminFrist.Caption = "Frist";
            this.gridColumnGrenzterminFrist.FieldName = "Frist";
            this.gridColumnGrenzterminFrist.Name = "gridColumnGrenzterminFrist";
            this.gridColumnGrenzterminFrist.UnboundDataType = typeof(System.DateTime);
            this.gridColumnGrenzterminFrist.Visible = true;
            this.gridColumnGrenzterminFrist.VisibleIndex = 5;
            this.gridColumnGrenzterminFrist.Width = 68;
            // 
            // gridColumnGrenzterminEnde
            // 
            this.gridColumnGrenzterminEnde.Caption = "Ende";
            this.gridColumnGrenzterminEnde.FieldName = "Ende";
            this.gridColumnGrenzterminEnde.Name = "gridColumnGrenzterminEnde";
            this.gridColumnGrenzterminEnde.UnboundDataType = typeof(System.DateTime);
            this.gridColumnGrenzterminEnde.Visible = true;
            this.gridColumnGrenzterminEnde.VisibleIndex = 6;
            this.gridColumnGrenzterminEnde.Width = 68;
            // 
            // gridColumnGrenzterminAuftrag
            // 
            this.gridColumnGrenzterminAuftrag.Caption = "Auftrag";
            this.gridColumnGrenzterminAuftrag.FieldName = "AuftragId";
            this.gridColumnGrenzterminAuftrag.Name = "gridColumnGrenzterminAuftrag";
            this.gridColumnGrenzterminAuftrag.UnboundDataType = typeof(int);
            this.gridColumnGrenzterminAuftrag.Visible = true;
            this.gridColumnGrenzterminAuftrag.VisibleIndex = 7;
            this.gridColumnGrenzterminAuftrag.Width = 163;
            // 
            // gridColumnGrenzterminGemarkung
            // 
            this.gridColumnGrenzterminGemarkung.Caption = "Gemarkung";
            this.gridColumnGrenzterminGemarkung.FieldName = "GemarkungsId";
            this.gridColumnGrenzterminGemarkung.Name = "gridColumnGrenzterminGemarkung";
            this.gridColumnGrenzterminGemarkung.UnboundDataType = typeof(int);
            this.gridColumnGrenzterminGemarkung.Visible = true;
            this.gridColumnGrenzterminGemarkung.VisibleIndex = 8;
            this.gridColumnGrenzterminGemarkung.Width = 163;
            // 
            // gridColumnGrenzterminOrt
            // 
            this.gridColumnGrenzterminOrt.Caption = "Ort";
            this.gridColumnGrenzterminOrt.FieldName = "Ort";
            this.gridColumnGrenzterminOrt.Name = "gridColumnGrenzterminOrt";
            this.gridColumnGrenzterminOrt.Visible = true;
            this.gridColumnGrenzterminOrt.VisibleIndex = 9;
            this.gridColumnGrenzterminOrt.Width = 189;
            // 
            // gridColumnGrenzterminÖbVI
            // 
            this.gridColumnGrenzterminÖbVI.Caption = "ÖbVI";
            this.gridColumnGrenzterminÖbVI.FieldName = "Öbvi";
            this.gridColumnGrenzterminÖbVI.Name = "gridColumnGrenzterminÖbVI";
            this.gridColumnGrenzterminÖbVI.Visible = true;
            this.gridColumnGrenzterminÖbVI.VisibleIndex = 10;
            this.gridColumnGrenzterminÖbVI.Width = 189;
            // 
            // gridColumnGrenzterminBearbeiter
            // 
            this.gridColumnGrenzterminBearbeiter.Caption = "Bearbeiter";
            this.gridColumnGrenzterminBearbeiter.FieldName = "BearbeiterId";
            this.gridColumnGrenzterminBearbeiter.Name = "gridColumnGrenzterminBearbeiter";
            this.gridColumnGrenzterminBearbeiter.Visible = true;
            this.gridColumnGrenzterminBearbeiter.VisibleIndex = 11;
            this.gridColumnGrenzterminBearbeiter.Width = 235;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            ((System.Windows.Forms.Control)(this.layoutControl1)).Controls.Add(this.simpleButtonAnwenden);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Controls.Add(this.checkEditTermineImZeitbereich);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Controls.Add(this.checkEditNurAktuelleTermine);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Controls.Add(this.dateEditBis);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Controls.Add(this.dateEditVon);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Controls.Add(this.standaloneBarDockControl1);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Controls.Add(this.gridControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            ((DevExpress.XtraLayout.Utils.BaseItemCollection)(this.layoutControl1.HiddenItems)).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup4});
            ((System.Windows.Forms.Control)(this.layoutControl1)).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Margin = new System.Windows.Forms.Padding(2);
            ((System.Windows.Forms.Control)(this.layoutControl1)).Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2255, 114, 975, 600);
            this.layoutControl1.Root = this.layoutControlGroup1;
            ((System.Windows.Forms.Control)(this.layoutControl1)).Size = new System.Drawing.Size(1267, 917);
            ((System.Windows.Forms.Control)(this.layoutControl1)).TabIndex = 0;
            ((System.Windows.Forms.Control)(this.layoutControl1)).Text = "layoutControl1";
            // 
            // simpleButtonAnwenden
            // 
            ((System.Windows.Forms.Control)(this.simpleButtonAnwenden)).Location = new System.Drawing.Point(24, 185);
            ((System.Windows.Forms.Control)(this.simpleButtonAnwenden)).Name = "simpleButtonAnwenden";
            ((System.Windows.Forms.Control)(this.simpleButtonAnwenden)).Size = new System.Drawing.Size(179, 22);
            this.simpleButtonAnwenden.StyleController = this.layoutControl1;
            ((System.Windows.Forms.Control)(this.simpleButtonAnwenden)).TabIndex = 10;
            ((System.Windows.Forms.Control)(this.simpleButtonAnwenden)).Text = "Anwenden";
            // 
            // checkEditTermineImZeitbereich
            // 
            ((System.Windows.Forms.Control)(this.checkEditTermineImZeitbereich)).Location = new System.Drawing.Point(24, 69);
            ((DevExpress.XtraEditors.BaseEdit)(this.checkEditTermineImZeitbereich)).MenuManager = this.barManager1;
            ((System.Windows.Forms.Control)(this.checkEditTermineImZeitbereich)).Name = "checkEditTermineImZeitbereich";
            this.checkEditTermineImZeitbereich.Properties.Caption = "Alle Termine im Zeitbereich";
            this.checkEditTermineImZeitbereich.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.RadioButton;
            this.checkEditTermineImZeitbereich.Properties.RadioGroupIndex = 0;
            ((System.Windows.Forms.Control)(this.checkEditTermineImZeitbereich)).Size = new System.Drawing.Size(179, 20);
            this.checkEditTermineImZeitbereich.StyleController = this.layoutControl1;
            ((System.Windows.Forms.Control)(this.checkEditTermineImZeitbereich)).TabIndex = 9;
            ((DevExpress.XtraEditors.BaseEdit)(this.checkEditTermineImZeitbereich)).TabStop = false;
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
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar1.Text = "Tools";
            // 
            // standaloneBarDockControl1
            // 
            ((System.Windows.Forms.Control)(this.standaloneBarDockControl1)).CausesValidation = false;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(229, 12);
            ((DevExpress.XtraBars.Controls.CustomControl)(this.standaloneBarDockControl1)).Manager = this.barManager1;
            ((System.Windows.Forms.Control)(this.standaloneBarDockControl1)).Margin = new System.Windows.Forms.Padding(2);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(1026, 20);
            ((System.Windows.Forms.Control)(this.standaloneBarDockControl1)).Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            ((System.Windows.Forms.Control)(this.barDockControlTop)).CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraBars.Controls.CustomControl)(this.barDockControlTop)).Manager = this.barManager1;
            ((System.Windows.Forms.Control)(this.barDockControlTop)).Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlTop.Size = new System.Drawing.Size(1267, 0);
            // 
            // barDockControlBottom
            // 
            ((System.Windows.Forms.Control)(this.barDockControlBottom)).CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 917);
            ((DevExpress.XtraBars.Controls.CustomControl)(this.barDockControlBottom)).Manager = this.barManager1;
            ((System.Windows.Forms.Control)(this.barDockControlBottom)).Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlBottom.Size = new System.Drawing.Size(1267, 0);
            // 
            // barDockControlLeft
            // 
            ((System.Windows.Forms.Control)(this.barDockControlLeft)).CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraBars.Controls.CustomControl)(this.barDockControlLeft)).Manager = this.barManager1;
            ((System.Windows.Forms.Control)(this.barDockControlLeft)).Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 917);
            // 
            // barDockControlRight
            // 
            ((System.Windows.Forms.Control)(this.barDockControlRight)).CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1267, 0);
            ((DevExpress.XtraBars.Controls.CustomControl)(this.barDockControlRight)).Manager = this.barManager1;
            ((System.Windows.Forms.Control)(this.barDockControlRight)).Margin = new System.Windows.Forms.Padding(2);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 917);
            // 
            // checkEditNurAktuelleTermine
            // 
            ((System.Windows.Forms.Control)(this.checkEditNurAktuelleTermine)).Location = new System.Drawing.Point(24, 45);
            ((DevExpress.XtraEditors.BaseEdit)(this.checkEditNurAktuelleTermine)).MenuManager = this.barManager1;
            ((System.Windows.Forms.Control)(this.checkEditNurAktuelleTermine)).Name = "checkEditNurAktuelleTermine";
            this.checkEditNurAktuelleTermine.Properties.Caption = "Nur aktuelle Termine";
            this.checkEditNurAktuelleTermine.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.RadioButton;
            this.checkEditNurAktuelleTermine.Properties.RadioGroupIndex = 0;
            ((System.Windows.Forms.Control)(this.checkEditNurAktuelleTermine)).Size = new System.Drawing.Size(179, 20);
            this.checkEditNurAktuelleTermine.StyleController = this.layoutControl1;
            ((System.Windows.Forms.Control)(this.checkEditNurAktuelleTermine)).TabIndex = 8;
            ((DevExpress.XtraEditors.BaseEdit)(this.checkEditNurAktuelleTermine)).TabStop = false;
            // 
            // dateEditBis
            // 
            this.dateEditBis.EditValue = null;
            ((System.Windows.Forms.Control)(this.dateEditBis)).Location = new System.Drawing.Point(24, 149);
            ((DevExpress.XtraEditors.BaseEdit)(this.dateEditBis)).MenuManager = this.barManager1;
            ((System.Windows.Forms.Control)(this.dateEditBis)).Name = "dateEditBis";
            ((System.Windows.Forms.Control)(this.dateEditBis)).Size = new System.Drawing.Size(179, 20);
            this.dateEditBis.StyleController = this.layoutControl1;
            ((System.Windows.Forms.Control)(this.dateEditBis)).TabIndex = 6;
            // 
            // dateEditVon
            // 
            this.dateEditVon.EditValue = null;
            ((System.Windows.Forms.Control)(this.dateEditVon)).Location = new System.Drawing.Point(24, 109);
            ((DevExpress.XtraEditors.BaseEdit)(this.dateEditVon)).MenuManager = this.barManager1;
            ((System.Windows.Forms.Control)(this.dateEditVon)).Name = "dateEditVon";
            ((System.Windows.Forms.Control)(this.dateEditVon)).Size = new System.Drawing.Size(179, 20);
            this.dateEditVon.StyleController = this.layoutControl1;
            ((System.Windows.Forms.Control)(this.dateEditVon)).TabIndex = 5;
            // 
            // layoutControlGroup4
            // 
            ((DevExpress.XtraLayout.LayoutGroup)(this.layoutControlGroup4)).GroupBordersVisible = false;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup4)).Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup4)).Name = "layoutControlGroup4";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup4)).Size = new System.Drawing.Size(1, 963);
            // 
            // layoutControlGroup1
            // 
            ((DevExpress.XtraLayout.LayoutGroup)(this.layoutControlGroup1)).EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraLayout.LayoutGroup)(this.layoutControlGroup1)).GroupBordersVisible = false;
            ((DevExpress.XtraLayout.Utils.BaseItemCollection)(this.layoutControlGroup1.Items)).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem8,
            this.layoutControlGroup2,
            this.splitterItem1});
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup1)).Name = "Root";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup1)).Size = new System.Drawing.Size(1267, 917);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup1)).TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = this.gridControl1;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem1)).Location = new System.Drawing.Point(217, 24);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem1)).MinSize = new System.Drawing.Size(104, 24);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem1)).Name = "layoutControlItem1";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem1)).Size = new System.Drawing.Size(1030, 873);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem1)).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem1)).TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = this.standaloneBarDockControl1;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem8)).Location = new System.Drawing.Point(217, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem8)).Name = "layoutControlItem8";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem8)).Size = new System.Drawing.Size(1030, 24);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem8)).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem8)).TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            ((DevExpress.XtraLayout.Utils.BaseItemCollection)(this.layoutControlGroup2.Items)).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6});
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup2)).Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup2)).Name = "layoutControlGroup2";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup2)).Size = new System.Drawing.Size(207, 897);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlGroup2)).Text = "Filter";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.dateEditVon;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem2)).Location = new System.Drawing.Point(0, 48);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem2)).Name = "layoutControlItem2";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem2)).Size = new System.Drawing.Size(183, 40);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem2)).Text = "Von:";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem2)).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem2)).TextSize = new System.Drawing.Size(22, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.dateEditBis;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem3)).Location = new System.Drawing.Point(0, 88);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem3)).Name = "layoutControlItem3";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem3)).Size = new System.Drawing.Size(183, 40);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem3)).Text = "Bis:";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem3)).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem3)).TextSize = new System.Drawing.Size(22, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.checkEditNurAktuelleTermine;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem4)).Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem4)).Name = "layoutControlItem4";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem4)).Size = new System.Drawing.Size(183, 24);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem4)).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem4)).TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEditTermineImZeitbereich;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem5)).Location = new System.Drawing.Point(0, 24);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem5)).Name = "layoutControlItem5";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem5)).Size = new System.Drawing.Size(183, 24);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem5)).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem5)).TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.simpleButtonAnwenden;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem6)).Location = new System.Drawing.Point(0, 128);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem6)).Name = "layoutControlItem6";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem6)).Size = new System.Drawing.Size(183, 724);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem6)).Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 12, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem6)).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.layoutControlItem6)).TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.splitterItem1)).Location = new System.Drawing.Point(207, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.splitterItem1)).Name = "splitterItem1";
            ((DevExpress.XtraLayout.BaseLayoutItem)(this.splitterItem1)).Size = new System.Drawing.Size(10, 897);
            // 
            // autoGridColumnInitializer1
            // 
            this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // GrenztermineControl
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.layoutControl1);
            base.Controls.Add(this.barDockControlLeft);
            base.Controls.Add(this.barDockControlRight);
            base.Controls.Add(this.barDockControlBottom);
            base.Controls.Add(this.barDockControlTop);
            base.Margin = new System.Windows.Forms.Padding(2);
            base.Name = "GrenztermineControl";
            base.Size = new System.Drawing.Size(1267, 917);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditLadungen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.Windows.Forms.Control)this.layoutControl1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditTermineImZeitbereich.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNurAktuelleTermine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion

        public VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer AutoGridColumnInitializer => autoGridColumnInitializer1;
        public DevExpress.XtraLayout.LayoutControl LayoutControl => layoutControl1;
        public DevExpress.XtraGrid.GridControl GridControl => gridControl1;
        public DevExpress.XtraGrid.Views.Grid.GridView GridViewMain => gridViewMain;
        public DevExpress.XtraGrid.Views.Grid.GridView GridViewDetails => gridViewDetails;
        public DevExpress.XtraEditors.CheckEdit RadioButtonNurAktuelleTermine => checkEditNurAktuelleTermine;
        public DevExpress.XtraEditors.CheckEdit RadioButtonTermineImZeitbereich => checkEditTermineImZeitbereich;
        public DevExpress.XtraEditors.SimpleButton ButtonAnwenden => simpleButtonAnwenden;
        public DevExpress.XtraEditors.DateEdit Von => dateEditVon;
        public DevExpress.XtraEditors.DateEdit Bis => dateEditBis;
        public DevExpress.XtraBars.Bar Bar => bar1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewMain;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDetails;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDokument;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatum;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVorgangsart;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAdresse;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrist;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEnde;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBemerkung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatus;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnZugestimmt;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAnwesend;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminDatum;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminAuftrag;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminGemarkung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminOrt;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminÖbVI;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminBearbeiter;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminFrist;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminEnde;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGrenzterminVorgangsartId;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnButtonLadungen;
        public DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditLadungen;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatumUhrzeit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private Core.Forms.GBDateTimePicker dateEditBis;
        private Core.Forms.GBDateTimePicker dateEditVon;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.CheckEdit checkEditTermineImZeitbereich;
        private DevExpress.XtraEditors.CheckEdit checkEditNurAktuelleTermine;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAnwenden;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    }
}

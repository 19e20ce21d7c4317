namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    partial class FahrtUndReisekostenBerechnungControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FahrtUndReisekostenBerechnungControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnBeschreibung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEinstellungen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNebenkosten = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBerechnen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCalcEditKosten = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
            this.repositoryItemSpinEditAnzahl = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemSpinEditAnzahlAußendiensttage = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemButtonEditFloat = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonEditCurrency = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.comboBoxVorgabe = new VELVORA.Core.Forms.Controls.EnumComboBox();
            this.labelVorgabe = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEditKosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditAnzahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditAnzahlAußendiensttage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFloat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCalcEditKosten,
            this.repositoryItemSpinEditAnzahl,
            this.repositoryItemSpinEditAnzahlAußendiensttage,
            this.repositoryItemButtonEditFloat,
            this.repositoryItemButtonEditCurrency});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnBeschreibung,
            this.gridColumnEinstellungen,
            this.gridColumnNebenkosten,
            this.gridColumnBerechnen});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.FocusLeaveOnTab = true;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridView1.OptionsFind.AllowFindPanel = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEdit);
            // 
            // gridColumnBeschreibung
            // 
            this.gridColumnBeschreibung.FieldName = "Name";
            this.gridColumnBeschreibung.Name = "gridColumnBeschreibung";
            this.gridColumnBeschreibung.OptionsColumn.AllowEdit = false;
            this.gridColumnBeschreibung.OptionsColumn.AllowFocus = false;
            this.gridColumnBeschreibung.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnBeschreibung.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnBeschreibung.OptionsColumn.AllowMove = false;
            this.gridColumnBeschreibung.OptionsColumn.AllowShowHide = false;
            this.gridColumnBeschreibung.OptionsColumn.ReadOnly = true;
            this.gridColumnBeschreibung.OptionsColumn.ShowCaption = false;
            resources.ApplyResources(this.gridColumnBeschreibung, "gridColumnBeschreibung");
            // 
            // gridColumnEinstellungen
            // 
            this.gridColumnEinstellungen.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnEinstellungen.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnEinstellungen, "gridColumnEinstellungen");
            this.gridColumnEinstellungen.FieldName = "Einstellungen";
            this.gridColumnEinstellungen.Name = "gridColumnEinstellungen";
            this.gridColumnEinstellungen.OptionsColumn.ReadOnly = true;
            this.gridColumnEinstellungen.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // gridColumnNebenkosten
            // 
            this.gridColumnNebenkosten.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnNebenkosten.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnNebenkosten, "gridColumnNebenkosten");
            this.gridColumnNebenkosten.FieldName = "Nebenkosten";
            this.gridColumnNebenkosten.Name = "gridColumnNebenkosten";
            this.gridColumnNebenkosten.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // gridColumnBerechnen
            // 
            this.gridColumnBerechnen.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnBerechnen.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnBerechnen, "gridColumnBerechnen");
            this.gridColumnBerechnen.FieldName = "Berechnen";
            this.gridColumnBerechnen.Name = "gridColumnBerechnen";
            // 
            // repositoryItemCalcEditKosten
            // 
            resources.ApplyResources(this.repositoryItemCalcEditKosten, "repositoryItemCalcEditKosten");
            this.repositoryItemCalcEditKosten.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemCalcEditKosten.Buttons"))))});
            this.repositoryItemCalcEditKosten.Mask.EditMask = resources.GetString("repositoryItemCalcEditKosten.Mask.EditMask");
            this.repositoryItemCalcEditKosten.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemCalcEditKosten.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemCalcEditKosten.Name = "repositoryItemCalcEditKosten";
            // 
            // repositoryItemSpinEditAnzahl
            // 
            resources.ApplyResources(this.repositoryItemSpinEditAnzahl, "repositoryItemSpinEditAnzahl");
            this.repositoryItemSpinEditAnzahl.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEditAnzahl.Mask.EditMask = resources.GetString("repositoryItemSpinEditAnzahl.Mask.EditMask");
            this.repositoryItemSpinEditAnzahl.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemSpinEditAnzahl.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemSpinEditAnzahl.Name = "repositoryItemSpinEditAnzahl";
            // 
            // repositoryItemSpinEditAnzahlAußendiensttage
            // 
            resources.ApplyResources(this.repositoryItemSpinEditAnzahlAußendiensttage, "repositoryItemSpinEditAnzahlAußendiensttage");
            this.repositoryItemSpinEditAnzahlAußendiensttage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEditAnzahlAußendiensttage.Mask.EditMask = resources.GetString("repositoryItemSpinEditAnzahlAußendiensttage.Mask.EditMask");
            this.repositoryItemSpinEditAnzahlAußendiensttage.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemSpinEditAnzahlAußendiensttage.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemSpinEditAnzahlAußendiensttage.Name = "repositoryItemSpinEditAnzahlAußendiensttage";
            this.repositoryItemSpinEditAnzahlAußendiensttage.ValueChanged += new System.EventHandler(this.repositoryItemSpinEditAnzahlAußendiensttage_ValueChanged);
            // 
            // repositoryItemButtonEditFloat
            // 
            resources.ApplyResources(this.repositoryItemButtonEditFloat, "repositoryItemButtonEditFloat");
            this.repositoryItemButtonEditFloat.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEditFloat.Buttons"))))});
            this.repositoryItemButtonEditFloat.Mask.EditMask = resources.GetString("repositoryItemButtonEditFloat.Mask.EditMask");
            this.repositoryItemButtonEditFloat.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemButtonEditFloat.Mask.MaskType")));
            this.repositoryItemButtonEditFloat.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemButtonEditFloat.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemButtonEditFloat.Name = "repositoryItemButtonEditFloat";
            this.repositoryItemButtonEditFloat.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemButtonEditFloat.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit_ButtonClick);
            // 
            // repositoryItemButtonEditCurrency
            // 
            resources.ApplyResources(this.repositoryItemButtonEditCurrency, "repositoryItemButtonEditCurrency");
            this.repositoryItemButtonEditCurrency.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEditCurrency.Buttons"))))});
            this.repositoryItemButtonEditCurrency.Mask.EditMask = resources.GetString("repositoryItemButtonEditCurrency.Mask.EditMask");
            this.repositoryItemButtonEditCurrency.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemButtonEditCurrency.Mask.MaskType")));
            this.repositoryItemButtonEditCurrency.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemButtonEditCurrency.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemButtonEditCurrency.Name = "repositoryItemButtonEditCurrency";
            this.repositoryItemButtonEditCurrency.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemButtonEditCurrency.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit_ButtonClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxVorgabe);
            this.panel1.Controls.Add(this.labelVorgabe);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // comboBoxVorgabe
            // 
            this.comboBoxVorgabe.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxVorgabe, "comboBoxVorgabe");
            this.comboBoxVorgabe.Name = "comboBoxVorgabe";
            this.comboBoxVorgabe.Tag = "BerechnungsVorgabe";
            this.comboBoxVorgabe.SelectedIndexChanged += new System.EventHandler(this.comboBoxVorgabe_SelectedIndexChanged);
            // 
            // labelVorgabe
            // 
            resources.ApplyResources(this.labelVorgabe, "labelVorgabe");
            this.labelVorgabe.Name = "labelVorgabe";
            // 
            // FahrtUndReisekostenBerechnungControl
            // 
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panel1);
            this.Name = "FahrtUndReisekostenBerechnungControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEditKosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditAnzahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditAnzahlAußendiensttage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFloat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeschreibung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEinstellungen;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNebenkosten;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBerechnen;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEditKosten;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditAnzahl;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditAnzahlAußendiensttage;
        private VELVORA.Core.Forms.GBPanel panel1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditFloat;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditCurrency;
        private VELVORA.Core.Forms.Controls.EnumComboBox comboBoxVorgabe;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel labelVorgabe;
    }
}

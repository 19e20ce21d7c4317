#nullable disable
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  using System;
  using VELVORA.Core.Collections.Extensions;
  using VELVORA.Core.Forms.Extensions;
  using VELVORA.GEObüro.Contracts.DAL;

  [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling")]
  public partial class GBTagebuch : VELVORA.GEObüro.Tagebuch.View.GBTagebuchObjektView
  {
    private Core.Forms.Initializer.GridViewPolicyInitializer policyInitializer;
    private GEObüro.Windows.Forms.Initializer.TextEditDynamicTabStopInitializer tabStopInitializer;
    private int lastDataSourceHashCode;

    private System.ComponentModel.IContainer components = null;

    private GBComboBoxMitarbeiter gbComboBoxMitarbeiter;
    private Core.Forms.GBDateTimePicker gbDateTimePickerDatum;
    private Core.Forms.GBDateTimePicker gbDateTimePickerDatumBis;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
    private GBSpeichernButton speichern;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private GEObüro.Forms.Settings.ControlPathProvider controlPathProvider1;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraEditors.SimpleButton simpleButtonWiederholen;
    private DevExpress.XtraEditors.SimpleButton simpleButtonNebenkosten;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
    private DevExpress.XtraEditors.TextEdit textEditZulagen2;
    private DevExpress.XtraEditors.TextEdit textEditZulagen1;
    private DevExpress.XtraEditors.TextEdit textEditZulagen3;
    private DevExpress.XtraEditors.TextEdit textEditAuslagen;
    private DevExpress.XtraEditors.TextEdit textEditSteuerPflichtig;
    private DevExpress.XtraEditors.TextEdit textEditSteuerFrei;
    private DevExpress.XtraEditors.TextEdit textEditRückkehr;
    private DevExpress.XtraEditors.TextEdit textEditAbfahrt;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    private GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
    private DevExpress.Utils.ToolTipController toolTipController1;
    private DevExpress.XtraEditors.TextEdit textEditAuftragInfo;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;

    public GBTagebuch(GEObüro.BL.Tagebuch.ViewModels.GBTagebuchViewModel viewModel) : base(viewModel)
    {
      this.InitializeComponent();

      this.SettingsControlManager.QueryItems += provider => this.AddSettingsItems(provider);

      this.InitTimePicker();
      this.InitTagegeldAutomatik();
      this.InitTabStops();
      this.InitForeignKeyColumns();
      this.InitPrecisionFields();
      this.InitShowDataRowError();
      this.InitRefreshCommandsOnFocusedRowChange();
      this.InitRepositoryFilter();
      this.InitTimeFields();
      this.gbComboBoxMitarbeiter.DoubleClick += (sender, e) => this.Combo_Click(sender, e);
      new GEObüro.Tagebuch.View.GridViewFooterTagezeileSummenInitializer(
        this.autoGridColumnInitializer1,
        this.gridView1,
        this.ViewModel);

      new Core.Forms.Initializer.GridControlFeatureInitializer(this.gridControl1)
        .ShowAlwaysColumnHeaderTooltip(this.toolTipController1)
        .DeleteRowsByKeyInitializer()
        .UpdateRowOnCommandExecuting(
          this.ViewModel.LoadCommand,
          this.ViewModel.SaveCommand,
          this.ViewModel.NewCommand,
          this.ViewModel.ValidateCommand)
        .GridViewFeatureInitializer
        .ShowDefaultValuesInNewRows(this.gridView1, null, () => this.AfterAddNewRow());

      this.InitReadOnlyCellPolicy();
      this.DisableUpdateWhileExecute(this.ViewModel.LoadCommand, this.ViewModel.SaveCommand, this.ViewModel.DeleteCommand);
      this.ConfigureColumns();
      this.autoGridColumnInitializer1.ActiveLoaderFilter = true;
      this.InitTimeEdits();

      this.OnInitDataBinding += this.InitDataBinding;

      this.layoutControlGroup3.CustomButtonClick += (_, __) =>
        Core.Commands.Command.Execute(this.ViewModel.RecalcTagegeldCommand, null);
    }

    protected override string GetLöschenMessage() => "Wirklich den kompletten Tag löschen?";

    public static void OpenTagebuch(int? mitarbeiterId, DateTime? datum)
    {
      GEObüro.Windows.Forms.GEObüroMain.gbform.ShowMdiForm("Tagebuch", null);
      for (var i = 0; i < GEObüro.Windows.Forms.GEObüroMain.gbform.MdiChildren.Length; i++)
      {
        if (GEObüro.Windows.Forms.GEObüroMain.gbform.MdiChildren[i].Name == "Tagebuch")
        {
          var controlContainer = (FormDetail)GEObüro.Windows.Forms.GEObüroMain.gbform.MdiChildren[i];
          var tagebuch = (GBTagebuch)controlContainer.ObjektControl;
          tagebuch.ViewModel.Load(mitarbeiterId, datum);
          return;
        }
      }
    }

    private void InitTimeEdits()
    {
      var controller = new Core.Forms.Initializer.RepositoryItemTextEditTimeInitializer(null);
      controller.Init(this.textEditAbfahrt.Properties, null, null);
      controller.Init(this.textEditRückkehr.Properties, null, null);
    }

    private void DisableUpdateWhileExecute(params Core.Contracts.Commands.IDefaultCommand[] commands)
    {
      foreach (var command in commands)
      {
        command.Executing += (_, __) =>
          this.gridControl1.BeginUpdate();
        command.Executed += (_, __) =>
          this.gridControl1.EndUpdate();
      }
    }

    private void InitRefreshCommandsOnFocusedRowChange()
    {
      this.gridView1.FocusedRowObjectChanged += (_, __) => this.ViewModel.NebenkostenCommand.RaiseCanExecuteChanged();
      this.gridView1.FocusedColumnChanged += (_, __) => this.ViewModel.SaveCommand.RaiseCanExecuteChanged();
    }

    private void InitShowDataRowError() =>
      this.ViewModel.ValidateCommand.Executed += (_, __) => this.gridView1.RefreshData();

    private void InitReadOnlyCellPolicy()
    {
      var policyWriter = this.autoGridColumnInitializer1.AutoGridColumnManager;
      var policy = new GEObüro.BL.Tagebuch.GBTagebuchzeilePolicy(this.ViewModel);
      this.policyInitializer = policyWriter.SetPolicy(this.gridView1, policy);
    }

    private void InitTabStops() =>
      this.tabStopInitializer = new GEObüro.Windows.Forms.Initializer.TextEditDynamicTabStopInitializer(
        this.textEditAbfahrt,
        this.textEditRückkehr,
        this.textEditSteuerFrei,
        this.textEditSteuerPflichtig,
        this.textEditZulagen1,
        this.textEditZulagen2,
        this.textEditZulagen3,
        this.textEditAuslagen
      );

    private void InitTimePicker()
    {
      this.gbDateTimePickerDatum.NoNullValue = true;
      this.gbDateTimePickerDatum.CustomFormat = $"ddd {System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern}";
      this.gbDateTimePickerDatumBis.CustomFormat = $"ddd {System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern}";
    }

    private void InitForeignKeyColumns()
    {
      var fkColumnNames = this.autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames;
      fkColumnNames.Add("TätigkeitsartId", "#Tätigkeitsart");
      fkColumnNames.Add("MitarbeiterGruppeAbrechnenAlsId", "#Mitarbeitergruppe#abrechnen_als");
      fkColumnNames.Add("AuftragId", "#Auftrag");
    }

    private void InitPrecisionFields()
    {
      var nachkommastellenForFloatTime = GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen.GetNachkommastellenForFloatTime();
      if (nachkommastellenForFloatTime.HasValue)
      {
        var precisionFields = ((Core.Forms.DefaultGridColumnManager)this.autoGridColumnInitializer1.AutoGridColumnManager.Manager).PrecisionFields;
        precisionFields.Add($"{nameof(this.ViewModel.StundenAbzurechnen)}".ToUpper(), nachkommastellenForFloatTime);
        precisionFields.Add($"{nameof(this.ViewModel.StundenGeleistet)}".ToUpper(), nachkommastellenForFloatTime);
      }
    }

    private void InitTagegeldAutomatik()
    {
      if (!this.ViewModel.IsTagegeldAutomatikAktiv)
      {
        this.SpaltenEntfernen("Außerorts");
      }
    }

    private void InitTimeFields()
    {
      var timeFields = new[] { $"{nameof(ITagezeileNodeItem.Start)}", $"{nameof(ITagezeileNodeItem.Bis)}" };

      if (this.ViewModel.ShowUhrzeit)
      {
        this.DateTimeSpaltenSollenUhrzeitAnzeigen(timeFields);
      }
      else
      {
        this.SpaltenEntfernen(timeFields);
      }
    }
    private void DateTimeSpaltenSollenUhrzeitAnzeigen(string[] timeFields)
    {
      var defaultGridViewColumnManager = (Core.Forms.DefaultGridColumnManager)this.autoGridColumnInitializer1.AutoGridColumnManager.Manager;
      defaultGridViewColumnManager.TimeFields.AddRange(timeFields);
    }

    private void SpaltenEntfernen(params string[] spalten)
    {
      var gleitzeitWerteSpaltenUInit = new System.Collections.Generic.List<string>(this.autoGridColumnInitializer1.ColumnNamesToRemove);
      gleitzeitWerteSpaltenUInit.AddRange(spalten);
      this.autoGridColumnInitializer1.ColumnNamesToRemove = gleitzeitWerteSpaltenUInit.ToArray();
    }

    protected void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
    {
      this.DefineHiddenFields();

      var bb1 = (new Core.Forms.ControlDataBinder(this.ViewModel, "EditValue"));
      bb1.BindTo(this.gbComboBoxMitarbeiter, nameof(this.ViewModel.MitarbeiterId), "SelectedValue");
      bb1.BindTo(this.gbDateTimePickerDatum, nameof(this.ViewModel.Datum), "EditValue");
      bb1.BindTo(this.gbDateTimePickerDatumBis, nameof(this.ViewModel.DatumBis), "EditValue");
      bb1.BindTo(this.textEditAuftragInfo, nameof(this.ViewModel.AuftragInfo), "EditValue");
      bb1.BindTo(this.textEditAbfahrt, nameof(this.ViewModel.AbfahrtRückkehrReadOnly), nameof(this.textEditAbfahrt.ReadOnly));
      bb1.BindTo(this.textEditRückkehr, nameof(this.ViewModel.AbfahrtRückkehrReadOnly), nameof(this.textEditRückkehr.ReadOnly));
      bb1.BindTo(this.textEditSteuerFrei, nameof(this.ViewModel.TGsteuerReadOnly), nameof(this.textEditSteuerFrei.ReadOnly));
      bb1.BindTo(this.textEditSteuerPflichtig, nameof(this.ViewModel.TGsteuerReadOnly), nameof(this.textEditSteuerPflichtig.ReadOnly));
      bb1.BindTo(this.textEditZulagen1, nameof(this.ViewModel.ReadOnly), nameof(this.textEditZulagen1.ReadOnly));
      bb1.BindTo(this.textEditZulagen2, nameof(this.ViewModel.ReadOnly), nameof(this.textEditZulagen2.ReadOnly));
      bb1.BindTo(this.textEditZulagen3, nameof(this.ViewModel.ReadOnly), nameof(this.textEditZulagen3.ReadOnly));
      bb1.BindTo(this.textEditAuslagen, nameof(this.ViewModel.ReadOnly), nameof(this.textEditAuslagen.ReadOnly));

      var bb2 = (new Core.Forms.ControlDataBinder(this.ViewModel.TagestammWerte, "EditValue"));
      bb2.BindTo(this.textEditAbfahrt, nameof(this.ViewModel.TagestammWerte.Abfahrt), nameof(this.textEditAbfahrt.EditValue))
        .NullValue = string.Empty;
      bb2.BindTo(this.textEditRückkehr, nameof(this.ViewModel.TagestammWerte.Rückkehr), nameof(this.textEditRückkehr.EditValue))
        .NullValue = string.Empty;
      bb2.BindTo(this.textEditSteuerFrei, nameof(this.ViewModel.TagestammWerte.SteuerFrei), nameof(this.textEditSteuerFrei.EditValue));
      bb2.BindTo(this.textEditSteuerPflichtig, nameof(this.ViewModel.TagestammWerte.SteuerPflichtig), nameof(this.textEditSteuerPflichtig.EditValue));
      bb2.BindTo(this.textEditZulagen1, nameof(this.ViewModel.TagestammWerte.Zulage1), nameof(this.textEditZulagen1.EditValue));
      bb2.BindTo(this.textEditZulagen2, nameof(this.ViewModel.TagestammWerte.Zulage2), nameof(this.textEditZulagen2.EditValue));
      bb2.BindTo(this.textEditZulagen3, nameof(this.ViewModel.TagestammWerte.Zulage3), nameof(this.textEditZulagen3.EditValue));
      bb2.BindTo(this.textEditAuslagen, nameof(this.ViewModel.TagestammWerte.Auslage), nameof(this.textEditAuslagen.EditValue));

      this.ViewModel.TagestammWerte.PropertyChanged += this.RefreshTagegelder_PropertyChanged;

      notify.PropertyChanged += (_, e) => this.ExecuteBindingFor(e.PropertyName);

      this.simpleButtonNebenkosten.AddCommand(this.ViewModel.NebenkostenCommand, o => this.GetSelectedTagezeileNodeItem());
      this.simpleButtonWiederholen.AddCommand(this.ViewModel.WiederholenCommand);
      this.speichern.AddCommand(this.ViewModel.SaveCommand);

      this.gridView1.FocusedRowObjectChanged += (_, e) =>
      {
        this.ViewModel.SelectedTagezeile = e.Row as ITagezeileNodeItem;
      };
    }

    private void RefreshTagegelder_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "SteuerFrei":
          this.textEditSteuerFrei.Refresh();
          break;
        case "SteuerPflichtig":
          this.textEditSteuerPflichtig.Refresh();
          break;
      }
    }

    private void DefineHiddenFields()
    {
      var columnNamesToRemove = this.CreateColumnsToRemove();
      if (columnNamesToRemove is { })
      {
        this.AddtoColumnNamesToRemove(columnNamesToRemove);
      }
    }

    private string[] CreateColumnsToRemove()
    {
      string[] columnNamesToRemove = null;
      if (!this.ViewModel.AllowUhrzeitErfassung)
      {
        columnNamesToRemove =
        [
          $"{nameof(ITagezeileNodeItem.Start)}",
          $"{nameof(ITagezeileNodeItem.Pause)}",
          $"{nameof(ITagezeileNodeItem.Bis)}"
        ];
      }
      else if (!this.ViewModel.AllowNachtarbeit)
        columnNamesToRemove = [$"{nameof(ITagezeileNodeItem.Nachtarbeit)}"];
      return columnNamesToRemove;
    }

    private void AddtoColumnNamesToRemove(string[] columnNamesToRemove)
    {
      this.autoGridColumnInitializer1.ColumnNamesToRemove =
        this.autoGridColumnInitializer1.ColumnNamesToRemove.Concatenate(columnNamesToRemove);
    }

    private void ExecuteBindingFor(string propertyName)
    {
      switch (propertyName)
      {
        case nameof(this.ViewModel.GesamtstundenFehler):
          this.ShowFehlerInGeleistetColumn();
          break;
        case nameof(this.ViewModel.DataSource):
          try
          {
            this.gridControl1.BeginUpdate();
            this.gridControl1.DataSource = null;
            this.gridControl1.DataSource = this.ViewModel.DataSource;
          }
          finally
          {
            this.gridControl1.EndUpdate();
          }
          this.policyInitializer.SetAllowAddRows(null);
          break;
        case nameof(this.ViewModel.ReadOnly):
          this.policyInitializer.SetAllowAddRows(null);
          this.tabStopInitializer.SetFirstTabStop();
          break;
        case nameof(this.ViewModel.DenyMitarbeiterChanging):
          this.gbComboBoxMitarbeiter.ReadOnly = this.ViewModel.DenyMitarbeiterChanging;
          break;
        case nameof(this.ViewModel.DatumBisMinValue):
          this.gbDateTimePickerDatumBis.Properties.MinValue = this.ViewModel.DatumBisMinValue;
          break;
        case nameof(this.ViewModel.DatumBisMaxValue):
          this.gbDateTimePickerDatumBis.Properties.MaxValue = this.ViewModel.DatumBisMaxValue;
          break;
        case nameof(this.ViewModel.Datum):
          this.gbDateTimePickerDatum.EditValue = this.ViewModel.Datum;
          break;
        case nameof(this.ViewModel.MitarbeiterId):
          this.gbComboBoxMitarbeiter.SelectedValue = this.ViewModel.MitarbeiterId;
          break;
        case nameof(this.ViewModel.AbfahrtRückkehrReadOnly):
        case nameof(this.ViewModel.TGsteuerReadOnly):
          this.tabStopInitializer.SetFirstTabStop();
          break;
        case nameof(this.ViewModel.BatchMode):
          ((FormDetail)this.FindForm()).AutoSave = this.ViewModel.BatchMode;
          break;
      }
    }

    private int GridControlDataSourceHashCode() => this.gridControl1.DataSource?.GetHashCode() ?? 0;

    private void AfterAddNewRow()
    {
      var gridControlDataSourceHashCode = this.GridControlDataSourceHashCode();
      if (this.lastDataSourceHashCode != gridControlDataSourceHashCode)
      {
        this.autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.Invalidate();
        this.autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.LoadData();
        this.lastDataSourceHashCode = gridControlDataSourceHashCode;
      }
    }

    private void ShowFehlerInGeleistetColumn()
    {
      var info = this.ToolTipInfo();
      this.SetColumnToolTip(info);
    }

    private void SetColumnToolTip((System.Drawing.Bitmap Image, string Message) info)
    {
      var gridView1Column = this.gridView1.Columns[nameof(this.ViewModel.StundenGeleistet)];
      gridView1Column.ImageOptions.Image = info.Image;
      gridView1Column.ToolTip = info.Message;

    }

    private (System.Drawing.Bitmap Image, string Message) ToolTipInfo()
    {
      if (!String.IsNullOrEmpty(this.ViewModel.GesamtstundenFehler))
      {
        return (Core.Forms.ErrorIcon.Image, this.ViewModel.GesamtstundenFehler);
      }

      return default;
    }

    private ITagezeileNodeItem GetSelectedTagezeileNodeItem() =>
      this.gridView1.GetFocusedRow() as ITagezeileNodeItem;

    public override void InitializeForFirstUsage()
    {
      base.InitializeForFirstUsage();
      if (!this.DesignMode)
      {
        new Windows.Forms.Initializer.TagebuchDatumValidatingInitializer(
          this,
          this.gbDateTimePickerDatum,
          this.gbDateTimePickerDatumBis);

        new Core.Forms.Behaviors.ReloadGridColumnsOnFormActivated(this.FindForm(), this.autoGridColumnInitializer1);
      }
    }

    private void InitRepositoryFilter()
    {
      var auftragConfigurator = this.autoGridColumnInitializer1.AutoGridColumnManager
        .RepositoryItemAdapter
        .GetConfigurator("GBAuftrag");
      var auftragFilter = (GEObüro.Forms.Editors.Filter.AuftragFilter)auftragConfigurator.FindFilter;
      auftragFilter.IsTagebuch = true;
      auftragFilter.ShowArchivierte = false;

      var tätigkeitsartConfigurator = this.autoGridColumnInitializer1.AutoGridColumnManager
        .RepositoryItemAdapter
        .GetConfigurator("GBTätigkeitsart");

      var tätigkeitsartFilterBehavior = new GEObüro.Tagebuch.Behaviors.FilterTätigkeitsartBehavior(
          this.gridView1,
          tätigkeitsartConfigurator,
          () => this.ViewModel.HiddenTätigkeitsarten,
          () => GEObüro.Windows.Forms.GEObüroMain.meineRechte.Geschützte_Tätigkeiten);

      var mitarbeiterGruppeConfigurator = this.autoGridColumnInitializer1.AutoGridColumnManager
       .RepositoryItemAdapter
       .GetConfigurator("GBMitarbeitergruppe");

      var mitarbeiterGruppeFilterBehavior = new GEObüro.Tagebuch.Behaviors.FilterAbrechnenAlsBehavior(
        this.gridView1,
        mitarbeiterGruppeConfigurator,
        () => this.ViewModel.HiddenMitarbeitergruppen);
    }

    private void ConfigureColumns()
    {
      this.autoGridColumnInitializer1.AutoGridColumnManager.CustomConfigureColumn += this.Manager_CustomConfigureColumn;
    }

    private void Manager_CustomConfigureColumn(DevExpress.XtraGrid.Columns.GridColumn gridColumn)
    {
      switch (gridColumn.FieldName)
      {
        case nameof(this.ViewModel.StundenAbzurechnen):
        case nameof(this.ViewModel.StundenGeleistet):
          gridColumn.Width = 200;
          break;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTagebuch));
      var buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
      this.gbComboBoxMitarbeiter = new GBComboBoxMitarbeiter();
      this.gbDateTimePickerDatum = new Core.Forms.GBDateTimePicker();
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.textEditAuftragInfo = new DevExpress.XtraEditors.TextEdit();
      this.textEditZulagen2 = new DevExpress.XtraEditors.TextEdit();
      this.textEditZulagen1 = new DevExpress.XtraEditors.TextEdit();
      this.textEditZulagen3 = new DevExpress.XtraEditors.TextEdit();
      this.textEditAuslagen = new DevExpress.XtraEditors.TextEdit();
      this.textEditSteuerPflichtig = new DevExpress.XtraEditors.TextEdit();
      this.textEditSteuerFrei = new DevExpress.XtraEditors.TextEdit();
      this.textEditRückkehr = new DevExpress.XtraEditors.TextEdit();
      this.textEditAbfahrt = new DevExpress.XtraEditors.TextEdit();
      this.speichern = new GBSpeichernButton();
      this.simpleButtonWiederholen = new DevExpress.XtraEditors.SimpleButton();
      this.simpleButtonNebenkosten = new DevExpress.XtraEditors.SimpleButton();
      this.gridControl1 = new DevExpress.XtraGrid.GridControl();
      this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
      this.gbDateTimePickerDatumBis = new Core.Forms.GBDateTimePicker();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.controlPathProvider1 = new GEObüro.Forms.Settings.ControlPathProvider(this.components);
      this.autoGridColumnInitializer1 = new GEObüro.XtraGrid.AutoGridColumnInitializer();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.textEditAuftragInfo.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen3.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditAuslagen.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerPflichtig.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerFrei.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditRückkehr.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditAbfahrt.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // gbComboBoxMitarbeiter
      // 
      this.gbComboBoxMitarbeiter.FirmaFilterActive = false;
      resources.ApplyResources(this.gbComboBoxMitarbeiter, "gbComboBoxMitarbeiter");
      this.gbComboBoxMitarbeiter.Name = "gbComboBoxMitarbeiter";
      // 
      // gbDateTimePickerDatum
      // 
      resources.ApplyResources(this.gbDateTimePickerDatum, "gbDateTimePickerDatum");
      this.gbDateTimePickerDatum.Name = "gbDateTimePickerDatum";
      this.gbDateTimePickerDatum.StyleController = this.layoutControl1;
      // 
      // layoutControl1
      // 
      this.layoutControl1.AllowCustomization = false;
      this.layoutControl1.Controls.Add(this.textEditAuftragInfo);
      this.layoutControl1.Controls.Add(this.textEditZulagen2);
      this.layoutControl1.Controls.Add(this.textEditZulagen1);
      this.layoutControl1.Controls.Add(this.textEditZulagen3);
      this.layoutControl1.Controls.Add(this.textEditAuslagen);
      this.layoutControl1.Controls.Add(this.textEditSteuerPflichtig);
      this.layoutControl1.Controls.Add(this.textEditSteuerFrei);
      this.layoutControl1.Controls.Add(this.textEditRückkehr);
      this.layoutControl1.Controls.Add(this.textEditAbfahrt);
      this.layoutControl1.Controls.Add(this.speichern);
      this.layoutControl1.Controls.Add(this.simpleButtonWiederholen);
      this.layoutControl1.Controls.Add(this.simpleButtonNebenkosten);
      this.layoutControl1.Controls.Add(this.gridControl1);
      this.layoutControl1.Controls.Add(this.gbDateTimePickerDatumBis);
      this.layoutControl1.Controls.Add(this.gbDateTimePickerDatum);
      this.layoutControl1.Controls.Add(this.gbComboBoxMitarbeiter);
      resources.ApplyResources(this.layoutControl1, "layoutControl1");
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2070, 432, 250, 350);
      this.layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
      this.layoutControl1.OptionsSerialization.DiscardOldItems = true;
      this.layoutControl1.Root = this.layoutControlGroup1;
      // 
      // textEditAuftragInfo
      // 
      resources.ApplyResources(this.textEditAuftragInfo, "textEditAuftragInfo");
      this.textEditAuftragInfo.Name = "textEditAuftragInfo";
      this.textEditAuftragInfo.Properties.ReadOnly = true;
      this.textEditAuftragInfo.StyleController = this.layoutControl1;
      // 
      // textEditZulagen2
      // 
      resources.ApplyResources(this.textEditZulagen2, "textEditZulagen2");
      this.textEditZulagen2.Name = "textEditZulagen2";
      this.textEditZulagen2.Properties.Mask.EditMask = resources.GetString("textEditZulagen2.Properties.Mask.EditMask");
      this.textEditZulagen2.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditZulagen2.Properties.Mask.MaskType")));
      this.textEditZulagen2.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditZulagen2.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditZulagen2.StyleController = this.layoutControl1;
      // 
      // textEditZulagen1
      // 
      resources.ApplyResources(this.textEditZulagen1, "textEditZulagen1");
      this.textEditZulagen1.Name = "textEditZulagen1";
      this.textEditZulagen1.Properties.Mask.EditMask = resources.GetString("textEditZulagen1.Properties.Mask.EditMask");
      this.textEditZulagen1.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditZulagen1.Properties.Mask.MaskType")));
      this.textEditZulagen1.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditZulagen1.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditZulagen1.StyleController = this.layoutControl1;
      // 
      // textEditZulagen3
      // 
      resources.ApplyResources(this.textEditZulagen3, "textEditZulagen3");
      this.textEditZulagen3.Name = "textEditZulagen3";
      this.textEditZulagen3.Properties.Mask.EditMask = resources.GetString("textEditZulagen3.Properties.Mask.EditMask");
      this.textEditZulagen3.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditZulagen3.Properties.Mask.MaskType")));
      this.textEditZulagen3.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditZulagen3.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditZulagen3.StyleController = this.layoutControl1;
      // 
      // textEditAuslagen
      // 
      resources.ApplyResources(this.textEditAuslagen, "textEditAuslagen");
      this.textEditAuslagen.Name = "textEditAuslagen";
      this.textEditAuslagen.Properties.Mask.EditMask = resources.GetString("textEditAuslagen.Properties.Mask.EditMask");
      this.textEditAuslagen.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAuslagen.Properties.Mask.MaskType")));
      this.textEditAuslagen.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditAuslagen.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditAuslagen.StyleController = this.layoutControl1;
      // 
      // textEditSteuerPflichtig
      // 
      resources.ApplyResources(this.textEditSteuerPflichtig, "textEditSteuerPflichtig");
      this.textEditSteuerPflichtig.Name = "textEditSteuerPflichtig";
      this.textEditSteuerPflichtig.Properties.Mask.EditMask = resources.GetString("textEditSteuerPflichtig.Properties.Mask.EditMask");
      this.textEditSteuerPflichtig.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditSteuerPflichtig.Properties.Mask.MaskType")));
      this.textEditSteuerPflichtig.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditSteuerPflichtig.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditSteuerPflichtig.StyleController = this.layoutControl1;
      // 
      // textEditSteuerFrei
      // 
      resources.ApplyResources(this.textEditSteuerFrei, "textEditSteuerFrei");
      this.textEditSteuerFrei.Name = "textEditSteuerFrei";
      this.textEditSteuerFrei.Properties.Mask.EditMask = resources.GetString("textEditSteuerFrei.Properties.Mask.EditMask");
      this.textEditSteuerFrei.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditSteuerFrei.Properties.Mask.MaskType")));
      this.textEditSteuerFrei.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditSteuerFrei.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditSteuerFrei.StyleController = this.layoutControl1;
      // 
      // textEditRückkehr
      // 
      resources.ApplyResources(this.textEditRückkehr, "textEditRückkehr");
      this.textEditRückkehr.Name = "textEditRückkehr";
      this.textEditRückkehr.Properties.Mask.EditMask = resources.GetString("textEditRückkehr.Properties.Mask.EditMask");
      this.textEditRückkehr.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditRückkehr.Properties.Mask.MaskType")));
      this.textEditRückkehr.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditRückkehr.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditRückkehr.StyleController = this.layoutControl1;
      // 
      // textEditAbfahrt
      // 
      resources.ApplyResources(this.textEditAbfahrt, "textEditAbfahrt");
      this.textEditAbfahrt.Name = "textEditAbfahrt";
      this.textEditAbfahrt.Properties.DisplayFormat.FormatString = "hh:mm";
      this.textEditAbfahrt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.textEditAbfahrt.Properties.EditFormat.FormatString = "hh:mm";
      this.textEditAbfahrt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.textEditAbfahrt.Properties.Mask.EditMask = resources.GetString("textEditAbfahrt.Properties.Mask.EditMask");
      this.textEditAbfahrt.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAbfahrt.Properties.Mask.MaskType")));
      this.textEditAbfahrt.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditAbfahrt.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditAbfahrt.StyleController = this.layoutControl1;
      // 
      // speichern
      // 
      resources.ApplyResources(this.speichern, "speichern");
      this.speichern.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("speichern.ImageOptions.Image")));
      this.speichern.Name = "speichern";
      this.speichern.StyleController = this.layoutControl1;
      this.speichern.UseVisualStyleBackColor = false;
      // 
      // simpleButtonWiederholen
      // 
      resources.ApplyResources(this.simpleButtonWiederholen, "simpleButtonWiederholen");
      this.simpleButtonWiederholen.Name = "simpleButtonWiederholen";
      this.simpleButtonWiederholen.StyleController = this.layoutControl1;
      // 
      // simpleButtonNebenkosten
      // 
      resources.ApplyResources(this.simpleButtonNebenkosten, "simpleButtonNebenkosten");
      this.simpleButtonNebenkosten.Name = "simpleButtonNebenkosten";
      this.simpleButtonNebenkosten.StyleController = this.layoutControl1;
      // 
      // gridControl1
      // 
      resources.ApplyResources(this.gridControl1, "gridControl1");
      this.gridControl1.MainView = this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.ToolTipController = this.toolTipController1;
      this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.gridView1});
      // 
      // gridView1
      // 
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsNavigation.AutoFocusNewRow = true;
      this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.gridView1.OptionsView.ShowGroupPanel = false;
      // 
      // gbDateTimePickerDatumBis
      // 
      resources.ApplyResources(this.gbDateTimePickerDatumBis, "gbDateTimePickerDatumBis");
      this.gbDateTimePickerDatumBis.Name = "gbDateTimePickerDatumBis";
      this.gbDateTimePickerDatumBis.StyleController = this.layoutControl1;
      // 
      // layoutControlGroup1
      // 
      resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.layoutControlItem1,
        this.layoutControlItem2,
        this.layoutControlItem3,
        this.layoutControlGroup2,
        this.layoutControlGroup3,
        this.layoutControlGroup4,
        this.layoutControlGroup5,
        this.emptySpaceItem3,
        this.emptySpaceItem1});
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Size = new System.Drawing.Size(994, 476);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.gbComboBoxMitarbeiter;
      resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(366, 24);
      this.layoutControlItem1.TextSize = new System.Drawing.Size(72, 13);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.gbDateTimePickerDatum;
      resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
      this.layoutControlItem2.Location = new System.Drawing.Point(366, 0);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
      this.layoutControlItem2.Size = new System.Drawing.Size(172, 24);
      this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
      this.layoutControlItem2.TextSize = new System.Drawing.Size(35, 13);
      this.layoutControlItem2.TextToControlDistance = 5;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.gbDateTimePickerDatumBis;
      resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
      this.layoutControlItem3.Location = new System.Drawing.Point(538, 0);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
      this.layoutControlItem3.Size = new System.Drawing.Size(154, 24);
      this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(17, 13);
      this.layoutControlItem3.TextToControlDistance = 5;
      // 
      // layoutControlGroup2
      // 
      resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
      this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.layoutControlItem4,
        this.layoutControlItem5});
      this.layoutControlGroup2.Location = new System.Drawing.Point(0, 24);
      this.layoutControlGroup2.Name = "layoutControlGroup2";
      this.layoutControlGroup2.Size = new System.Drawing.Size(188, 93);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.textEditAbfahrt;
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(164, 24);
      resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
      this.layoutControlItem4.TextSize = new System.Drawing.Size(72, 13);
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.textEditRückkehr;
      this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
      this.layoutControlItem5.Name = "layoutControlItem5";
      this.layoutControlItem5.Size = new System.Drawing.Size(164, 24);
      resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
      this.layoutControlItem5.TextSize = new System.Drawing.Size(72, 13);
      // 
      // layoutControlGroup3
      // 
      resources.ApplyResources(buttonImageOptions1, "buttonImageOptions1");
      buttonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
      this.layoutControlGroup3.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
        new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton(
          resources.GetString("layoutControlGroup3.CustomHeaderButtons"),
          ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons1"))),
          buttonImageOptions1,
          ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons2"))),
          resources.GetString("layoutControlGroup3.CustomHeaderButtons3"),
          ((int)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons4"))),
          ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons5"))),
          ((DevExpress.Utils.SuperToolTip)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons6"))),
          ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons7"))),
          ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons8"))),
          ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons9"))),
          resources.GetObject("layoutControlGroup3.CustomHeaderButtons10"),
          ((int)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons11"))))});
      resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
      this.layoutControlGroup3.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
      this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.layoutControlItem6,
        this.layoutControlItem7});
      this.layoutControlGroup3.Location = new System.Drawing.Point(188, 24);
      this.layoutControlGroup3.Name = "layoutControlGroup3";
      this.layoutControlGroup3.Size = new System.Drawing.Size(184, 93);
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.Control = this.textEditSteuerFrei;
      this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem6.Name = "layoutControlItem6";
      this.layoutControlItem6.Size = new System.Drawing.Size(160, 24);
      resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
      this.layoutControlItem6.TextSize = new System.Drawing.Size(72, 13);
      // 
      // layoutControlItem7
      // 
      this.layoutControlItem7.Control = this.textEditSteuerPflichtig;
      this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
      this.layoutControlItem7.Name = "layoutControlItem7";
      this.layoutControlItem7.Size = new System.Drawing.Size(160, 24);
      resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
      this.layoutControlItem7.TextSize = new System.Drawing.Size(72, 13);
      // 
      // layoutControlGroup4
      // 
      resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
      this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.layoutControlItem11,
        this.layoutControlItem10,
        this.layoutControlItem8,
        this.layoutControlItem9});
      this.layoutControlGroup4.Location = new System.Drawing.Point(372, 24);
      this.layoutControlGroup4.Name = "layoutControlGroup4";
      this.layoutControlGroup4.Size = new System.Drawing.Size(321, 93);
      // 
      // layoutControlItem11
      // 
      this.layoutControlItem11.Control = this.textEditAuslagen;
      this.layoutControlItem11.Location = new System.Drawing.Point(138, 24);
      this.layoutControlItem11.Name = "layoutControlItem11";
      this.layoutControlItem11.Size = new System.Drawing.Size(159, 24);
      resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
      this.layoutControlItem11.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.layoutControlItem11.TextSize = new System.Drawing.Size(50, 13);
      this.layoutControlItem11.TextToControlDistance = 3;
      // 
      // layoutControlItem10
      // 
      this.layoutControlItem10.Control = this.textEditZulagen3;
      this.layoutControlItem10.Location = new System.Drawing.Point(138, 0);
      this.layoutControlItem10.Name = "layoutControlItem10";
      this.layoutControlItem10.Size = new System.Drawing.Size(159, 24);
      resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
      this.layoutControlItem10.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.layoutControlItem10.TextSize = new System.Drawing.Size(50, 13);
      this.layoutControlItem10.TextToControlDistance = 3;
      // 
      // layoutControlItem8
      // 
      this.layoutControlItem8.Control = this.textEditZulagen1;
      this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem8.Name = "layoutControlItem8";
      this.layoutControlItem8.Size = new System.Drawing.Size(138, 24);
      resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
      this.layoutControlItem8.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.layoutControlItem8.TextSize = new System.Drawing.Size(50, 13);
      this.layoutControlItem8.TextToControlDistance = 3;
      // 
      // layoutControlItem9
      // 
      this.layoutControlItem9.Control = this.textEditZulagen2;
      this.layoutControlItem9.Location = new System.Drawing.Point(0, 24);
      this.layoutControlItem9.Name = "layoutControlItem9";
      this.layoutControlItem9.Size = new System.Drawing.Size(138, 24);
      resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
      this.layoutControlItem9.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.layoutControlItem9.TextSize = new System.Drawing.Size(50, 13);
      this.layoutControlItem9.TextToControlDistance = 3;
      // 
      // layoutControlGroup5
      // 
      resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
      this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        this.layoutControlItem12,
        this.layoutControlItem13,
        this.layoutControlItem14,
        this.layoutControlItem15,
        this.emptySpaceItem2,
        this.layoutControlItem16});
      this.layoutControlGroup5.Location = new System.Drawing.Point(0, 117);
      this.layoutControlGroup5.Name = "layoutControlGroup5";
      this.layoutControlGroup5.Size = new System.Drawing.Size(974, 339);
      // 
      // layoutControlItem12
      // 
      this.layoutControlItem12.Control = this.gridControl1;
      this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem12.Name = "layoutControlItem12";
      this.layoutControlItem12.Size = new System.Drawing.Size(950, 244);
      this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem12.TextVisible = false;
      // 
      // layoutControlItem13
      // 
      this.layoutControlItem13.Control = this.simpleButtonNebenkosten;
      this.layoutControlItem13.Location = new System.Drawing.Point(0, 268);
      this.layoutControlItem13.Name = "layoutControlItem13";
      this.layoutControlItem13.Size = new System.Drawing.Size(164, 26);
      this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem13.TextVisible = false;
      // 
      // layoutControlItem14
      // 
      this.layoutControlItem14.Control = this.simpleButtonWiederholen;
      this.layoutControlItem14.Location = new System.Drawing.Point(164, 268);
      this.layoutControlItem14.Name = "layoutControlItem14";
      this.layoutControlItem14.Size = new System.Drawing.Size(164, 26);
      this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem14.TextVisible = false;
      // 
      // layoutControlItem15
      // 
      this.layoutControlItem15.Control = this.speichern;
      this.layoutControlItem15.Location = new System.Drawing.Point(806, 268);
      this.layoutControlItem15.Name = "layoutControlItem15";
      this.layoutControlItem15.Size = new System.Drawing.Size(144, 26);
      this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem15.TextVisible = false;
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.Location = new System.Drawing.Point(328, 268);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new System.Drawing.Size(478, 26);
      this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
      // 
      // layoutControlItem16
      // 
      this.layoutControlItem16.Control = this.textEditAuftragInfo;
      this.layoutControlItem16.Location = new System.Drawing.Point(0, 244);
      this.layoutControlItem16.Name = "layoutControlItem16";
      this.layoutControlItem16.Size = new System.Drawing.Size(950, 24);
      this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem16.TextVisible = false;
      // 
      // emptySpaceItem3
      // 
      this.emptySpaceItem3.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
      this.emptySpaceItem3.Location = new System.Drawing.Point(693, 24);
      this.emptySpaceItem3.Name = "emptySpaceItem3";
      this.emptySpaceItem3.Size = new System.Drawing.Size(281, 93);
      this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
      this.emptySpaceItem1.Location = new System.Drawing.Point(692, 0);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(282, 24);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // controlPathProvider1
      // 
      this.controlPathProvider1.PrefixName = "Tagebuch";
      // 
      // autoGridColumnInitializer1
      // 
      this.autoGridColumnInitializer1.ColumnNamesToRemove = new string[] {
        "Datum",
        "abgerechnet",
        "#Mitarbeiter",
        "_Kosten",
        "Kosten",
        "Id"};
      this.autoGridColumnInitializer1.GridControl = this.gridControl1;
      // 
      // GBTagebuch
      // 
      this.Controls.Add(this.layoutControl1);
      this.Name = "GBTagebuch";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.textEditAuftragInfo.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen3.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditAuslagen.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerPflichtig.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerFrei.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditRückkehr.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditAbfahrt.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}

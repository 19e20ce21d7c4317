/*
 * Hosts a grid for entering Nebenkosten items that is bound to a NebenkostenEingebenViewModel, and
 * sets up the grid's column manager, footer sums, cell policy and context menu. A selection with
 * NebenkostenEventArgs stores the default date and order for new rows. It reloads the order lookup
 * only when that order is missing from the lookup's current filter list. The focused grid row
 * feeds SelectedNebenkostenItem, from which GetID reads the order id.
 */
using VELVORA.GEObüro.BL.Nebenkosten;
using VELVORA.GEObüro.Contracts.Nebenkosten;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Reports;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public class GBNebenkosten : GridControlView<NebenkostenEingebenViewModel>, IAuftragControl
  {
    private readonly NebenkostenEingebenControl control;

    public GBNebenkosten(NebenkostenEingebenViewModel viewModel, NebenkostenEingebenControl control, VELVORA.GEObüro.Nebenkosten.NebenkostenEingebenReport report)
      : base(viewModel, control, null)
    {
      this.control = control;
      this.Report = (IReport) report;
      // Adds this grid's settings item each time the settings manager queries its providers.
      SettingsControlManager.QueryItems += (Action<ISettingItemProvider>) (provider =>
      {
        this.AddSettingsItems(provider);
      });
      this.InitReadOnlyCellPolicy();
      this.InitForeignKeyColumns();
      this.AddFooterSummen();
      this.InitGridFeatures();
      this.InitDateFields();
    }

    public override void SetSelect(SelectEventArgs e)
    {
      // The defaults and any reload happen before the base selection runs. Other event types go
      // straight to the base.
      if (e is NebenkostenEventArgs nebenkostenEventArgs)
        this.SetDefaultValues(nebenkostenEventArgs.Date, nebenkostenEventArgs.AuftragId);
      base.SetSelect(e);
    }

    private void SetDefaultValues(DateTime date, int auftragID)
    {
      this.ViewModel.DefaultValues = new NebenkostenDefaultValues(date, auftragID);
      this.RebuildFilterForAuftragAndReload(auftragID);
    }

    private void RebuildFilterForAuftragAndReload(int auftragID)
    {
      AutoGridColumnManager autoGridColumnManager = this.control.AutoGridColumnManagerInitializer.AutoGridColumnManager;
      ICollection<string> filterListFor = autoGridColumnManager.RepositoryItemAdapter.GetFilterListFor("GBAuftrag");
      // If the GBAuftrag filter list is {"12","15"}, auftragID 15 returns here without reloading.
      // An auftragID of 20 clears the loader filter and reloads the GBAuftrag data.
      if (filterListFor != null && filterListFor.Contains(auftragID.ToString()))
        return;
      autoGridColumnManager.SetLoaderFilter((string) null);
      autoGridColumnManager.LoadDataWithFilter("GBAuftrag");
    }

    public void ShowDefaultValuesInNewRow()
    {
      // Focusing the new-item row lets the grid show the defaults enabled by
      // ShowDefaultValuesInNewRows in that row.
      this.control.GridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
    }

    /// <summary>
    /// Marks the Datum column as a date field. The cast throws if the column manager's Manager is
    /// not a DefaultGridColumnManager.
    /// </summary>
    private void InitDateFields()
    {
      ((DefaultGridColumnManager) this.control.AutoGridColumnManagerInitializer.AutoGridColumnManager.Manager).DateFields.Add("Datum");
    }

    protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
    {
      settingItemProvider.Add(this.control.GridControl, "48570BEB-FBA6-43AE-8322-60F205C95249", "Nebenkosten");
    }

    private void InitGridFeatures()
    {
      // Enables deleting rows by key and shows default values in the new-item row, with both
      // callbacks left null.
      new GridControlFeatureInitializer(this.control.GridControl).DeleteRowsByKeyInitializer().GridViewFeatureInitializer.ShowDefaultValuesInNewRows(this.control.GridView, (Action) null, (Action) null, this.control.AutoGridColumnManagerInitializer.AutoGridColumnManager);
    }

    private void RegisterContextMenu()
    {
      // FindForm's result is cast to VELVORAForm, so this depends on the control already sitting
      // in such a form when InitDataBinding runs.
      VELVORAForm form = (VELVORAForm) this.FindForm();
      GridView gridView = this.control.GridView;
      // The order menu entries read the current data source through a delegate at use time and
      // refresh through OnAktualisieren.
      GridContextMenuExtensions.CreateOrGetContextMenu(this.control.GridControl).AddRowHeaderMonitor().AddStandard(this.control.GridControl, this.control.AutoGridColumnManagerInitializer.AutoGridColumnManager).AddAufträge(gridView, form, (Func<object>) (() => this.ViewModel.DataSourceNebenkosten), (Action) (() => this.OnAktualisieren()));
    }

    private void InitForeignKeyColumns()
    {
      Dictionary<string, string> foreignKeyColumnNames = this.control.AutoGridColumnManagerInitializer.AutoGridColumnManager.ForeignKeyColumnNames;
      // Maps each id property to the lookup name used by the column manager. Dictionary.Add throws
      // on a duplicate key, so these entries may be added only once per manager.
      foreignKeyColumnNames.Add("AuftragId", "#Auftrag");
      foreignKeyColumnNames.Add("NebenkostenartId", "#Nebenkostenart");
      foreignKeyColumnNames.Add("AbrechnungsartId", "#Abrechnungsart");
    }

    protected override void InitDataBinding(INotifyPropertyChanged notify)
    {
      // The context menu is built before the base binding and before the grid's data source is
      // bound.
      this.RegisterContextMenu();
      base.InitDataBinding(notify);
      new ControlDataBinder((object) notify, "EditValue").BindTo((Control) this.control.GridControl, "DataSourceNebenkosten", "DataSource");
      // A focused row that is not an INebenkostenItem, or no focused row, sets the selection to
      // null.
      this.control.GridView.FocusedRowObjectChanged += (FocusedRowObjectChangedEventHandler) ((_, e) => this.ViewModel.SelectedNebenkostenItem = e.Row as INebenkostenItem);
    }

    private void InitReadOnlyCellPolicy()
    {
      this.control.AutoGridColumnManagerInitializer.AutoGridColumnManager.SetPolicy(this.control.GridView, (IPolicy) new NebenkostenEingebenPolicy());
    }

    private void AddFooterSummen()
    {
      // Anzahl gets a two-decimal number sum and Betrag a two-decimal currency sum, each labelled
      // with ∑.
      new AddGridViewFooterSummenInitializer(this.control.GridView, (AutoGridColumnInitializerCore) this.control.AutoGridColumnManagerInitializer, this.ViewModel.Controller, "∑={0:N2}", "Anzahl");
      new AddGridViewFooterSummenInitializer(this.control.GridView, (AutoGridColumnInitializerCore) this.control.AutoGridColumnManagerInitializer, this.ViewModel.Controller, "∑={0:C2}", "Betrag");
    }

    public int GetID()
    {
      // Returns -1 when there is no view model or no selected item, or when the item's AuftragId
      // has no value.
      return (this.ViewModel?.SelectedNebenkostenItem?.AuftragId).GetValueOrDefault(-1);
    }
  }
}

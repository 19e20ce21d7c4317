/*
 * A grid view that searches by order type, process type and a grouping mode. The two type editors
 * are attached to the repository adapter and executor, and are then bound to the view model along
 * with the grouping combo box. The search button runs SearchCommand. Grid settings are registered
 * under one key, and a SettingsRestoreAndSaveManager is tied to the load command under another.
 * Every time a data source is set, the address and year columns are shown or hidden to match the
 * chosen grouping.
 */
using System.ComponentModel;
using Autofac;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Laufzeiten;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBLaufzeiten : GridControlView<LaufzeitenViewModel>
{
   private readonly LaufzeitenControl laufzeitenControl;
   private readonly IRepositoryItemAdapter repositoryItemAdapter;
   private readonly IExecutor executor;
   /// <summary>
   /// Created in the constructor from the settings manager, this view and LoadCommand, under its
   /// own key. That key is separate from the one used for the grid item in
   /// SettingsControlManager_QueryItems.
   /// </summary>
   private SettingsRestoreAndSaveManager? settingsRestoreManager;

   public GBLaufzeiten(LaufzeitenViewModel viewModel, LaufzeitenControl control, IRepositoryItemAdapter repositoryItemAdapter, IExecutor executor)
      : base(viewModel, control)
   {
      laufzeitenControl = control;
      this.repositoryItemAdapter = repositoryItemAdapter;
      this.executor = executor;
      AttachEditorWrappers();
      SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
      settingsRestoreManager = new SettingsRestoreAndSaveManager(SettingsControlManager, this, ViewModel.LoadCommand, "2F50EFC5-84C1-4006-AA95-7237D55471D8");
   }

   private void AttachEditorWrappers()
   {
      //attach
      laufzeitenControl.AuftragsartControl.Attach(repositoryItemAdapter, executor);
      laufzeitenControl.VorgangsartControl.Attach(repositoryItemAdapter, executor);
   }

   private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
   {
      settingItemProvider.Add(this.GridControl, "D430F6DC-BF90-452F-806A-B3AFA137A9F9");
   }

   protected override void InitDataBinding(INotifyPropertyChanged notify)
   {
      base.InitDataBinding(notify);
      var b = new ControlDataBinder(notify, "EditValue");
      b.BindTo(laufzeitenControl.AuftragsartControl.Edit, "AuftragsartId", "EditValue");
      b.BindTo(laufzeitenControl.VorgangsartControl.Edit, "VorgangsartId", "EditValue");
      b.BindTo(laufzeitenControl.ComboBoxGruppierung, "Gruppierungsart", "SelectedValue");
      // The combo box gets its entries from the Gruppierungsart type, and its SelectedValue is
      // bound to Gruppierungsart.
      laufzeitenControl.ComboBoxGruppierung.SetDataSourceFor(typeof(Gruppierungsart));
      laufzeitenControl.ButtonSearch.AddCommand(ViewModel.SearchCommand);
   }

   /// <summary>
   /// The columns are rechecked after every data source change, so their visibility follows the
   /// grouping in force for the latest result. Any grouping other than Jahren or Adressen shows
   /// both columns.
   /// </summary>
   protected override void OnAfterDataSourceSet()
   {
      base.OnAfterDataSourceSet();
      InitColumns();
   }

   private void InitColumns()
   {
      // The address column is hidden when grouping by years only, the year column when grouping
      // by addresses only.
      ShowColumn("#Adresse", ViewModel.Gruppierungsart != Gruppierungsart.Jahren);
      ShowColumn("Jahr", ViewModel.Gruppierungsart != Gruppierungsart.Adressen);
   }

   public override bool WriteReport(Reports.ReportWriter rp)
   {
      rp.OpenTag("table");
      // The raw Auftragsart and Vorgangsart id values are written, not display texts. A line break
      // then separates this table from the base output.
      rp.WritePaar("Auftragsart", ViewModel.AuftragsartId);
      rp.WritePaar("Vorgangsart", ViewModel.VorgangsartId);
      rp.CloseTag();
      rp.Tag("br");
      return base.WriteReport(rp);
   }
}

/*
 * A grid view over the list of reminders that prepares its columns through the control's auto
 * column initializer. It maps foreign-key fields to lookups, drops VorgangsId and centers the
 * Prozent header. Behaviors are attached to the grid view for filtering and for button state tied
 * to the "Mahnen" column. The context menu and the reminder checkbox are set up during data
 * binding, and the grid is refreshed after preview and print. Once the view sits on a form, it
 * hands the form's Close to the view model. It also blocks closing while CloseCommand cannot run.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Mahnungen;
using VELVORA.GEObüro.Mahnungen.Behaviors;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBMahnliste : GridControlView<MahnlisteViewModel>
{
   private MahnlisteControl mahnlisteControl;
   private GridControlBarSettingsInitializer? barSettingsInitializer;

   public GBMahnliste(MahnlisteViewModel viewModel, MahnlisteControl mahnlisteControl) : base(viewModel, null)
   {
      this.mahnlisteControl = mahnlisteControl;
      GridControl = this.mahnlisteControl.GridControl;

      SettingsControlManager.QueryItems += provider =>
      {
         AddSettingItems(provider);
      };

      AddControl(this.mahnlisteControl);
      AllowDeleteRows = false;

      InitColumns();
      InitRepositoryFilter();
      InitMahnenChanged();
   }

   private void InitColumns()
   {
      InitForeignKeyColumnNames();
      InitColumnNamesToRemove();

      mahnlisteControl.AutoGridColumnInitializer.AutoGridColumnManager.PrepareColumn += AutoGridColumnManager_CenterProzent;
   }

   /// <summary>
   /// Called for each column the manager prepares; only the header of the "Prozent" column is
   /// centered.
   /// </summary>
   private void AutoGridColumnManager_CenterProzent(GridColumn gridColumn)
   {
      if (gridColumn.FieldName == "Prozent")
      {
         gridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      }
   }

   private void InitForeignKeyColumnNames()
   {
      var keyDict = mahnlisteControl.AutoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames;
      // Maps each field name to the lookup key used to show its related record, for example
      // AdressId to "#Adresse".
      keyDict.Add("Vorgangsart", "#Mahnungen");
      keyDict.Add("AuftragId", "#Auftrag");
      keyDict.Add("RechnungId", "#Rechnung");
      keyDict.Add("AdressId", "#Adresse");
      keyDict.Add("MitarbeiterVerantwortlichId", "#Mitarbeiter");
   }

   private void InitColumnNamesToRemove()
   {
      mahnlisteControl.AutoGridColumnInitializer.ColumnNamesToRemove = new string[]
      {
         "VorgangsId"
      };
   }

   /// <summary>
   /// The subtitle and the grid are appended only when the base wrote something, and the base
   /// result is passed on.
   /// </summary>
   public override bool WriteReport(ReportWriter rp)
   {
      bool written = base.WriteReport(rp);
      if (written)
      {
         rp.WriteSubTitel("Liste der Mahnungen");
         rp.Write(GridControl, false);
      }
      return written;
   }

   private void InitRepositoryFilter()
   {
      // The filter behavior uses the repository configurator found under the key "GBMahnungen".
      var configurator = mahnlisteControl.AutoGridColumnInitializer.AutoGridColumnManager.RepositoryItemAdapter.GetConfigurator("GBMahnungen");
      new FilterMahnungenBehavior(mahnlisteControl.GridView, configurator);
   }
   private void InitMahnenChanged()
   {
      new UpdateButtonsRegardingToMahnenColumnBehavior(mahnlisteControl.GridView, ViewModel);
   }

   private void RegisterContextMenu()
   {
      // The direct cast requires the hosting form to be a FormDetail. The address and order
      // entries read the current DataSource through a delegate, so they see later reloads, and
      // they call OnAktualisieren back.
      var form = (FormDetail)FindForm();
      var view = mahnlisteControl.GridView;

      this.GridControl.CreateOrGetContextMenu()
         .AddRowHeaderMonitor()
         .AddStandard(mahnlisteControl.GridControl, mahnlisteControl.AutoGridColumnInitializer.AutoGridColumnManager)
         .AddAdresse(view, form, () => ViewModel.DataSource, OnAktualisieren)
         .AddAufträge(view, form, () => ViewModel.DataSource, OnAktualisieren);
   }

   protected override void InitDataBinding(INotifyPropertyChanged notify)
   {
      base.InitDataBinding(notify);
      RegisterContextMenu();

      var b = new ControlDataBinder(notify, "EditValue");
      b.BindTo(mahnlisteControl.CheckEditReminder, nameof(MahnlisteViewModel.WriteReminder), "EditValue");

      // After preview or print the grid re-reads its rows from the data source.
      ViewModel.PreviewCommand.Executed += (_, __) => mahnlisteControl.GridView.RefreshData();
      ViewModel.PrintCommand.Executed += (_, __) => mahnlisteControl.GridView.RefreshData();
   }

   protected void AddSettingItems(ISettingItemProvider provider)
   {
      provider.Add(mahnlisteControl.GridControl, "F1A47BF9-98C1-4FA2-8B8C-F1FC1304AB62");
      // Bar and grid settings are stored under a separate key from the grid-only item, and the
      // returned initializer is kept in the field.
      barSettingsInitializer = provider.Add(mahnlisteControl.Bar, mahnlisteControl.GridControl, "0839C012-97BC-4442-A626-685F3BD89CF7");
   }

   public override void InitializeForFirstUsage()
   {
      base.InitializeForFirstUsage();

      var form = FindForm();
      if (form is not null)
      {
         ViewModel.CloseForm = form.Close;
         // Removing the handler before adding it leaves exactly one subscription, even if this
         // method runs more than once on the same form.
         form.Closing -= Form_Closing;
         form.Closing += Form_Closing;
      }
   }

   private void Form_Closing(object? sender, CancelEventArgs e)
   {
      // While CloseCommand cannot execute, the close is cancelled and BusyCommand runs instead.
      // When it can execute, the form closes normally.
      e.Cancel = !ViewModel.CloseCommand.CanExecute(null);
      if (e.Cancel)
       ViewModel.BusyCommand.Execute(null);
   }
}

/*
 * A grid view that compares short-time hours ("Kurzarbeit") with target hours ("Sollstunden") for
 * a month picked in the Datum editor, and reruns the query whenever that date changes. The
 * DevExpress custom summary handler fills group and total summary cells with a whole-number
 * percentage from KurzarbeitInProzent.Calculate. Two things are wired into the column manager: a
 * KurzarbeitübersichtExecutor, registered on its Autofac container builder, and the field formats.
 * Bar and grid settings are added when the settings manager queries its items. The printed report
 * starts with optional office address and "Stammnummer" rows.
 */
using Autofac;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Kurzarbeitübersicht;
using VELVORA.GEObüro.Lohndaten;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
   public class GBKurzarbeitübersicht : GridControlView<KurzarbeitübersichtViewModel>
   {
      private readonly KurzarbeitübersichtControl kurzarbeitübersichtControl;
      private readonly IExecutor executor;
      /// <summary>
      /// Stays null until the settings manager raises QueryItems and
      /// SettingsControlManager_QueryItems assigns it.
      /// </summary>
      private GridControlBarSettingsInitializer? barSettingsInitializer;

      public GBKurzarbeitübersicht(KurzarbeitübersichtViewModel viewModel, KurzarbeitübersichtControl control, IExecutor excutor)
         : base(viewModel, control, null)
      {
         kurzarbeitübersichtControl = control;
         this.executor = excutor;
         RegisterExecutor();
         InitReloadOnDatumChanged();
         ConfigureColumns();
         // The initializer is built only for its effect on the Datum editor and is not kept.
         new DateEditSetCurrentMonthOnTodayInitializer(kurzarbeitübersichtControl.Datum);

         SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;

         kurzarbeitübersichtControl.GridView.CustomSummaryCalculate += GridView1_CustomSummaryCalculate;
         // After each load, any rows left selected from the previous data set are deselected.
         ViewModel.LoadCommand.Executed += (_, __) => kurzarbeitübersichtControl.GridView.ClearSelection();
      }

      /// <summary>
      /// Runs only in the Finalize stage, when the column summaries it reads are complete. If the
      /// calculation gives null, TotalValue is left as it was. Otherwise the value is formatted
      /// with no decimals, so 37.6 becomes "38".
      /// </summary>
      private void GridView1_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
      {
         if (e.SummaryProcess != DevExpress.Data.CustomSummaryProcess.Finalize)
         {
            return;
         }

         GridView view = (GridView)sender;
         double? result = null;
         if (e.IsGroupSummary)
         {
            result = CalculateGroupProzente(e, view);
         }
         else if (e.IsTotalSummary)
         {
            result = CalculateTotalProzente(view);
         }
         if (result != null)
            e.TotalValue = string.Format("{0:F0}", result.Value);
      }

      /// <summary>
      /// Reads the finished total summaries of the two columns. These direct casts unbox, so the
      /// summary values must be boxed doubles, and any other numeric type throws.
      /// </summary>
      private double? CalculateTotalProzente(GridView view)
      {
         var kurzarbeit = view.Columns["Kurzarbeit"];
         var sollstunden = view.Columns["Sollstunden"];
         var dUrlaub = (double)kurzarbeit.SummaryItem.SummaryValue;
         var dSollStd = (double)sollstunden.SummaryItem.SummaryValue;
         return KurzarbeitInProzent.Calculate(dUrlaub, dSollStd);
      }

      private double? CalculateGroupProzente(CustomSummaryEventArgs e, GridView view)
      {
         GridGroupSummaryItem? gsiSollstunden = (GridGroupSummaryItem)view.GroupSummary["Sollstunden"];
         GridGroupSummaryItem? gsiKurzarbeitsstunden = (GridGroupSummaryItem)view.GroupSummary["Kurzarbeit"];
         object? valAbw = GetGroupSummaryItemValue(e, view, gsiKurzarbeitsstunden);

         if (valAbw is null)
         {
            return null;
         }
         object? valSoll = GetGroupSummaryItemValue(e, view, gsiSollstunden);
         if (valSoll is null)
         {
            return null;
         }

         double abw = Convert.ToDouble(valAbw);
         double soll = Convert.ToDouble(valSoll);
         return KurzarbeitInProzent.Calculate(abw, soll);
      }

      /// <summary>
      /// Reads the value of one group summary item for the group row that raised the event.
      /// </summary>
      private object? GetGroupSummaryItemValue(CustomSummaryEventArgs e, GridView view, GridGroupSummaryItem summaryItem)
      {
         return view.GetGroupSummaryValue(e.GroupRowHandle, summaryItem);
      }

      private void RegisterExecutor()
      {
         // Autofac's default lifetime applies, so each resolution of IExecutor from this container
         // builds a new KurzarbeitübersichtExecutor around the view model, the grid and the
         // injected executor.
         kurzarbeitübersichtControl.AutoGridColumnManager.ContainerBuilder.Register(c => new KurzarbeitübersichtExecutor(ViewModel, GridControl, executor)).As<IExecutor>();
      }

      private void ConfigureColumns()
      {
         var container = kurzarbeitübersichtControl.AutoGridColumnManager;
         var dm = (DefaultGridColumnManager)container.Manager;
         dm.DateFields.Add("Datum");
         // Registers a precision of 2 for the "% KA" field, while the summary cells above use the
         // F0 format.
         dm.PrecisionFields.Add("% KA", 2);
      }

      private void InitReloadOnDatumChanged()
      {
         kurzarbeitübersichtControl.Datum.DateTimeChanged += (_, __) => Requery();
      }

      private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
      {
         // The settings of the bar and the grid are stored under this fixed key. The returned
         // initializer is then given the predefined bar layout file.
         barSettingsInitializer = settingItemProvider.Add(kurzarbeitübersichtControl.Bar, kurzarbeitübersichtControl.GridControl, "1FE1D6F8-F137-4AEA-A6E9-0E2F6BB426B8");
         new PredefinedBarsettingsInitializer(barSettingsInitializer, "Kurzarbeitübersicht.xml");
      }

      protected override void InitDataBinding(INotifyPropertyChanged notify)
      {
         base.InitDataBinding(notify);
         var b = new ControlDataBinder(notify, "EditValue");
         b.BindTo(kurzarbeitübersichtControl.Datum, "Datum", "EditValue");
      }

      /// <summary>
      /// Each header row is written only when its value is non-empty. The table is closed before
      /// the base output is appended.
      /// </summary>
      public override bool WriteReport(ReportWriter rp)
      {
         rp.OpenTag("table");
         string büroAdresse = ViewModel.GetBüroadresse();
         if (!string.IsNullOrEmpty(büroAdresse))
         {
            rp.WritePaar("Büroadresse:", büroAdresse);
         }
         string stammnummer = ViewModel.GetStammnummer();
         if (!string.IsNullOrEmpty(stammnummer))
         {
            rp.WritePaar("Stammnummer:", stammnummer);
         }

         rp.CloseTag();
         return base.WriteReport(rp);
      }

      public override string getElementName()
      {
         // The element name ends with the date as the editor displays it, for example "… für
         // 03.2024" if the editor shows month and year.
         return base.getElementName() + " für " + kurzarbeitübersichtControl.Datum.Text;
      }
   }
}

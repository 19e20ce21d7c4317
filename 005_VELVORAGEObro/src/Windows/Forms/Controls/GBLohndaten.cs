/*
 * A grid view whose grid comes from a GBLohndatenControl. Row deletion is turned off. Grid
 * settings are registered under a fixed key, and the control's export button is bound to
 * ExportCommand. Reporting is handed entirely to a LohndatenReport over that grid.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Lohndaten;
using VELVORA.GEObüro.Lohndaten.Forms;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBLohndaten : GridControlView<LohndatenViewModel>
{
   private readonly GBLohndatenControl control;
   private readonly LohndatenReport report;

   /// <summary>
   /// The base gets no control. The grid is taken from the supplied control, and the control is
   /// added afterwards.
   /// </summary>
   public GBLohndaten(LohndatenViewModel viewModel, GBLohndatenControl control, LohndatenReport report) : base(viewModel, null)
   {
      AllowDeleteRows = false;
      this.control = control;
      this.report = report;
      GridControl = control.GridControl;

      SettingsControlManager.QueryItems += provider =>
      {
         AddSettingItems(provider);
      };

      AddControl(control);
   }

   protected void AddSettingItems(ISettingItemProvider provider)
   {
      provider.Add(GridControl, "16F6DB4E-2016-4E8B-B6B0-FF9FE7C580F0");
   }

   protected override void InitDataBinding(INotifyPropertyChanged notify)
   {
      base.InitDataBinding(notify);

      control.ExportButton.AddCommand(ViewModel.ExportCommand);

   }

   public override bool WriteReport(ReportWriter rp)
   {
      report.WriteReport(rp, GridControl);
      // Reports true regardless of the report's outcome, and base.WriteReport is never called.
      return true;
   }

}

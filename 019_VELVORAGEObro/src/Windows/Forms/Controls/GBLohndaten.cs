/*
 * Shows Lohndaten in a grid taken from a separate GBLohndatenControl, with row deletion turned
 * off. The constructor takes the grid from that control, registers it with the settings manager
 * under a fixed key and adds the control to the view. Data binding links the export button to
 * ExportCommand, and LohndatenReport writes the report from the grid.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Lohndaten;
using VELVORA.GEObüro.Lohndaten.Forms;
using VELVORA.GEObüro.Reports;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBLohndaten : GridControlView<LohndatenViewModel>
	{
		private readonly GBLohndatenControl control;
		private readonly LohndatenReport report;

		public GBLohndaten(LohndatenViewModel viewModel, GBLohndatenControl control, LohndatenReport report)
			: base(viewModel)
		{
			base.AllowDeleteRows = false;

			this.control = control;
			this.report = report;

			GridControl = control.GridControl;

			SettingsControlManager.QueryItems += (ISettingItemProvider provider) =>
			{
				this.AddSettingItems(provider);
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
			this.report.WriteReport(rp, GridControl);
			// Returns true whatever the report writer produced.
			return true;
		}
	}
}

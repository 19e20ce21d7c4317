/*
 * Read-only grid for the AuftragBearbeiten view key, with Autofac supplying the keyed view model
 * and grid control. The constructor blocks deleting, adding and editing rows, and maps BenutzerId
 * to the #Benutzer foreign key. It also adds the grid as a settings item, under a fixed GUID,
 * whenever the settings manager queries for items.
 */
using Autofac.Features.AttributeFilters;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.ViewModels;
using static VELVORA.Core.Forms.Settings.SettingItemExtensions;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	public class GBLog : GridControlView<GridViewModel> {

		#region ctor / finalize
		public GBLog([KeyFilter(ViewTypes.AuftragBearbeiten)] GridViewModel viewModel, [KeyFilter(ViewTypes.AuftragBearbeiten)] DefaultGridControl control)
			:base(viewModel, control, control.GridControl) {
			AllowDeleteRows = false;
			SettingsControlManager.QueryItems += AddSettingItems;
			InitControl(control);
		}

		private static void InitControl(DefaultGridControl control) {
			control.GridViewReadOnly = true;
			control.NewItemAllowed = false;
			control.AddForeignKey("BenutzerId", "#Benutzer");
		}

		protected void AddSettingItems(ISettingItemProvider provider) {
			provider.Add(GridControl, "61E8510A-CA4B-4BB2-8CAB-A42C91AC169B", null);
		}
		#endregion
	}
}

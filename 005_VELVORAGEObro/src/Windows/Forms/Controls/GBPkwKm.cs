/*
 * Grid view for Pkw-km data, built by dependency injection with the view model chosen by key
 * ViewTypes.PkwKm. It reloads whenever the selected firm changes and blocks row deletion. When
 * settings are queried it registers the control's bar and grid and applies the predefined layout
 * file PkwKm.xml.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	using System.Windows.Forms;

	using DevExpress.Data;
	using DevExpress.Utils;
	using DevExpress.XtraBars;
	using DevExpress.XtraEditors.Mask;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraLayout;

	using Autofac.Features.AttributeFilters;

	using VELVORA.Core.Forms.Components;
	using VELVORA.GEObüro.Data.OleDb;
	using VELVORA.GEObüro.Windows.Forms;

	using Autofac;
	using DevExpress.XtraGrid.Views.Base;

	public class GBPkwKm : DefaultGridControlView {
		private GridControlBarSettingsInitializer barSettingsInitializer;

		private readonly GBPkwKmGridControl control;
		public GBPkwKm([KeyFilter(ViewTypes.PkwKm)] GridViewModel viewModel, GBPkwKmGridControl control, IFirmaSelection firma) : base(viewModel, control, control.GridControl, "31371D60-DE24-4ADA-8017-F4412B05D026") {
			this.control = control;
			// Any change of the selected firm runs OnAktualisieren, whatever the new firm ID is.
			firma.FirmaIdChanged += (_, __) => OnAktualisieren();
			SettingsControlManager.QueryItems += AddSettingItems;

			this.AllowDeleteRows = false;
		}

		protected void AddSettingItems(ISettingItemProvider provider) {
			// The initializer returned by the provider is wrapped so that the settings in
			// PkwKm.xml are offered as presets.
			barSettingsInitializer = provider.Add(control.Bar, control.GridControl, "2E7E9196-6260-4557-8CE0-79EFF296F607");
			new PredefinedBarsettingsInitializer(barSettingsInitializer, @"PkwKm.xml");
		}
	}
}

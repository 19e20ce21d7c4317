/*
 * Hosts a grid view over a LaufzeitenViewModel with filter editors for Auftragsart and
 * Vorgangsart, a grouping combo box and a search button. The constructor attaches both editor
 * wrappers, registers the grid with the settings manager and creates a restore-and-save manager
 * tied to the view model's LoadCommand. InitDataBinding then binds the editors and combo box to
 * view model properties and the button to SearchCommand. Each time a data source is set, column
 * visibility is recomputed from the chosen grouping, and WriteReport puts the two filter values
 * before the base report.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Security;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Binding;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Security;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Binding;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Laufzeiten;
using VELVORA.GEObüro.Laufzeiten.Daten;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Settings;
using VELVORA.GEObüro.Windows.Forms.Security;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBLaufzeiten: GridControlView<LaufzeitenViewModel>
	{
		private readonly LaufzeitenControl laufzeitenControl;
		private readonly IRepositoryItemAdapter repositoryItemAdapter;
		private readonly IExecutor executor;
		private VELVORA.GEObüro.Forms.Settings.SettingsRestoreAndSaveManager settingsRestoreManager;

		public GBLaufzeiten(LaufzeitenViewModel viewModel, LaufzeitenControl control, IRepositoryItemAdapter repositoryItemAdapter, IExecutor executor)
			: base(viewModel, control, null)
		{
			this.laufzeitenControl = control;
			this.repositoryItemAdapter = repositoryItemAdapter;
			this.executor = executor;

			// Gives both lookup editors the adapter and executor that were passed into the
			// constructor.
			AttachEditorWrappers();

			// The handler runs whenever the settings manager asks for items and adds the grid
			// under a fixed key.
			SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;

			this.settingsRestoreManager = new SettingsRestoreAndSaveManager(SettingsControlManager, this, viewModel.LoadCommand, "2F50EFC5-84C1-4006-AA95-7237D55471D8");
        }

		private void AttachEditorWrappers()
		{
			laufzeitenControl.AuftragsartControl.Attach(repositoryItemAdapter, executor);
			laufzeitenControl.VorgangsartControl.Attach(repositoryItemAdapter, executor);
		}

		private void SettingsControlManager_QueryItems(VELVORA.Core.Contracts.Settings.ISettingItemProvider settingItemProvider)
		{
			settingItemProvider.Add(GridControl, "D430F6DC-BF90-452F-806A-B3AFA137A9F9");
		}

		protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
		{
			base.InitDataBinding(notify);
			// The second argument is the binder's default control property, yet each call below
			// still names EditValue or SelectedValue itself.
			ControlDataBinder binder = new ControlDataBinder(notify, "EditValue");

			binder.BindTo(laufzeitenControl.AuftragsartControl.Edit, nameof(ViewModel.AuftragsartId), "EditValue");
			binder.BindTo(laufzeitenControl.VorgangsartControl.Edit, nameof(ViewModel.VorgangsartId), "EditValue");

			binder.BindTo(laufzeitenControl.ComboBoxGruppierung,
				nameof(ViewModel.Gruppierungsart),
				"SelectedValue"
				);

			// Fills the combo box from the Gruppierungsart enum type, so SelectedValue carries
			// values of that type to the bound property.
			laufzeitenControl.ComboBoxGruppierung.SetDataSourceFor(typeof(Gruppierungsart));

			laufzeitenControl.ButtonSearch.AddCommand(ViewModel.SearchCommand);
		}

		protected override void OnAfterDataSourceSet()
		{
			base.OnAfterDataSourceSet();

			InitColumns();
		}

		/// <summary>
		/// Example: KeineGruppierung hides #Adresse and shows Jahr, ProAdresseGruppieren shows
		/// #Adresse and hides Jahr, and any other grouping shows both.
		/// </summary>
		private void InitColumns()
		{
			ShowColumn("#Adresse", ViewModel.Gruppierungsart != Gruppierungsart.KeineGruppierung);
			ShowColumn("Jahr", ViewModel.Gruppierungsart != Gruppierungsart.ProAdresseGruppieren);
		}

		/// <summary>
		/// Writes a table with the two filter ids and a line break before the base report, then
		/// returns the base result.
		/// </summary>
		public override bool WriteReport(ReportWriter rp)
		{
			rp.OpenTag("table");
			rp.WritePaar("Auftragsart", ViewModel.AuftragsartId);
			rp.WritePaar("Vorgangsart", ViewModel.VorgangsartId);
			rp.CloseTag();
			rp.Tag("br");
			return base.WriteReport(rp);
		}
	}
}

/*
 * Connects the Zeiterfassung control with its view model. The constructor applies the policy to
 * the grid columns, reloads the data whenever the date changes, marks Datum and Uhrzeit as date
 * and time fields and registers the grid with the settings. InitDataBinding binds the date editor
 * to the view model's Datum property.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Security;
using VELVORA.GEObüro.Settings;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.Zeiterfassung;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBZeiterfassung : GridControlView<ZeiterfassungViewModel>
	{
		private readonly ZeiterfassungControl zeiterfassungControl;
		private readonly ZeiterfassungPolicy zeiterfassungPolicy;
		private GridViewPolicyInitializer gridViewPolicyInitializer;

		public GBZeiterfassung(ZeiterfassungViewModel viewModel, ZeiterfassungControl control, ZeiterfassungPolicy policy) : base(viewModel, control)
		{
			this.zeiterfassungControl = control;
			this.zeiterfassungPolicy = policy;

			this.InitPolicy();
			this.InitReloadOnDatumChanged();
			this.ConfigureColumns();

			SettingsControlManager.QueryItems += this.SettingsControlManager_QueryItems;
		}

		private void InitPolicy()
		{
			AutoGridColumnManager colManager = this.zeiterfassungControl.AutoGridColumnManager;
			// Column editability in the grid view follows the policy, and the returned initializer
			// is kept in a field.
			this.gridViewPolicyInitializer = colManager.SetPolicy(this.zeiterfassungControl.GridView, this.zeiterfassungPolicy);
		}

		private void InitReloadOnDatumChanged()
		{
			// Each change of the date calls Requery, so the grid always shows the entries for the
			// selected date.
			this.zeiterfassungControl.Datum.DateTimeChanged += (_, __) =>
			{
				this.Requery();
			};
		}

		private void ConfigureColumns()
		{
			// The cast requires the manager to be a DefaultGridColumnManager; any other type
			// throws InvalidCastException.
			DefaultGridColumnManager columnManager = (DefaultGridColumnManager)this.zeiterfassungControl.AutoGridColumnManager.Manager;
			columnManager.DateFields.Add("Datum");
			columnManager.TimeFields.Add("Uhrzeit");
		}

		private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
		{
			// Adds the grid to the settings under a fixed identifier each time the manager queries
			// its items.
			settingItemProvider.Add(this.zeiterfassungControl.GridControl, "6D57B698-8D4F-49AE-ADCE-41FA8F105AEB");
		}
		protected override void InitDataBinding(INotifyPropertyChanged notify)
		{
			base.InitDataBinding(notify);

			// The date editor's EditValue is bound to the view model's Datum property.
			ControlDataBinder binder = new ControlDataBinder(notify, nameof(DateEdit.EditValue));
			binder.BindTo(this.zeiterfassungControl.Datum, "Datum", nameof(DateEdit.EditValue));
		}
	}
}

/*
 * Shows an expense list ("Auslagenliste") as a grid view whose search criteria are an address and
 * a date range. The constructor attaches the address editor to the repository adapter and
 * executor, initializes the grid view, and registers bar and grid settings. It also turns on a new
 * report page per group. InitDataBinding binds the three criteria to the view model and hooks the
 * search button to LoadCommand.
 */
using System.ComponentModel;
using VELVORA.GEObüro.Auslagenliste.Initializers;
using VELVORA.GEObüro.Auslagenliste;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Reports;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAuslagenliste : GridControlView<AuslagenlisteViewModel>
	{
        private readonly AuslagenlisteControl auslagenlisteControl;
        private readonly IRepositoryItemAdapter repositoryItemAdapter;
        private readonly IExecutor executor;
        GridControlBarSettingsInitializer barSettingsInitializer;

		public GBAuslagenliste(AuslagenlisteViewModel viewModel, AuslagenlisteControl control,
            IRepositoryItemAdapter repositoryItemAdapter, IExecutor executor) : base(viewModel, control, null)
		{
            this.auslagenlisteControl 	= control;
            this.repositoryItemAdapter = repositoryItemAdapter;
            this.executor = executor;
            // The address editor is attached before InitDataBinding binds its Edit to AdresseId.
            AttachEditorWrapper();

            new AuslagenlisteGridViewInitializer(this.auslagenlisteControl.GridView);
            // Settings are added lazily, when the settings manager queries for items.
            SettingsControlManager.QueryItems += this.SettingsControlManager_QueryItems;
            ((GridControlReport)Report).NewPageForGroups = true;
        }

        private void AttachEditorWrapper()
        {
            auslagenlisteControl.Adresse.Attach(repositoryItemAdapter, executor);
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            // The returned initializer is stored and then loaded with the predefined layout from
            // "Auslagenliste.xml".
            this.barSettingsInitializer = settingItemProvider.Add(this.auslagenlisteControl.Bar, this.auslagenlisteControl.GridControl, "68AADE20-21DB-4BB0-86F4-E12FA892E6CA");

            new PredefinedBarsettingsInitializer(barSettingsInitializer, "Auslagenliste.xml");
         }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            var dataBinder = new ControlDataBinder(notify);
            dataBinder.BindTo(auslagenlisteControl.Adresse.Edit, () => ViewModel.AdresseId);
            dataBinder.BindTo(auslagenlisteControl.DatumVon, () => ViewModel.DatumVon);
            dataBinder.BindTo(auslagenlisteControl.DatumBis, () => ViewModel.DatumBis);
            // The search button runs LoadCommand, which reads the bound AdresseId, DatumVon and
            // DatumBis.
            auslagenlisteControl.ButtonSearch.AddCommand(ViewModel.LoadCommand);
        }
	}
}

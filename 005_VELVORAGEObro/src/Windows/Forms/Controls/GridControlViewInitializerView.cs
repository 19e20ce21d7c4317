/*
 * Extends the grid host so that an optional IGridControlViewInitializer supplies the view model,
 * the settings items and, by default, the grid control. The base constructor receives only the
 * view model, so it starts without a control or grid. That base constructor calls CreateViewModel,
 * which creates the initializer lazily before this constructor body runs. The body then builds the
 * main control, docks it and takes its GridControl.
 */
using System;
using DevExpress.XtraGrid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.Services;
using p = System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GridControlViewInitializerView<TViewModel> : GridControlView<TViewModel>
        where TViewModel : GridViewModel
    {
        private IGridControlViewInitializer initializer;

        /// <summary>
        /// Created on first access, never in designer mode. It stays null when CreateInitializer
        /// returns null, which is the default.
        /// </summary>
        private IGridControlViewInitializer Initializer
        {
            get
            {
                if (!p.Designer.DesignMode && initializer == null)
                {
                    initializer = CreateInitializer();
                }
                return initializer;
            }
        }

        public p.Control MainControl { get; }

        public GridControlViewInitializerView(TViewModel viewModel = null,
                                              p.Control mainControl = null)
            : base(viewModel)
        {
            // The handler forwards settings item queries to the initializer together with the
            // current GridControl.
            SettingsControlManager.QueryItems += provider => AddSettingItems(provider);

            // A default grid control is created only when no main control is passed.
            MainControl = mainControl ?? CreateGridControlProvider();
            AddControl(MainControl);

            // GridControl is set only when the main control exposes a grid through
            // IGridControlProvider.
            if (MainControl is IGridControlProvider gridControlProvider)
            {
                InitGridControl(gridControlProvider);
            }
        }

        protected virtual p.Control CreateGridControlProvider()
        {
            // Without an initializer the read-only table name passed on is null.
            return new DefaultGridControl(Initializer?.SchreibschutzTabellenName);
        }

        private void InitGridControl(IGridControlProvider gridControlProvider)
        {
            GridControl = gridControlProvider.GridControl;
        }

        protected virtual IGridControlViewInitializer CreateInitializer()
        {
            return null;
        }

        protected IMergeService CreateMergeService()
        {
            // The excluded ids are passed as a delegate, so the merge service reads the field when
            // it runs, not now.
            return new MergeService(DbConnector, () => excludedMergeIDs);
        }

        protected void AddSettingItems(ISettingItemProvider provider)
        {
            Initializer?.AddSettings(provider, GridControl);
        }

        protected override TViewModel CreateViewModel()
        {
            Lazy<VELVORA.Core.Contracts.IUserCommunicator> userCommunicator
                    = CreateUserCommunicator();

            // The report generator's Value is read immediately, so the Lazy does not delay its
            // creation.
            var reportGenerator = CreateReportGenerator();

            // This runs from the base constructor. With no initializer the null-conditional yields
            // null, and the cast passes that null through as the view model.
            return (TViewModel)Initializer?.CreateModel(userCommunicator, reportGenerator.Value, this);
        }
    }
}

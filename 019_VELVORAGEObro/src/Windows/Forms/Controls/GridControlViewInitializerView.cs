/*
 * Extends the grid view so that an IGridControlViewInitializer, supplied by overriding
 * CreateInitializer, builds the view model and adds setting items. The grid comes from a hosted
 * control, either passed in or a DefaultGridControl. The base constructor calls CreateViewModel,
 * so the initializer is created lazily on first access, which happens before this class's
 * constructor body runs.
 */
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Commands;
using VELVORA.GEObüro.Windows.Forms.Initializer.CollectionMerger;
using VELVORA.GEObüro.Windows.Forms.Services;
using DevExpress.XtraPivotGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GridControlViewInitializerView<TViewModel> : GridControlView<TViewModel> where TViewModel: GridViewModel
    {
        private IGridControlViewInitializer initializer;

        /// <summary>
        /// Created on first access outside design mode. It stays null in the designer and whenever
        /// CreateInitializer returns null, which is why every use goes through a null-conditional
        /// call.
        /// </summary>
        IGridControlViewInitializer Initializer
        {
            get
            {
                if(Designer.DesignMode == false && this.initializer == null)
                    this.initializer = CreateInitializer();

                return this.initializer;
            }
        }

        public Control MainControl { get; }

        /// <summary>
        /// The base constructor gets no control, so the grid is taken from MainControl afterwards,
        /// once the base setup has finished.
        /// </summary>
        public GridControlViewInitializerView(TViewModel viewModel = default,  Control mainControl = null)
            : base(viewModel, null)
        {
            this.SettingsControlManager.QueryItems += provider => AddSettingItems(provider);

            this.MainControl = mainControl ?? CreateGridControlProvider();
            AddControl(this.MainControl);

            if(this.MainControl is IGridControlProvider gridControlProvider)
                InitGridControl(gridControlProvider);
        }

        protected virtual Control CreateGridControlProvider()
        {
            // Passes the initializer's SchreibschutzTabellenName, or null when there is no
            // initializer.
            return new DefaultGridControl(Initializer?.SchreibschutzTabellenName);
        }

        private void InitGridControl(IGridControlProvider gridControlProvider)
        {
            GridControl = gridControlProvider.GridControl;
        }

        #region Setup ViewModel

        protected virtual IGridControlViewInitializer CreateInitializer()
        {
            return null;
        }

        protected IMergeService CreateMergeService()
        {
            // The service receives a delegate, so it reads excludedMergeIDs each time it needs
            // them rather than a copy taken now.
            return new MergeService(() => excludedMergeIDs);
        }

        protected void AddSettingItems(ISettingItemProvider provider)
        {
            Initializer?.AddSettings(provider, GridControl);
        }

        protected override TViewModel CreateViewModel()
        {
            var userCommunicator = CreateUserCommunicator();
            var reportGenerator = CreateReportGenerator();
            // Reading reportGenerator.Value builds the report generator. Without an initializer
            // the model is null, so the base receives a null view model; a model of another type
            // makes the cast throw.
            var model = Initializer?.CreateModel(userCommunicator, reportGenerator.Value, this);
            return (TViewModel)model;
        }
        #endregion
    }
}

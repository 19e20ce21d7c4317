/*
 * Shows Vorgangsart records in a grid hosted by a DefaultGridControl, which Autofac selects by
 * key. The constructor registers the grid with the settings manager and renames the caption of one
 * sort column. Once base data binding is done, the view model's commands are attached to two
 * button columns. The calendar column runs ShowKalenderCommand, and the Programmpfad column runs
 * the choose and clear commands.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Full class Name : VELVORA.GEObüro.Windows.Forms.Controls.GBVorgangsart
    /// Gui repräsentation von GBVorgangsart Objekten in einem Grid
    /// </summary>
    public class GBVorgangsart : GridControlView<VorgangsartViewModel>
    {
        #region Columns  
            /// <summary>
            /// These are the field names of the grid columns that receive button editors in
            /// InitDataBinding.
            /// </summary>
            private const string buttonColumnFieldName = "KalenderButton";
            private const string programmpfadFieldName = "Programmpfad";
        #endregion

        private readonly DefaultGridControl defaultGridControl;
        #region Constructors and Destructors

        /// <summary>
        /// Autofac's KeyFilter attribute makes the container inject the DefaultGridControl
        /// registered under the ViewTypes.Vorgangsart key.
        /// </summary>
        public GBVorgangsart(VorgangsartViewModel viewModel, [Autofac.Features.AttributeFilters.KeyFilterAttribute(ViewTypes.Vorgangsart)] DefaultGridControl defaultGridControl)
            : base(viewModel, defaultGridControl, defaultGridControl.GridControl)
        {
            this.defaultGridControl = defaultGridControl;

            // Every time the settings manager queries items, this grid is added to the provider.
            SettingsControlManager.QueryItems += (provider)=>AddSettingItems(provider);

            // The handler runs for each column that the auto column manager configures.
            this.defaultGridControl
                .AutoGridColumnInitializer
                .AutoGridColumnManager
                .CustomConfigureColumn += AutoGridColumnManager_CustomConfigureColumn_SpalteSortierungUmbenennen;
        }

        #endregion

        #region events

        private void AutoGridColumnManager_CustomConfigureColumn_SpalteSortierungUmbenennen(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            // Only an exact field-name match is renamed. Every other column keeps the caption the
            // manager gave it.
            if (column.FieldName == "SortierungAuftragsübersicht")
                column.Caption = "Sortierung Auftragsübersicht";
        }            

        #endregion

        #region methods
        protected void AddSettingItems(ISettingItemProvider provider)
        {
            // The grid is registered with the provider under a constant identifier string.
            provider.Add(GridControl, "C71DE85A-EC0B-45A0-A711-4A6D0E4CCA8B");
        }

        #endregion

        #region functions

        protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            // Both initializers are created after the base binding and are not stored. They use
            // the same AutoGridColumnManager and address their columns by the field names declared
            // above.
            new KalenderButtonInitializer(ViewModel.ShowKalenderCommand, defaultGridControl.AutoGridColumnManager, buttonColumnFieldName);

            new ProgrammpfadButtonInitializer(ViewModel.ChooseProgrammpfadCommand, ViewModel.ClearProgrammpfadCommand, 
                defaultGridControl.AutoGridColumnManager,
                programmpfadFieldName);
        }


        #endregion       
    }
}

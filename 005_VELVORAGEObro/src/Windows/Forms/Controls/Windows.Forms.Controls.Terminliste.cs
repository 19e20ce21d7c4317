/*
 * Shows an appointment list ("Terminliste") as a multi-object grid view with a bar. Row deletion
 * is disabled. When settings are queried, it adds the bar and grid with the predefined layout from
 * "Terminliste.xml". It also registers a TerminlisteExecutor as the IExecutor in the grid's column
 * manager container, wrapping the injected default executor.
 */
using System.Windows.Forms;
using Autofac;
using Autofac.Core;
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Auftrag.Terminliste;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTerminliste : MultiObjektView<TerminlisteViewModel>
    {
        private readonly IExecutor defaultExecutor;
        GridControlBarSettingsInitializer barSettingsInitializer;

        /// <summary>
        /// Casts MainControl, which the constructor supplies as the keyed
        /// DefaultGridControlWithBar.
        /// </summary>
        private DefaultGridControlWithBar DefaultGridControlWithBar => (DefaultGridControlWithBar)MainControl;

        public GBTerminliste(TerminlisteViewModel viewModel,
            [KeyFilter(ViewTypes.Terminliste)]DefaultGridControlWithBar control, 
            IExecutor defaultExecutor) : base(viewModel, control, "925089AB-B605-4B74-AC68-845E6FCD8E4E")
        {
            this.defaultExecutor = defaultExecutor;
            gridControlViewManager.AllowDeleteRows = false;

            // The lambda forwards each settings query to AddSettingsItems, which replaces
            // barSettingsInitializer every time it runs.
            SettingsControlManager.QueryItems += provider => 
            { 
                AddSettingsItems(provider); 
            };

            RegisterExecutor();
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            this.barSettingsInitializer =
                settingItemProvider.Add(DefaultGridControlWithBar.Bar, gridControlViewManager.GridControl, "70366890-194E-4C97-BAD5-7D7383BA9F1F");

            new PredefinedBarsettingsInitializer(barSettingsInitializer, "Terminliste.xml");
        }

        private void RegisterExecutor()
        {
            // The factory runs when the container resolves IExecutor, so it uses ViewModel and the
            // grid as they are at that moment, not at registration.
            this.DefaultGridControlWithBar.AutoGridColumnManager.ContainerBuilder
                .Register(c => new TerminlisteExecutor(ViewModel, gridControlViewManager.GridControl, defaultExecutor))
                .As<IExecutor>();
        }
    }
}

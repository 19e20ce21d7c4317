/*
 * Shows the change history of documents in a read-only grid. The GridViewModel is the one keyed by
 * ViewTypes.DokumentÄnderungsVerlauf. Settings keep the grid layout and the toolbar under separate
 * keys, and the toolbar starts from predefined settings in GBDokumentÄnderungsVerlauf.xml. A
 * refresh first reloads the GBDokument lookup and then the grid data.
 */
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Security;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Dokumente.Forms;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDokumentÄnderungsVerlauf : GridControlView<GridViewModel>
    {
        private GridControlBarSettingsInitializer barSettingsInitializer;
        readonly GBDokumentÄnderungsVerlaufGridControl control;

        public GBDokumentÄnderungsVerlauf([KeyFilter(ViewTypes.DokumentÄnderungsVerlauf)] GridViewModel viewModel,
                                          GBDokumentÄnderungsVerlaufGridControl control)
            : base(viewModel, control, control.GridControl)
        {
            this.control = control;

            SettingsControlManager.QueryItems += provider => AddSettingItems(provider);

            control.AutoGridColumnManager.SetPolicy(control.GridView, new ReadOnlyPolicy());
        }

        protected void AddSettingItems(Core.Contracts.Settings.ISettingItemProvider provider)
        {
            provider.Add(GridControl, "A6B70677-EB82-48D6-8A87-80C06007F081");
            barSettingsInitializer = provider.Add(control.Bar, control.GridControl, "DDAEF6DB-A1C5-4DAF-925D-DD26B69DFB27");

            new PredefinedBarsettingsInitializer(barSettingsInitializer, "GBDokumentÄnderungsVerlauf.xml");
        }

        public override void OnAktualisieren()
        {
            // The GBDokument repository item is refreshed before the base reload, so newly named
            // documents resolve in the reloaded rows.
            control.AutoGridColumnInitializer.RefreshRepositoryItemFor("GBDokument");

            base.OnAktualisieren();
        }
    }
}

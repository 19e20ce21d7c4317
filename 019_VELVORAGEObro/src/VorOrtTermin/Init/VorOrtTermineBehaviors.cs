/*
 * On construction, attaches master-detail and selection behaviors to the main Grenztermine grid
 * view.
 */
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.VorOrtTermin.BL;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class VorOrtTermineBehaviors
    {
        private GrenztermineControl control;
        private readonly GrenztermineViewModel viewModel;

        public VorOrtTermineBehaviors(GrenztermineControl control,GrenztermineViewModel viewModel) {
            this.viewModel = viewModel;
            this.control = control;
            Init();
        }

        private void Init() {
            /*Bind master-detail-behaviors*/
                new GrenztermineMasterDetailBehavior(control.GridViewMain,viewModel,control.AutoGridColumnInitializer);
                new GrenztermineSelectionBehavior(control.GridViewMain,viewModel);
        }
    }
}

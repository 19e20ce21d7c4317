/*
 * Attaches the master-detail and selection behaviours to the Grenztermine main grid view at
 * construction. Both objects are created and not kept, so their effect comes from what their own
 * constructors set up.
 */
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class VorOrtTermineBehaviors
    {
        private GrenztermineControl control;
        private readonly GrenztermineViewModel viewModel;   
        
        public VorOrtTermineBehaviors(GrenztermineControl control, GrenztermineViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.control = control;  
            this.Init();
        }

        private void Init()
        {
            _ = new GrenztermineMasterDetailBehavior(control.GridViewMain, viewModel, control.AutoGridColumnInitializer);
            _ = new GrenztermineSelectionBehavior(control.GridViewMain, viewModel);
        }


    }
}

/*
 * Assigns GrenzterminePolicy to the main grid view and GrenztermineDetailsPolicy to the detail
 * view through the auto-column manager. The initializer returned for the main view is kept in a
 * public property. When the control loads, SetAllowAddRows(null) is called on that initializer.
 */
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.Policies;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class VorOrtTerminePolicies
    {
        private GrenztermineControl control;
        private GrenzterminePolicy grenzterminePolicy;
        private GrenztermineDetailsPolicy grenztermineDetailsPolicy;

        public VorOrtTerminePolicies(GrenztermineControl control, GrenzterminePolicy grenzterminePolicy, GrenztermineDetailsPolicy grenztermineDetailsPolicy)
        {
            this.control = control;
            this.grenzterminePolicy = grenzterminePolicy;
            this.grenztermineDetailsPolicy = grenztermineDetailsPolicy;
            SetPolicies();
            // SetPolicies has already run at this point, so the property is set before the Load
            // handler reads it.
            control.Load += (_, __) =>
            {
                GridViewGrenzterminePolicyInitializer.SetAllowAddRows(null);
            };
        }

        private void SetPolicies()
        {
            var autoGrid = control.AutoGridColumnInitializer.AutoGridColumnManager;
            GridViewGrenzterminePolicyInitializer = autoGrid.SetPolicy(control.GridViewMain, grenzterminePolicy);
            autoGrid.SetPolicy(control.GridViewDetails, grenztermineDetailsPolicy);
        }

        public VELVORA.Core.Forms.Initializer.GridViewPolicyInitializer GridViewGrenzterminePolicyInitializer { get; private set; }
    }
}

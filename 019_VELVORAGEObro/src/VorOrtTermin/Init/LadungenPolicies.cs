/*
 * Wraps a LadungenPolicy in a DefaultPolicyManager and sets it on the Ladungen grid view's
 * automatic column manager. That policy then governs the grid's columns.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.VorOrtTermin.Policies;

using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenPolicies
    {

        public LadungenPolicies(LadungenControl control) {
            DefaultPolicyManager policyManager = new DefaultPolicyManager(new LadungenPolicy());
            control.AutoGridColumnInitializer.AutoGridColumnManager.SetPolicyManager(control.GridView,policyManager);
        }
    }
}

/*
 * Wraps LadungenPolicy in a DefaultPolicyManager and sets it for the control's grid view on the
 * auto-column manager, once, at construction.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.Policies;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenPolicies
    {
        public LadungenPolicies(LadungenControl control)
        {

            var manager = new DefaultPolicyManager(new LadungenPolicy());
            control.AutoGridColumnInitializer.AutoGridColumnManager.SetPolicyManager(control.GridView, manager);
        }
    }
}

/*
 * Exposes the master-row policy and, at construction, installs the details policy on the control's
 * details view through its AutoGridColumnManager.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseInitPolicies
    {
        private readonly AuftragAdresseControl auftragAdresseControl;
        private readonly AuftragAdresseDetailsPolicy detailsPolicy;
        /// <summary>
        /// Kept so OnAfterDataSourceSet can reach the details view's initializer; the
        /// null-conditional call there tolerates it being unset.
        /// </summary>
        private GridViewPolicyInitializer gridViewDetailsPolicyInitializer;
        public IPolicy Policy { get; }

        public AuftragAdresseInitPolicies(AuftragAdresseControl auftragAdresseControl, AuftragAdressePolicy policy, AuftragAdresseDetailsPolicy detailsPolicy)
        {
            Policy = policy;
            this.detailsPolicy = detailsPolicy;
            this.auftragAdresseControl = auftragAdresseControl;
            InitDetailsPolicy();
        }
        
        public void OnAfterDataSourceSet()
        {
            // Passes null to SetAllowAddRows on the details view's initializer once a data source
            // has been assigned.
            gridViewDetailsPolicyInitializer?.SetAllowAddRows(null);
        }

        private void InitDetailsPolicy()
        {
            var autoGridColumnManager = auftragAdresseControl.AutoGridColumnManager;
            gridViewDetailsPolicyInitializer = autoGridColumnManager.SetPolicy(auftragAdresseControl.GridDetailsView, detailsPolicy);
        }
    }
}

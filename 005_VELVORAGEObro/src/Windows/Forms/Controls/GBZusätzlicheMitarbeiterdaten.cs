/*
 * View for the wizard step with further employee data, connecting the control's grid to the view
 * model. The constructor wraps the policy in a DefaultPolicyManager and attaches it to the grid
 * view.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Security;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten;
using VELVORA.GEObüro.ZusätzlicheAuftragsDatenController;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Die View auf dem Wizard-Step "Weitere Mitarbeiterdaten".
	/// Ist für Anbindung von Controls und ViewModel zuständig.
	/// </summary>
	internal class GBZusätzlicheMitarbeiterdaten : GridControlView<ZusätzlicheDatenViewModel>
	{
		private readonly ZusätzlichedatenBaseControl control;
		public GBZusätzlicheMitarbeiterdaten(ZusätzlicheDatenViewModel viewModel, ZusätzlichedatenBaseControl control, ZusätzlicheDatenPolicy policy) : base(viewModel, control, control.GridControl)
		{
			this.control = control;
			this.SetFieldsEditable(control, policy);
		}

		private void SetFieldsEditable(ZusätzlichedatenBaseControl control, ZusätzlicheDatenPolicy policy)
		{
			DefaultPolicyManager policyManager = new DefaultPolicyManager(policy);

			// After this call, which grid columns can be edited follows the policy.
			control.AutoGridColumnInitializer.AutoGridColumnManager.SetPolicyManager(control.GridView, policyManager);
		}
	}
}

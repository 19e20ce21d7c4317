/*
 * View for the wizard step with further address data, connecting the control's grid to the view
 * model. The constructor lets the policy decide which grid columns are editable, by wrapping it in
 * a DefaultPolicyManager.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Security;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.ZusätzlicheAuftragsDatenController;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Forms;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Die View auf dem Wizard-Step "Weitere Adressdaten".
	/// Ist für Anbindung von Controls und ViewModel zuständig.
	/// </summary>
	public class GBZusätzlicheAdressdaten : GridControlView<ZusätzlicheDatenViewModel>
	{
		private readonly ZusätzlichedatenBaseControl control;
		public GBZusätzlicheAdressdaten(ZusätzlicheDatenViewModel viewModel, ZusätzlichedatenBaseControl control, ZusätzlicheDatenPolicy policy) : base(viewModel, control, control.GridControl)
		{
			this.control = control;
			this.SetFieldsEditable(control, policy);
		}

		private void SetFieldsEditable(ZusätzlichedatenBaseControl control, ZusätzlicheDatenPolicy policy)
		{
			DefaultPolicyManager policyManager = new DefaultPolicyManager(policy);

			// The policy manager is attached to the control's grid view, so column editability
			// follows the policy.
			control.AutoGridColumnInitializer.AutoGridColumnManager.SetPolicyManager(control.GridView, policyManager);
		}
	}
}

/*
 * Connects an order-address view model to a multi-object grid view. Before each data-source
 * change, the grid's detail view receives the details table from the same DataSet. After each
 * change, two validators are subscribed to the new table. Validation is switched off while
 * LoadCommand or RejectChangesCommand executes and switched back on when they finish, so reloading
 * or reverting rows is not validated.
 */
using System;
using System.Data;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.AuftragAdresse;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Windows.Forms;
using MenuItem = System.Windows.Forms.MenuItem;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBAuftragAdresse : MultiObjektView<AuftragAdresseViewModel>
	{
		private readonly AuftragAdresseControl auftragAdresseControl;
		/// <summary>
		/// Both validators are created once in the constructor and subscribed again to each new
		/// DataTable.
		/// </summary>
		private PrüfeAdresseAufKreditwürdigkeitBeiKostenträger validateKreditwürdigkeit;
		private PrüfeAufNochVerwendeteAdressen validateNochVerwendeteAdresse;

		/// <summary>
		/// Read from the global GEObüroMain.gbform setting, not from this instance.
		/// </summary>
		public bool ExecuteOnDoubleClick => GEObüroMain.gbform.ExecuteOnDoubleClick;

		public GBAuftragAdresse(
				AuftragAdresseViewModel viewModel,
				AuftragAdresseControl control,
				AuftragAdresseCreateNewAdresse auftragAdresseCreateNewAdresse,
				AuftragAdresseInitPolicies initPolicies,
				string settingsGuidForGridControl = "928B489D-6D3C-4033-B815-6EBE1DA74B50")
					: base(viewModel, control, settingsGuidForGridControl, initPolicies.Policy)
		{
			// It is safe to call this before the fields are assigned, because it only hooks
			// InitColumns.
			ShowNewRowIfNotZusammenfassung(initPolicies);
			gridControlViewManager.BeforeDataSourceChange += GridControlViewManager_BeforeDataSourceChange_SetDataSourceForDetails;
			gridControlViewManager.AfterDataSourceChange += GridControlViewManager_AfterDataSourceChange_Validate;
			auftragAdresseControl = control;
			validateKreditwürdigkeit = new PrüfeAdresseAufKreditwürdigkeitBeiKostenträger();
			// The user communicator is created lazily, and the validator's UI actions are
			// marshalled through BeginInvoke.
			validateNochVerwendeteAdresse = new PrüfeAufNochVerwendeteAdressen(
					CoreFactory.CreateUserCommunicatorLazy(this),
					a => BeginInvoke(a)
			);

			ViewModel.LoadCommand.Executing += (_, __) => DeactivateValidation();
			ViewModel.LoadCommand.Executed += (_, __) => ActivateValidation();

			((DefaultCommand<object>)ViewModel.RejectChangesCommand).Executing += (_, __) => DeactivateValidation();
			((DefaultCommand<object>)ViewModel.RejectChangesCommand).Executed += (_, __) => ActivateValidation();
		}

		private void GridControlViewManager_AfterDataSourceChange_Validate()
		{
			// A DataSource that is not a DataTable passes null to Subscribe.
			var dataTable = ViewModel.DataSource as DataTable;
			validateKreditwürdigkeit.Subscribe(dataTable);
			validateNochVerwendeteAdresse.Subscribe(dataTable);
		}

		private void GridControlViewManager_BeforeDataSourceChange_SetDataSourceForDetails()
		{
			var mainAdressTable = (DataTable)ViewModel.DataSource;
			var auftragAdresseDetailsTable = GetDetailTable(mainAdressTable);
			SetDataSourceOfDetailView(auftragAdresseDetailsTable);
		}

		private void SetDataSourceOfDetailView(DataTable auftragAdresseDetailsTable)
		{
			// The details table is stored in the detail view's Tag, not set as its DataSource.
			auftragAdresseControl.GridDetailsView.Tag = auftragAdresseDetailsTable;
		}

		private DataTable GetDetailTable(DataTable dataTable)
		{
			if (dataTable == null)
				return null;

			// The details table is looked up by name in the DataSet that holds the main address
			// table.
			return dataTable.DataSet.Tables[DetailsGBAuftragAdresseRepository.AuftragAdresseDetailsTableName];
		}

		private void ShowNewRowIfNotZusammenfassung(AuftragAdresseInitPolicies initPolicies)
		{
			gridControlViewManager.InitColumns += initPolicies.OnAfterDataSourceSet;
		}

		private void DeactivateValidation()
		{
			// Both validators are assigned together in the constructor, so checking one of them is
			// enough.
			if (validateKreditwürdigkeit is null)
				return;

			validateKreditwürdigkeit.ValidateActive = false;
			validateNochVerwendeteAdresse.ValidateActive = false;
		}

		private void ActivateValidation()
		{
			if (validateKreditwürdigkeit is null)
				return;

			validateKreditwürdigkeit.ValidateActive = true;
			validateNochVerwendeteAdresse.ValidateActive = true;
		}
	}
}

/*
 * Adds a newly saved address to the order-address grid. Raising AddNewAdress on the executor
 * subscribes to the static GBControl.Saved event. The first save from a GBAdresse removes that
 * subscription. If the control is visible and the save produced an AddedId, the handler activates
 * the form, reloads the address lookup filtered to that id, adds a DataTable row for it and
 * focuses the row. Running the Load, Save, New or Delete command, or disposing, also removes the
 * subscription.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.BL;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Data;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors
{
    public class AuftragAdresseCreateNewAdresse : IDisposable
    {
        private readonly AuftragAdresseViewModel viewModel;
        private readonly AuftragAdresseControl control;

        public AuftragAdresseCreateNewAdresse(AuftragAdresseViewModel viewModel, AuftragAdresseControl control,
            AdresseExecutor adresseExecutor)
        {
            // Each AddNewAdress signal arms the listener for the next address save.
            adresseExecutor.AddNewAdress += () => SupscribeSavedAdresse();

            UnSupscribeSavedAdresse(viewModel.LoadCommand);
            UnSupscribeSavedAdresse(viewModel.SaveCommand);
            UnSupscribeSavedAdresse(viewModel.NewCommand);
            UnSupscribeSavedAdresse(viewModel.DeleteCommand);

            this.viewModel = viewModel;
            this.control = control;
        }
        private void SupscribeSavedAdresse()
        {
            // Removing before adding keeps at most one handler attached, even when AddNewAdress
            // fires several times before a save.
            UnSupscribeSavedAdresse();
            GBControl.Saved += GBAdresse_Saved;
        }
        private void UnSupscribeSavedAdresse(Core.Contracts.Commands.IDefaultCommand command)
        {
            // Running any of these commands means the pending new address no longer belongs to
            // this grid, so the listener is disarmed.
            command.Executed += (_, __) => UnSupscribeSavedAdresse();
        }
        private void UnSupscribeSavedAdresse()
        {
            GBControl.Saved -= GBAdresse_Saved;
        }
        private bool IsAdresseGespeichert(object sender)
        {
            return sender is GBAdresse;
        }

        private void GBAdresse_Saved(object sender, EventArgs e)
        {
            if (IsAdresseGespeichert(sender) is false)
                return;

            // Disarmed before the visibility check, so a save while the register is hidden is
            // still used up.
            UnSupscribeSavedAdresse();

            if (WirdAuftragAdresseRegisterAngezeigt() is false)
                return;

            GBAdresse adresse = sender as GBAdresse;
            if (adresse.AddedId is null)
                return;

            AktiviereFenster();

            int newAdressId = adresse.AddedId.Value;
            // The lookup gets the new id in its ID filter and reloads before a row that references
            // that id is added and focused.
            LoadAddedAdresseToRepositoryItem(newAdressId);
            CreateNewRowWithNewSavedAdresse(newAdressId);
            SelectRowInGrid(newAdressId);
        }
        private void SelectRowInGrid(int newAdressId)
        {
            GridView view = control.GridView;
            int locateByValue = view.LocateByValue("#Adresse", newAdressId);

            // LocateByValue returns int.MinValue when no row holds the id, and the focus then
            // stays where it was.
            if (locateByValue != int.MinValue)
                view.FocusedRowHandle = locateByValue;
        }

        private void CreateNewRowWithNewSavedAdresse(int adressId)
        {
            DataTable table = (DataTable)viewModel.DataSource;

            DataRow row = table.NewRow();
            row["#Adresse"] = adressId;
            table.Rows.Add(row);
        }

        private bool WirdAuftragAdresseRegisterAngezeigt()
        {
            return control.Visible;
        }

        private void LoadAddedAdresseToRepositoryItem(int newAdressId)
        {
            FilterModel model = (FilterModel)control.AutoGridColumnManager.RepositoryItemAdapter.GetLoader("GBAdresse").Model;
            model.QueryBuilder.IDFilter.Add(newAdressId.ToString());
            model.Reload();
        }
        private void AktiviereFenster()
        {
            control.FindForm().Activate();
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            // Runs for both Dispose and the finalizer, so the static Saved event drops its handler
            // either way.
            UnSupscribeSavedAdresse();
        }

        ~AuftragAdresseCreateNewAdresse()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

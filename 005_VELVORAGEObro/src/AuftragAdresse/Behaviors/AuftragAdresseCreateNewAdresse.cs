/*
 * Adds a freshly saved address as a new row of the order-address grid. When the address executor
 * raises AddNewAdress, a handler is attached to the static GBControl.Saved event. The first save
 * whose sender is a GBAdresse detaches it again. If the control is visible and the address got an
 * AddedId, the rest runs on the control's thread: it activates the form, loads the id into the
 * address lookup, adds a row with that id and focuses it. Executing the load, save, new or delete
 * command of the view model also detaches the pending handler, and so does Dispose.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors;

public class AuftragAdresseCreateNewAdresse : IDisposable
{
    private readonly AuftragAdresseViewModel viewModel;
    private readonly AuftragAdresseControl control;

    public AuftragAdresseCreateNewAdresse(AuftragAdresseViewModel viewModel, AuftragAdresseControl control, AdresseExecutor adresseExecutor)
    {
        adresseExecutor.AddNewAdress += () =>
        {
            SupscribeSavedAdresse();
        };

        // Despite the name, each call attaches an Executed handler to the command. So running any
        // of these four commands drops a pending wait for a saved address.
        UnSupscribeSavedAdresse(viewModel.LoadCommand);
        UnSupscribeSavedAdresse(viewModel.SaveCommand);
        UnSupscribeSavedAdresse(viewModel.NewCommand);
        UnSupscribeSavedAdresse(viewModel.DeleteCommand);

        this.viewModel = viewModel;
        this.control = control;
    }

    private void SupscribeSavedAdresse()
    {
        // Removing first keeps repeated AddNewAdress events from attaching the handler twice.
        // Removing a handler that is not attached does nothing.
        UnSupscribeSavedAdresse();
        GBControl.Saved += GBAdresse_Saved;
    }

    private void UnSupscribeSavedAdresse(IDefaultCommand command)
    {
        command.Executed += (_, __) =>
        {
            UnSupscribeSavedAdresse();
        };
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
        if (!IsAdresseGespeichert(sender))
        {
            return;
        }

        // Detached on the first address save, so only one saved address is turned into a row per
        // AddNewAdress.
        UnSupscribeSavedAdresse();

        if (!WirdAuftragAdresseRegisterAngezeigt())
        {
            return;
        }

        GBAdresse adresse = sender as GBAdresse;

        // No row is added when the save produced no new id.
        if (adresse.AddedId.HasValue)
        {
            // Controls must be updated on same Thread as created.
            control.BeginInvoke(() =>
            {
                CreateNewAdressRowInsideAuftragDialog(adresse);
            });
        }
    }

    private void CreateNewAdressRowInsideAuftragDialog(GBAdresse adresse)
    {
        AktiviereFenster();
        int id = adresse.AddedId.Value;
        // The id is added to the ID filter of the "GBAdresse" loader and reloaded before the row
        // exists. That way the new address is among the loaded lookup entries when the row shows
        // it.
        LoadAddedAdresseToRepositoryItem(id);
        CreateNewRowWithNewSavedAdresse(id);
        SelectRowInGrid(id);
    }

    private void SelectRowInGrid(int newAdressId)
    {
        GridView gridView = control.GridView;
        int rowHandle = gridView.LocateByValue("#Adresse", newAdressId);
        // LocateByValue returns int.MinValue when no row holds the id, and then the focus is left
        // unchanged.
        if (rowHandle != int.MinValue)
        {
            gridView.FocusedRowHandle = rowHandle;
        }
    }

    private void CreateNewRowWithNewSavedAdresse(int adressId)
    {
        // Assumes the view model's data source is a DataTable. Only #Adresse is set, so all other
        // columns keep their defaults.
        DataTable table = (DataTable)viewModel.DataSource;
        DataRow newRow = table.NewRow();
        newRow["#Adresse"] = adressId;
        table.Rows.Add(newRow);
    }

    private bool WirdAuftragAdresseRegisterAngezeigt()
    {
        return control.Visible;
    }

    private void LoadAddedAdresseToRepositoryItem(int newAdressId)
    {
        FilterModel filterModel = (FilterModel)control.AutoGridColumnManager.RepositoryItemAdapter.GetLoader("GBAdresse").Model;
        filterModel.QueryBuilder.IDFilter.Add(newAdressId.ToString());
        filterModel.Reload();
    }

    private void AktiviereFenster()
    {
        control.FindForm().Activate();
    }

    protected virtual void Dispose(bool disposing)
    {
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
}

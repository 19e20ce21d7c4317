/*
 * Drives a list of incoming invoices held in a FälligkeitsListeRepository. The selected invoice id
 * in CurrentEingangsrechnung is handed to the executor to open related views. Toggling the
 * open-only filter reloads the list, and each load first copies that filter into the repository's
 * query. Before saving, VerifyInputs rejects edits that newly attach an order whose diary is
 * locked. Errors from updating the payment-instruction date are shown as information and not
 * rethrown.
 */
namespace VELVORA.GEObüro.Controller;

using System;
using System.Data;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.ML;

public class FälligkeitsController : ItemController<DataRowItem, IDataRow, int>
{
    private readonly IExecutor executor;
    private readonly FälligkeitsListeRepository fälligkeitsListe;

    /// <summary>
    /// Starts at -1, the same id NewEingangsrechnung passes to the executor.
    /// </summary>
    private int currentEingangsrechnung = -1;
    public int CurrentEingangsrechnung
    {
        get => currentEingangsrechnung;
        set
        {
            if (currentEingangsrechnung == value) return;
            currentEingangsrechnung = value;
            OnPropertyChanged(nameof(CurrentEingangsrechnung));
        }
    }

    private bool filterNurOffeneEingangsrechnungen = true;
    public bool FilterNurOffeneEingangsrechnungen
    {
        get => filterNurOffeneEingangsrechnungen;
        set
        {
            if (filterNurOffeneEingangsrechnungen == value) return;
            filterNurOffeneEingangsrechnungen = value;
            // The reload runs before PropertyChanged is raised, so listeners are notified only
            // after the list has been reloaded.
            OnFilterNurOffeneEingangsrechnungenChanged();
            OnPropertyChanged(nameof(FilterNurOffeneEingangsrechnungen));
        }
    }

    //Lazy-Injection, um zirkuläre Abhängigkeit auszuschliessen
    private readonly Lazy<IUserCommunicator> user;

    public FälligkeitsController(FälligkeitsListeRepository fälligkeitsListe, IExecutor executor, Lazy<IUserCommunicator> user, IReportGenerator reportGenerator)
        : base(fälligkeitsListe, -1, default, default)
    {
        this.ReportGenerator = new(() => reportGenerator);
        this.user = user;
        this.executor = executor;
        this.fälligkeitsListe = fälligkeitsListe;
    }

    public override void VerifyInputs()
    {
        base.VerifyInputs();

        bool hasLockedTagebuch = false;
        foreach (DataRow item in this.fälligkeitsListe.DataTable.Rows)
        {
            // Only edited rows whose #Auftrag changed from DBNull to a value are checked. A row
            // that moves from order 5 to order 7 is skipped, but a row that goes from empty to 7
            // is checked.
            if (item.RowState == DataRowState.Modified && !item.IsNull("#Auftrag")
                && item["#Auftrag", DataRowVersion.Original] == DBNull.Value)
            {
                // The |= keeps the flag true once any row reports a lock, while the remaining rows
                // are still checked.
                hasLockedTagebuch |= GEObüro.Windows.Forms.Controls.TagezeileListe.IsTagebuchGesperrt(item, "Fälligkeitsliste");
            }
        }
        if (hasLockedTagebuch) throw new Exception("Der zugewiesene Auftrag ist gesperrt.");
    }

    public void OpenÜberweisung()
    {
        this.executor.Execute($"Überweisungen", CurrentEingangsrechnung);
    }

    public void OpenEingangsrechnung()
    {
        this.executor.Execute("Eingangsrechnung", CurrentEingangsrechnung);
    }

    public void OpenKontoauszüge()
    {
        // The id gets an "E" prefix, so invoice 42 is passed as "E42".
        this.executor.Execute("Kontoauszüge", $"E{CurrentEingangsrechnung}");
    }

    public void NewEingangsrechnung()
    {
        this.executor.Execute("Eingangsrechnung", -1);
    }

    public void UpdateAngewiesenAm()
    {
        try
        {
            this.fälligkeitsListe.SetAngewiesenAm();
        }
        catch (Exception ex)
        {
            // The error is reported and swallowed, so the caller continues.
            this.user.Value.Info(
                "Fälligkeitsliste",
                ml.ml_string(3941, "Unkritischer Fehler beim Aktualisieren der Eingangsrechnungen im Lastschriftverfahren.\n\n") + ex.Message
            );
        }
    }

    /// <summary>
    /// The cast assumes the repository's query is a FälligkeitsListeQuery. The filter must be set
    /// before base.OnLoading runs the load.
    /// </summary>
    protected override void OnLoading()
    {
        ((FälligkeitsListeQuery)this.fälligkeitsListe.Query).NurOffene = this.FilterNurOffeneEingangsrechnungen;
        base.OnLoading();
    }

    private void OnFilterNurOffeneEingangsrechnungenChanged()
    {
        // Load goes through OnLoading, which picks up the new filter value.
        this.Load();
    }
}

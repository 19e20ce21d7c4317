/*
 * Asks before an order-address row is deleted while its address is still used in that order.
 * RowDeleting counts the GBVorgang and GBAuftragGemarkung rows that hold the same order and
 * address. If there are any, it asks the user and remembers a refusal in a flag. RowDeleted then
 * clears the flag and schedules RejectChanges on the row through the injected beginInvoke. The
 * delete itself is never cancelled; the handlers on the DataTable passed to Subscribe undo it
 * after it has happened.
 */
using System;
using System.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;
using System.Windows.Forms;
using VELVORA.Core.Extensions;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors;

internal class PrüfeAufNochVerwendeteAdressen
{
    /// <summary>
    /// Carries the user's refusal from RowDeleting to the RowDeleted event of the same row.
    /// </summary>
    private bool rejectdelete = false;
    private readonly Lazy<IUserCommunicator> user;
    private readonly Action<Action> beginInvoke;

    public PrüfeAufNochVerwendeteAdressen(Lazy<IUserCommunicator> user, Action<Action> beginInvoke)
    {
        this.beginInvoke = beginInvoke;
        this.user = user;
    }

    private DataTable table;

    public void Subscribe(DataTable table)
    {
        this.table = table;
        Unsubscribe();
        SubscribeToTable(table);
    }

    public bool ValidateActive = true;

    private void SubscribeToTable(DataTable table)
    {
        if (table == null)
        {
            return;
        }
        table.RowDeleting += table_RowDeleting;
        table.RowDeleted += table_RowDeleted;
    }

    private void Unsubscribe()
    {
        if (table == null)
        {
            return;
        }
        table.RowDeleting -= table_RowDeleting;
        table.RowDeleted -= table_RowDeleted;
    }

    private void table_RowDeleting(object sender, DataRowChangeEventArgs e)
    {
        if (!ValidateActive) return;   // Ist die Prüfung aktiv ?
        // Detached and already deleted rows are not checked.
        if (e.Row.RowState == DataRowState.Detached) return;
        if (e.Row.RowState == DataRowState.Deleted) return;
        object id;
        int intvorgangart;
        int intkurs;
        id = e.Row["#Adresse"];
        if (id is int)
        {
            intvorgangart = (int)id;
        }
        else
        {
            return;
        }
        id = e.Row["#Auftrag"];
        if (id is int)
        {
            intkurs = (int)id;
        }
        else
        {
            return;
        }
        int refcount = GetRefCount(intvorgangart, intkurs);
        if (refcount > 0)
        {
            // The flag is only set when references exist. Answering Yes leaves it false, so the
            // deletion stays.
            rejectdelete = !user.Value.Question("Adresse löschen", $"Die Adresse wird im Auftrag an {refcount} Stellen benutzt.\nZuordnung wirklich löschen ?");
        }
    }

    /// <summary>
    /// Adds the count of Vorgang rows to the count of Gemarkung rows. For example, 2 and 1 give 3,
    /// which appears as the number of places in the question.
    /// </summary>
    private int GetRefCount(int adressId, int auftragId)
    {
        string sql = $@"
select count(*)
from GBVorgang
where #Auftrag={auftragId} and #Adresse={adressId}
";
        int count = GBDB.Instance.ExecuteScalar<int>(sql);

        sql = $@"
select count(*)
from GBAuftragGemarkung
where #Auftrag={auftragId} and #Adresse={adressId}
";
        return count + GBDB.Instance.ExecuteScalar<int>(sql);
    }

    private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
    {
        if (rejectdelete)
        {
            // Reset before scheduling, so the next deletion starts without a pending refusal.
            rejectdelete = false;
            // RejectChanges is deferred through beginInvoke, so it runs after the running delete
            // has returned rather than inside its event.
            beginInvoke(() =>
            {
                e.Row.RejectChanges();
            });
        }
    }
}

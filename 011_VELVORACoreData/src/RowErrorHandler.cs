/*
 * Turns failed row updates of each adapter a DataTableRepository creates into row error texts
 * instead of exceptions. It sets ContinueUpdateOnError and handles RowUpdated. A failed delete
 * gets a message and its changes are rejected. A failed insert or update gets one message for the
 * UniqueOleDb error code and a generic one otherwise, and the row is then skipped.
 */
using VELVORA.Core.Contracts.Data;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.Core.Data
{
    public class RowErrorHandler
    {
        private const int UniqueOleDb = -2147217873;

        public RowErrorHandler(DataTableRepository dataTableRepository)
        {
            dataTableRepository.AdapterCreated += (_, e) => { e.Adapter.RowUpdated += Adapter_RowUpdated_ErrorHandling; e.Adapter.ContinueUpdateOnError = true; };
        }

        private void Adapter_RowUpdated_ErrorHandling(object sender, OleDbRowUpdatedEventArgs e)
        { 
            if (e.Status == UpdateStatus.ErrorsOccurred)
            {
                if (e.StatementType == StatementType.Delete)
                {
                    e.Row.RowError = @"Löschen nicht möglich! Element wird anderweitig verwendet!";
                    // RejectChanges returns the deleted row to the table, so it stays visible with
                    // its error.
                    e.Row.RejectChanges();
                }
                else
                {
                    // Only an OleDbException carries the error code; any other exception gets the
                    // generic message.
                    var oleDbEx = e.Errors as OleDbException;
                    if (oleDbEx != null && oleDbEx.ErrorCode == UniqueOleDb)
                    {
                        e.Row.RowError = @"Element mit diesem Namen ist bereits vorhanden!";
                    }
                    else
                    {
                        e.Row.RowError = @"Beim Speichern der Zeile sind Fehler aufgetreten!";
                    }
                }
                // Skipping leaves the row's changes unaccepted and lets the adapter carry on with
                // the remaining rows.
                e.Status = UpdateStatus.SkipCurrentRow;
            }
        }
    }
}

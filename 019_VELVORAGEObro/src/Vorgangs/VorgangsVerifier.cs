/*
 * Checks each row of the repository's table for Vorgang rules and marks failing rows with a
 * RowError. After all rows are checked, it throws a CancelException if the table still reports
 * errors.
 */
using System.Data;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Vorgangs.Dal;


namespace VELVORA.GEObüro.Vorgangs
{
    public class VorgangsVerifier : IVerifier
    {
        private readonly VorgangsRepository repository;

        public VorgangsVerifier(VorgangsRepository repository)
        {
            this.repository = repository;
        }

        public void Verify()
        {
            foreach (DataRow row in repository.DataTable.Rows)
            {
                // Clearing first means errors from an earlier run don't linger on a row that has
                // since been corrected.
                row.ClearErrors();

                VorgangsItem item = new VorgangsItem(row);

                // A Vorgangsart of zero counts as not given.
                if (item.Vorgangsart == 0)
                {
                    item.Row.RowError = "Der Wert für Vorgangsart muss angegeben werden.";
                }
                if (item.Row.RowState == DataRowState.Deleted)
                {
                    // Types 2 to 5 with a Datum count as invoices, e.g. Vorgangsart 3 with a date;
                    // type 6, or a row without Datum, may be deleted.
                    if ((item.Datum != null) && (item.Vorgangsart >= 2) && (item.Vorgangsart <= 5))
                    {
                        //Also Rechnungsvorgänge
                        item.Row.RowError = "Rechnungsvorgänge dürfen nicht gelöscht werden!";
                        item.Row.RejectChanges();
                    }
                }
                else if (item.Row.RowState == DataRowState.Added)
                {
                    //Es muss ein Bezug zu einem Auftrag oder einer Adresse hergestellt sein
                    if (item.Auftrag == null)
                    {
                        // Only the case where both are missing is an error; either one alone is
                        // enough.
                        if (item.Adresse == null)
                        {
                            item.Row.RowError = "Vorgänge müssen einem Auftrag oder einer Adresse zugeordnet sein.";
                        }
                    }
                }
            }
            // HasErrors covers every row, so a single bad row makes the whole Verify call throw.
            if (repository.DataTable.HasErrors)
            {
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
            }
        }
    }
}

/*
 * Checks every row of the Vorgang table and clears each row's earlier errors first. It then sets a
 * row error for a missing Vorgangsart, for a deleted row that has a Datum and a Vorgangsart from 2
 * to 5, and for a new row with neither Auftrag nor Adresse. A deleted row of that kind is restored
 * with RejectChanges. If the table still reports errors, a CancelException is thrown to the
 * caller.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Vorgangs.Dal;
using System.Data;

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
                row.ClearErrors();
                var vorgang = new VorgangsItem(row);

                // RowError holds one text per row, so a later message for the same row replaces
                // this one.
                if (vorgang.Vorgangsart == 0)
                {
                    vorgang.Row.RowError = "Der Wert für Vorgangsart muss angegeben werden.";
                }

                if (vorgang.Row.RowState == DataRowState.Deleted)
                {
                    if (vorgang.Datum != null && vorgang.Vorgangsart >= 2 && vorgang.Vorgangsart <= 5)
                    {
                        vorgang.Row.RowError = "Rechnungsvorgänge dürfen nicht gelöscht werden!";
                        vorgang.Row.RejectChanges();
                    }
                }
                else if (vorgang.Row.RowState == DataRowState.Added)
                {
                    if (vorgang.Auftrag == null)
                    {
                        if (vorgang.Adresse == null)
                        {
                            vorgang.Row.RowError = "Vorgänge müssen einem Auftrag oder einer Adresse zugeordnet sein.";
                        }
                    }
                }
            }
            // HasErrors covers every row, so a single faulty row cancels the whole verification.
            if (repository.DataTable.HasErrors)
            {
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
            }
        }
    }
}

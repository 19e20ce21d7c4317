using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL
{
    /// <summary>
    /// Hooks every adapter the repository creates, so inserts and updates of process rows go
    /// through IVorgang.Save() instead of the commands the adapter would run.
    /// </summary>
    public class VorgangManager
    {
        private readonly Func<DataRow, IVorgang> createVorgang;

        public VorgangManager(DataTableRepository dataTableRepository, Func<DataRow, IVorgang> createVorgang)
        {
            this.createVorgang = createVorgang;
            dataTableRepository.AdapterCreated += (_, e) =>
            {
                e.Adapter.RowUpdating += OnRowUpdating;
            };
        }

        private void OnRowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            if (e.StatementType == StatementType.Delete) return;
            if (e.StatementType == StatementType.Select) return;
            //Da OleDbCommandBuilder eine Insert-Anweisung erstellt, die den Vorgang nicht korrekt (date/time) generieren kann,
            //übergeben wir diese Aufgabe an den D_Vorgang.Save() da dort alle nötigen Datenbank-Prozesse bekannt sind.
            var vorgang = createVorgang(e.Row);
            vorgang.Save();
            // Skipping the row stops the adapter from also running its own command after Save().
            // Deletes keep the adapter's command.
            e.Status = UpdateStatus.SkipCurrentRow;
        }
    }
}

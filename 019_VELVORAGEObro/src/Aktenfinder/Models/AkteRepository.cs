/*
 * Loads file records through an AkteQuery built around the shared LagerortCondition and exposes
 * each DataTable row as an Akte. Saving goes through the adapter's RowUpdating hook. For each
 * updated row it writes a GBLagerortHistorie entry and sets GBAuftrag.#Lagerort with direct
 * commands, then accepts the row and tells the adapter to skip its own update. GetUserId is called
 * once per saved row to stamp the history entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Aktenfinder.Conditions;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Aktenfinder.Models
{
    public class AkteRepository : DataTableRepository
    {
        private readonly Func<int> GetUserId;

        public AkteRepository(IDbConnector connector, LagerortCondition condition, Func<int> GetUserId)
            : base(connector, new AkteQuery(condition))
        {
            this.GetUserId = GetUserId;
            LoadWithSchema = false;
        }

        internal IEnumerable<IAkte> GetAkten()
        {
            foreach (DataRow row in DataTable.Rows)
            {
                // Creates a new Akte for each row lazily, only while the caller iterates.
                yield return new Akte(row);
            }
        }

        protected override void OnAdapterCreated(OleDbDataAdapter adapter)
        {
            base.OnAdapterCreated(adapter);
            adapter.RowUpdating += adapter_RowUpdating;
        }

        private void adapter_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            // Only updates are redirected; inserts and deletes reach the adapter unchanged.
            if (e.StatementType == StatementType.Update)
            {
                // The history insert runs before the location update, as two separate commands.
                UpdateLog(e.Row);
                UpdateLagerort(e.Row);
                // The row is accepted and then skipped, so the adapter runs no update command of
                // its own for it.
                e.Row.AcceptChanges();
                e.Status = UpdateStatus.SkipCurrentRow;
            }
        }

        private void UpdateLog(DataRow dataRow)
        {
            var logInsert =
                @"Insert INTO GBLagerortHistorie (#Auftrag, #Lagerort, #Benutzer, Datum, Bemerkung)
							values (?,?,?,?,?)";

            var akte = new Akte(dataRow);
            // Values bind by position to the five ? placeholders in column order; DateTime.Now
            // stamps local time.
            connector.ExecuteNonQuery(logInsert, akte.AuftragId, akte.LagerortId, GetUserId(),
                DateTime.Now, akte.Bemerkung);
        }

        private void UpdateLagerort(DataRow row)
        {
            var update = "Update GBAuftrag SET #Lagerort = ? where ID = ?";
            var akte = new Akte(row);
            // Parameter order matches the placeholders: the new #Lagerort first, then the ID.
            connector.ExecuteNonQuery(update, akte.LagerortId, akte.AuftragId);
        }

        public System.ComponentModel.BindingList<IAkte> ToBindingList()
        {
            // Builds a snapshot list of new Akte objects, so rows added to the table later do not
            // appear in it.
            return new System.ComponentModel.BindingList<IAkte>(dataTable.AsEnumerable().Select(row => new Akte(row)).ToList<IAkte>());
        }
    }
}

/*
 * Works as a message queue over GBMessage for one user, built on ProcessMessageQuery. Peek and Pop
 * reload the table and return the first row that the IProcessMessageValidator accepts; Pop also
 * deletes that row and saves at once. Push inserts a message unless an identical one is already
 * stored, loading the table schema first when needed. DeleteOldMessages runs a server-side delete
 * for rows older than four minutes whose sender is the recipient or has no sender.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.Core.Extensions;
using SqlKata;
using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Data.Models
{
    public class ProcessMessageRepository : DataTableRepository, IProcessMessageRepository
    {
        private IProcessMessageValidator exclude;
        /// <summary>
        /// Age limit shared by IsOldMessage and the server-side delete query.
        /// </summary>
        private const int messages_löschen_nach_Minuten = 4;

        public ProcessMessageRepository(IDbConnector connector, int userId, IProcessMessageValidator exclude) : base(connector, new ProcessMessageQuery(userId))
        {
            this.exclude = exclude;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Relaxed so that rows added through Push are not rejected when the message leaves
            // Datum empty.
            this.DataTable.Columns["Datum"].AllowDBNull = true;
        }

        public IProcessMessage Peek() => GetNextProcessMessageOrNull(false);

        public IProcessMessage Pop() => GetNextProcessMessageOrNull(true);

        private IProcessMessage GetNextProcessMessageOrNull(bool deleteRow)
        {
            // Reloads on every call so rows written since the last call are seen.
            Load();
            if (KeineDatenVorhanden()) return null;

            var item = GetNextMessageRow();
            if (KeineNachrichtVorhanden(item))
                return null;

            if (deleteRow)
                Löschen(item);

            // Returns the message object; the DataRow is needed only for the delete.
            return item.Item1;
        }

        /// <summary>
        /// A message without Datum never counts as old; with the 4-minute limit, a message dated
        /// 10:00 is old from just after 10:04 local time.
        /// </summary>
        private bool IsOldMessage((IProcessMessage, DataRow) item)
        {
            DateTime? datum = item.Item1?.Datum;
            DateTime compareDate = DateTime.Now.AddMinutes(-messages_löschen_nach_Minuten);

            if (!datum.HasValue) 
                return false;
            else
                return datum < compareDate;
        }

        private bool KeineNachrichtVorhanden((IProcessMessage, DataRow) item)
        {
            return item.Item1 == null;
        }

        private bool KeineDatenVorhanden()
        {
            return DataTable.Rows.Count == 0;
        }

        private (IProcessMessage, DataRow) GetNextMessageRow()
        {
            // Returns the first accepted row; rejected rows stay in the table, and (null, null)
            // means no row was accepted.
            foreach (DataRow row in DataTable.Select())
            {
                var msg = new ProcessMessage(row);
                if (exclude.IsValidForReceive(msg))
                    return (msg, row);
            }
            return (null, null);
        }

        public void Push(IProcessMessage message)
        {
            Save(message);
        }

        private void Save(IProcessMessage message)
        {
            // The duplicate check queries the database rather than the loaded table, so an
            // identical row stored by another process also stops the insert.
            if (ExistSameMessageInDb(message)) return;
            
            try
            {
                // NewRow needs the columns, so an empty or unloaded table is loaded first.
                LoadDataTableIfNotExist();
                var neueZeile = DataTable.NewRow();
                // The message writes its values into the fresh row before the row joins the table.
                message.Attach(neueZeile);
                DataTable.Rows.Add(neueZeile);

                Save();
            }
            catch (DBConcurrencyException)
            {
                // A concurrency failure is replaced by a general exception, and the original
                // exception is not passed on.
                throw new Exception("Die Anweisung konnte nicht in der Datenbank hinterlegt werden.");
            }
        }

        private bool ExistSameMessageInDb(IProcessMessage message)
        {
            // Every field must match, with Daten compared as text and null treated as empty text;
            // Compile(false) yields SQL with placeholders whose values are passed in Bindings.
            var sqlCompile = new Query()
                                .From("GBMessage")
                                .Where("Command", message.Command)
                                .Where("Sender", message.SenderApp)
                                .Where("Tabelle", message.Table)
                                .Where("TabelleId", message.Id)
                                .Where("#Benutzer", message.UserId)
                                .Where("Host", message.Host)
                                .WhereRaw("coalesce(cast(Daten as nvarchar(max)),'') = Coalesce(?,'')", message.Daten)
                                .Where("#Benutzer#Sender", message.SenderUserId)
                                .Where("Text", message.Text)
                                .AsCount(new[] { "ID" })
                                .Compile(false);

            return connector.ExecuteScalar<int>(sqlCompile.RawSql, sqlCompile.Bindings) > 0;
        }

        private void LoadDataTableIfNotExist()
        {
            if (DataTable == null || DataTable.Columns.Count == 0)
                Load();
        }

        /// <summary>
        /// Marks the row as deleted and saves at once, so Pop removes the message from the database
        /// before returning it.
        /// </summary>
        private void Löschen((IProcessMessage, DataRow) item)
        {
            item.Item2.Delete();
            Save();
        }

        public void DeleteOldMessages()
        {
            var query = CreateDeleteOldMessageQuery();
            connector.ExecuteNonQuery(query);
        }

        private Query CreateDeleteOldMessageQuery()
        {
            // The cutoff is taken on the server in Central European time, e.g. at 12:10 rows dated
            // before 12:06 qualify, and only those whose sender equals the recipient user or is
            // null are deleted.
            return new Query("GBMessage")
                .WhereRaw($"Datum < DATEADD(MINUTE,-{messages_löschen_nach_Minuten}, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))")
                .Where(q =>
                    q.WhereRaw("#Benutzer#Sender = #Benutzer")
                    //null nimmt es bei sehr alten Messages
                    .OrWhereNull("#Benutzer#Sender"))
                .AsDelete();
        }
    }
}

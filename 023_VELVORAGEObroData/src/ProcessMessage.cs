/*
 * Represents a message between application processes that is stored as a row with command, table,
 * row id, sender and recipient user, host and payload. Static factories build outgoing messages
 * through the private constructor, which normalises user ids and takes the sender app and host
 * from the current process. The DataRow constructor reads a stored message back, and Attach writes
 * one into a row. ForceSenderApp and ForceHost, when set, override the process-derived values for
 * all later messages.
 */
using System;
using System.Diagnostics;
using System.Data;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Data
{
	public class ProcessMessage : IProcessMessage
    {
        public static string ForceSenderApp;
        public static string ForceHost;

        public static IProcessMessage CreateNewItemProcessMessage(string table, string xmldaten, int? toUserId)
        {
            return new ProcessMessage(ProcessMessageCommand.New, table, toUserId, null, xmldaten);
        }

        public static IProcessMessage CreateEditItemProcessMessage(string table, int id, int? toUserId)
        {
            return new ProcessMessage(ProcessMessageCommand.Edit, table, toUserId, id);
        }

        public static IProcessMessage CreateOpenItemProcessMessage(string table, int? id, int? toUserId, int? fromUserId, string xmlDaten = null, string text = null)
        {
            return new ProcessMessage(ProcessMessageCommand.Open, table, toUserId, id, xmlDaten, fromUserId, text);
        }

        /// <summary>
        /// Uses the New command with "Taskbar" as the payload and no recipient.
        /// </summary>
        public static IProcessMessage CreateTaskbarProcessMessage(string table)
        {
            return CreateNewItemProcessMessage(table, "Taskbar", null);
        }
        
        /// <summary>
        /// Unlike the one-argument overload, this one uses Open and names a recipient user and a
        /// row id.
        /// </summary>
        public static IProcessMessage CreateTaskbarProcessMessage(string table, int tableId, int toUserId)
        {
            return new ProcessMessage(ProcessMessageCommand.Open, table, toUserId, tableId, "Taskbar");
        }

        public int? UserId { get; }
        public ProcessMessageCommand Command { get; }
        public string Table { get; }
        public int? Id { get; }
        public DateTime Datum { get; }
        public string SenderApp { get; }
        public string Daten { get; }
        public int? SenderUserId { get; }
        public string Host { get; }
        public string Text { get; }

		private ProcessMessage(ProcessMessageCommand command, string table, int? sendToUserId, int? tableId = null, string xmlDaten = null, int? senderUserId = null, string text=null)
        {
            // UserId and SenderUserId are assigned before GetHost, which compares them. If GetHost
            // ran earlier, both would still be null and every message would count as local.
            UserId = GetUserId(sendToUserId);
            Id = tableId;
            Table = table;
            Command = command;
            Daten = xmlDaten;
            SenderUserId = GetUserId(senderUserId);
            Host = GetHost();
            SenderApp = GetCurrentProcessName();
            Text = text;
        }

        public static string GetCurrentProcessName()
        {
            if (ForceSenderApp != null)
            {
                return ForceSenderApp;
            }
            return Process.GetCurrentProcess().ProcessName;
        }

        private string GetHost()
        {
            // Only local messages get a host, so a message between two different users leaves Host
            // null.
            if (!IsLocalMessage())
            {
                return null;
            }

            return GetCurrentHostName();
        }

        public static string GetCurrentHostName()
        {
            if (ForceHost != null)
            {
                return ForceHost;
            }

            var process = Process.GetCurrentProcess();
            // The host name joins the machine name and the session id, e.g. "PC01" and session 2
            // give "PC012", so sessions on one machine differ.
            return Environment.MachineName + process.SessionId;
        }

        private bool IsLocalMessage()
        {
            // For example, UserId 5 with SenderUserId 5 or null is local, while 5 with 7 is not.
            return UserId == SenderUserId || SenderUserId == null;
        }
        
        private int? GetUserId(int? userId)
        {
            // Negative ids such as -1 become null. A null id passes through unchanged, because
            // null < 0 is false.
            if (userId < 0)
            {
                userId = null;
            }

            return userId;
        }

        public ProcessMessage(DataRow row)
        {
            // Nullable columns are read with 'as', which turns DBNull into null. Command, Tabelle,
            // Datum and Sender are cast directly and throw on DBNull.
            UserId = row["#Benutzer"] as int?;
            Host = row["Host"] as string;
            Command = (ProcessMessageCommand)row["Command"];
            Table = (string)row["Tabelle"];
            Id = row["TabelleId"] as int?;
            Datum = (DateTime)row["Datum"];
            SenderApp = (string)row["Sender"];
            Daten = row["Daten"] as string;
            SenderUserId = row["#Benutzer#Sender"] as int?;
            Text = row["Text"] as string;
        }

        public void Attach(DataRow row)
        {
            row["Command"] = (int)Command;
            row["Tabelle"] = Table;
            // Null ids and a null payload are written as DBNull.Value.
            row["TabelleId"] = Id ?? (object)DBNull.Value;
            row["#Benutzer"] = UserId ?? (object)DBNull.Value;
            row["#Benutzer#Sender"] = SenderUserId ?? (object)DBNull.Value;
            row["Daten"] = Daten ?? (object)DBNull.Value;
            row["Host"] = Host;
            row["Sender"] = SenderApp;
            // Datum is always written as DBNull.Value, whatever value the message holds.
            row["Datum"] = DBNull.Value;
            row["Text"] = Text;
        }
    }
}

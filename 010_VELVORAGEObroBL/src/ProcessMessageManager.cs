/*
 * Sends and receives messages that ask a process to open, edit or create an item for a table. The
 * Push methods build a ProcessMessage and store it in the repository unless told not to. When the
 * message is addressed to all users or to the current user, they also bring the matching local
 * process forward. Process drains the repository and hands each popped message to the ExecuteOpen,
 * ExecuteEdit or ExecuteNew callback, so the repository is the channel shared by senders and
 * receivers.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.Terminkalender.Contracts;
using VELVORA.Core.Xml;
using System;
using System.IO;
using System.Xml;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.BL
{
    public class ProcessMessageManager : IProcessMessageManager
    {
        private readonly IProcessMessageRepository repository;
   
        private readonly IUserCommunicator userCommunicator;

        /// <summary>
        /// The current user, also used as the sender id on every message and as the default
        /// receiver.
        /// </summary>
        private readonly int? userId;
        /// <summary>
        /// Receive-side callbacks used by Process; if one is null, messages with that command are
        /// popped and dropped.
        /// </summary>
        public Action<string, string> ExecuteNew { get; set; }
        public Action<IProcessMessage> ExecuteOpen { get; set; }
        public Action<string, int> ExecuteEdit { get; set; }
        public Func<string, IProcess> ProcessByTable { get; }

        public ProcessMessageManager(int? userId, IUserCommunicator userCommunicator, IProcessMessageRepository repository, Func<string, IProcess> getProcessByTable, Action<string, string> executeNew = null, Action<IProcessMessage> executeOpen = null, Action<string, int> executeEdit = null)
        {
            this.ExecuteNew = executeNew;
            this.userCommunicator = userCommunicator;
            this.ProcessByTable = getProcessByTable;
            this.ExecuteOpen = executeOpen;
            this.ExecuteEdit = executeEdit;
            this.userId = userId;
            this.repository = repository;
        }

        public bool ExistActiveMessage()
        {
            return repository.Peek() != null;
        }
        public void PushNewTermin(string xmlDaten)
        {
            PushNew("Termin", xmlDaten);
        }
        private void PushNew(string table, string xmlDaten)
        {
            var message = ProcessMessage.CreateNewItemProcessMessage(table, xmlDaten, userId);
            Push(message);
        }

        public void PushOpenPrintManager()
        {
            // Not written to the repository, so only the local handling in Push can act on it.
            PushOpen("printmanager", 0, writeToDb: false);
        }
        public void PushOpenTerminkalender(int id = -1)
        {
           PushOpen(table: "termin", id: id);
        }

        public void PushOpenEinsatzplanung(int id = -1)
        {
            PushOpen(table: "einsatzplanung", id: id);
        }

        public void PushOpenOutlookSync()
        {
            // A null toUser falls back to userId in PushOpen, and writeToDb false keeps the
            // message out of the repository.
            PushOpen(table: "outlookterminsync", id: -1, toUser: null, writeToDb: false);
        }

        public void PushOpenInGEObüro(string tableName, int? id = null)
        {
            PushOpen(tableName, id);
        }

        public void PushOpenForShare(string tableName, int? id, int? toUserId, string text)
        {
            PushOpen(tableName, id, toUserId, text);
        }
        public void PushOpenAsTaskbar(string tableName)
        {
            IProcessMessage processMessage = ProcessMessage.CreateTaskbarProcessMessage(tableName);
            Push(processMessage);
        }

        public void PushOpenAsTaskbar(string tableName, int id, int toUserId)
        {
            IProcessMessage processMessage = ProcessMessage.CreateTaskbarProcessMessage(tableName, id, toUserId);
            Push(processMessage);
        }

        private void PushOpen(string table, int? id, int? toUser = null, string text = null, bool writeToDb = true)
        {
            // A null receiver means the current user, and if userId is also null the message is
            // addressed to all users. Example: with userId 5, toUser null gives receiver 5 and
            // toUser 8 gives 8.
            var toSend = toUser ?? userId;
            var message = ProcessMessage.CreateOpenItemProcessMessage(table, id, toSend, userId, text:text);
            Push(message, writeToDb);
        }

        public void PushEditTermin(int id)
        {
            PushEdit("Termin", id);
        }
        private void PushEdit(string table, int id)
        {
            var message = ProcessMessage.CreateEditItemProcessMessage(table, id, userId);
            Push(message);
        }

        private void Push(IProcessMessage message, bool writeToDb = true)
        {
            // Storing comes first, so a message for another user is still persisted even though
            // local handling stops below.
            if (writeToDb)
                WriteToDb(message);
            if (IsMessageForAnotherUser(message))
                return;
            ExecuteProcessFor(message);
        }

        private void WriteToDb(IProcessMessage message)
        {
            repository.Push(message);
        }
        private void ExecuteProcessFor(IProcessMessage message)
        {
            // Lazy defers the table lookup until a branch needs it, so a message for another host
            // that was not sent to oneself never calls ProcessByTable.
            var process = new Lazy<IProcess>(() => ProcessByTable(message.Table.ToLower()));

            // A message for all hosts only brings an existing process forward and never starts
            // one.
            if (ProcessMessageAnalyser.IsForAllHosts(message))
            {
                process.Value?.BringToFront();
                return;
            }
            // Only this branch may start the process if it is not running; a null lookup result
            // does nothing.
            if (ProcessMessageAnalyser.IsForThisHost(message) || IsMessageSendToSelfUser(message))
            {
                process.Value?.BringToFrontOrRun();
            }
        }
        private bool IsMessageSendToSelfUser(IProcessMessage message)
        {
            // With userId null, a message whose receiver and sender are both null also counts as
            // sent to self.
            return message.UserId == userId && message.SenderUserId == userId;
        }
        private bool IsMessageForAnotherUser(IProcessMessage message)
        {
            if (IsMessageForAllUsers(message)) return false;
            return message.UserId != userId;
        }
        private bool IsMessageForAllUsers(IProcessMessage message)
        {
            return !message.UserId.HasValue;
        }

        /// <summary>
        /// Loops until Pop returns null, with each message in its own try, so one failing callback
        /// does not stop the rest.
        /// </summary>
        public void Process()
        {
            while (true)
            {
                DeleteOldMessages();
                var message = repository.Pop();
                if (message == null)
                    return;

                try
                {
                    switch (message.Command)
                    {
                        case ProcessMessageCommand.Open: ExecuteOpen?.Invoke(message); break;
                        // A null Id makes Value throw, and the catch below reports it like any
                        // other callback failure.
                        case ProcessMessageCommand.Edit: ExecuteEdit?.Invoke(message.Table, message.Id.Value); break;
                        case ProcessMessageCommand.New: ExecuteNew?.Invoke(message.Table, message.Daten); break;
                    }

                }
                catch (Exception e)
                {
                    var converter = new GenericEnumConverter(typeof(ProcessMessageCommand));
                    var command = converter.ConvertToString(message.Command);
                    // The report names the command as text, the message Id and the exception text,
                    // and then the loop moves on to the next message.
                    userCommunicator.Error("Process Message Manager", string.Format("Beim {0} der ID {1} trat ein Fehler auf. ({2})", command, message.Id, e.Message));
                }
            }
        }

        /// <summary>
        /// This flag is static, so the cleanup runs once per process for all instances, on the
        /// first Process call. It is cleared only after DeleteOldMessages returns, so a cleanup
        /// that throws is tried again on the next call.
        /// </summary>
        private static bool deleteOldMessages = true;
        private void DeleteOldMessages()
        {
            if (!deleteOldMessages)
                return;
            repository.DeleteOldMessages();
            deleteOldMessages = false;
        }

        public static string GetDatenFrom(TerminDaten terminDaten)
        {
            // Entitize writes newline characters as character references, so they come back
            // exactly when the XML is read.
            var settings = new XmlWriterSettings { NewLineHandling = NewLineHandling.Entitize };
            var serializer = Serializer.CreateXmlSerializer<TerminDaten>();

            string xml;
            using (var stringWriter = new StringWriter())            
            {                    
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    // Disposing the XmlWriter before reading the StringWriter flushes the complete
                    // document into it.
                    serializer.Serialize(xmlWriter, terminDaten);
                }
                xml = stringWriter.ToString();
            }
            
            return  xml;
        }
    }
}

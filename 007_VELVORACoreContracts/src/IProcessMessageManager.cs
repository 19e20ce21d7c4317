using System;

using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Contracts
{
    public interface IProcessMessageManager
    {
        /// <summary>
        /// This targets the taskbar of one user for one record.
        /// </summary>
        void PushOpenAsTaskbar(string tableName, int id, int toUserId);
        /// <summary>
        /// This looks up the target process from a table name.
        /// </summary>
        Func<string, IProcess> ProcessByTable { get; }
        Action<string, int> ExecuteEdit { get; set; }
        Action<IProcessMessage> ExecuteOpen { get; set; }
        Action<string, string> ExecuteNew { get; set; }
        /// <summary>
        /// Sends to all clients a message to open taskbar
        /// </summary>
        void PushOpenAsTaskbar(string tableName);
        /// <summary>
        /// A null id or user widens the share, where a null user means the message goes to
        /// everyone.
        /// </summary>
        void PushOpenForShare(string tableName, int? id, int? toUserId, string text);
        void PushOpenInGEObüro(string tableName, int? id=null);
        /// <summary>
        /// Sends to all clients a message to open the plan
        /// </summary>
        void PushOpenEinsatzplanung(int id = -1);
        /// <summary>
        /// Sends to all clients a message to open the outlook task view
        /// </summary>
        void PushOpenOutlookSync();
        /// <summary>
        /// Sends to all clients a message to open termin calendar
        /// </summary>
        void PushOpenTerminkalender(int id = -1);
        /// <summary>
        /// Sends to all clients a message to open print manager
        /// </summary>
        void PushOpenPrintManager();

        void PushEditTermin(int id);
        /// <summary>
        /// The new appointment's data is passed as an XML string.
        /// </summary>
        void PushNewTermin(string xmlDaten);
        /// <summary>
        /// Process handles the queued messages and sends each one to the Execute callbacks.
        /// </summary>
        bool ExistActiveMessage();
        void Process();        
    }

}

using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.Core.Contracts.Data
{
    /// <summary>
    /// Contains command with ID and destination clients
    /// </summary>
    public interface IProcessMessage
    {
        /// <summary>
        /// This is free text that goes with the command.
        /// </summary>
        string Text { get; }
        /// <summary>
        /// Gets the host
        /// </summary>
        string Host { get; }
        /// <summary>
        /// null, for message to all
        /// </summary>
        int? UserId { get; }
        /// <summary>
        /// This identifies the sender, while UserId identifies the recipient.
        /// </summary>
        int? SenderUserId { get; }
        ProcessMessageCommand Command { get; }
        
        string Table { get; }
        int? Id { get; }

        DateTime Datum { get; }
        string SenderApp { get; }

        /// <summary>
        /// This holds extra data, such as the XML for a new appointment.
        /// </summary>
        string Daten { get; }

        /// <summary>
        /// This loads the message fields from a database row.
        /// </summary>
        void Attach(DataRow row);
    }

    /// <summary>
    /// The Description attributes give the German display names.
    /// </summary>
    public enum ProcessMessageCommand
    {
        [Description("Öffnen")]
        Open,
        [Description("Bearbeiten")]
        Edit,
        [Description("Erstellen")]
        New
    }
}

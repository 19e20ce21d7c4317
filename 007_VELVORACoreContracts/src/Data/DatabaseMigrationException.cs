/*
 * Wraps an inner exception together with the migration item passed alongside it, under a fixed
 * message.
 */
using System;

namespace VELVORA.Core.Contracts.Data
{
    public class DatabaseMigrationException : Exception
    {
        private readonly IMigrationItem item;

        /// <summary>
        /// Guid, Name and Info read through to the stored item on each access, so if the item was
        /// null, reading them throws NullReferenceException.
        /// </summary>
        public Guid Guid
        {
            get { return item.Guid; }
        }

        public string Name
        {
            get { return item.Name; }
        }

        public string Info
        {
            get { return item.Info; }
        }

        public DatabaseMigrationException(IMigrationItem item, Exception innerException)
            : base("Fehler bei der Datenmigration", innerException)
        {
            this.item = item;
        }
    }
}

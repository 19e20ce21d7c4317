using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// One step of the database migration. The processor runs Process inside the migration
    /// transaction and ProcessAfterTransaction once it has ended.
    /// </summary>
    public abstract class MigrationItem : IMigrationItem
    {
        /// <summary>
        /// The connector of the running migration, set by the MigrationItemProcessor.
        /// </summary>
        public static IDbConnector DbConnector { get; set; }

        public Guid Guid { get; }
        public string Name { get; }
        public string Info { get; protected set; }
        public bool Processed { get; private set; }

        protected MigrationItem(Guid guid, string name)
        {
            Guid = guid;
            Name = name;
        }

        /// <summary>
        /// A step cancelled with CancelMigrationItemException stays unprocessed, so it is offered
        /// again on the next start; any other exception is passed on.
        /// </summary>
        public void Process()
        {
            Processed = false;
            try
            {
                ProcessMigration();
                Processed = true;
            }
            catch (CancelMigrationItemException)
            {
            }
        }

        public void ProcessAfterTransaction(bool commit)
        {
            ProcessMigrationAfterTransaction(commit);
        }

        protected abstract void ProcessMigration();

        protected virtual void ProcessMigrationAfterTransaction(bool commit)
        {
        }
    }
}

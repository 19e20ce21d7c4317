/*
 * Asks the user a yes/no question during a migration run and turns a negative answer into an
 * exception, so the migration step fails instead of completing.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Data
{
    internal class ConfirmationMigrationItem : MigrationItem
    {
        protected Func<string> message;

        #region Konstruktoren

        /// <summary>
        /// Leaves the message null, so a derived class must assign the protected field before
        /// processing, or ProcessMigration throws.
        /// </summary>
        public ConfirmationMigrationItem(Guid guid, string name) : base(guid, name) { }

        public ConfirmationMigrationItem(Guid guid, string name, string msg) : this(guid, name, () => msg) { }

        public ConfirmationMigrationItem(Guid guid, string name, Func<string> msg) : this(guid, name)
        {
            message = msg;
        }

        #endregion Konstruktoren

        /// <summary>
        /// Zeigt die Nachricht dem Benutzer an und lässt ihn die Migration abbrechen
        /// </summary>
        protected override void ProcessMigration()
        {
            if (message == null)
            {
                throw new Exception("Nachricht nicht definiert.");
            }

            // The message delegate is evaluated only here, at processing time.
            if (CoreFactory.CreateUserCommunicator(null).Question(Name, message(), true))
            {
                return;
            }

            throw new Exception("Migrationsabbruch vom Benutzer gewünscht.");
        }
    }
}

/*
 * Shows an informational message as a migration step, with the text and the decision to show it
 * both evaluated only when the migration runs.
 */
using System;

using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Data {
    class InfoMigrationItem : MigrationItem {
        protected Func<string> message;
        readonly Func<bool> shouldBeShown;

        InfoMigrationItem(Guid guid, string name) : base(guid, name) { }
        public InfoMigrationItem(Guid guid, string name, string msg, bool shouldBeShown = true)
            : this(guid, name, () => msg, () => shouldBeShown) { }
        public InfoMigrationItem(Guid guid, string name, Func<string> msg, Func<bool> shouldBeShown = null) : this(guid, name) {
            this.shouldBeShown = shouldBeShown;
            message = msg;
        }

        protected override void ProcessMigration() {
            // A null condition counts as true, so the message is shown by default.
            if (!(shouldBeShown?.Invoke() ?? true)) return;
            if (message == null) throw new Exception("Nachricht nicht definiert.");
            IUserCommunicator uc = CoreFactory.CreateUserCommunicator(null);
            var note = message();
            uc.Info(Name, note);
        }
    }
}

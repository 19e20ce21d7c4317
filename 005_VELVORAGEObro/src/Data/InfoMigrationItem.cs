/*
 * Migration step that only shows a message to the user. Both the text and the decision to show it
 * are delegates, evaluated when the step runs.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using System;

namespace VELVORA.GEObüro.Data
{
    class InfoMigrationItem : MigrationItem
    {
        protected Func<string> message;
        private readonly Func<bool> shouldBeShown;

        private InfoMigrationItem(Guid guid, string name) : base(guid, name)
        {
        }

        /// <summary>
        /// Wraps the fixed text and flag in lambdas so that both public constructors share the
        /// delegate-based code path.
        /// </summary>
        public InfoMigrationItem(Guid guid, string name, string msg, bool shouldBeShown = true)
            : this(guid, name, () => msg, () => shouldBeShown)
        {
        }

        public InfoMigrationItem(Guid guid, string name, Func<string> msg, Func<bool> shouldBeShown = null)
            : this(guid, name)
        {
            this.shouldBeShown = shouldBeShown;
            message = msg;
        }

        protected override void ProcessMigration()
        {
            // A null predicate counts as "show". When it returns false, the step ends without
            // checking for a message.
            if (!(shouldBeShown?.Invoke() ?? true))
            {
                return;
            }

            // A missing message is only reported when the message is actually to be shown.
            if (message == null) throw new Exception("Nachricht nicht definiert.");
            IUserCommunicator com = CoreFactory.CreateUserCommunicator();

            string info = message();

            com.Info(this.Name, info);
        }
    }
}

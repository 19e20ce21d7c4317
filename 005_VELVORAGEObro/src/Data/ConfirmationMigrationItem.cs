/*
 * Migration step that asks the user a yes/no question, titled with the step's Name, and stops the
 * migration by throwing when the answer is no. The message is read lazily through a delegate; the
 * two-argument constructor leaves it null, which makes ProcessMigration throw.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Data
{
	internal class ConfirmationMigrationItem : MigrationItem
	{
		protected Func<string> message;

		public ConfirmationMigrationItem(Guid guid, string name)
			: base(guid, name)
		{
		}

		public ConfirmationMigrationItem(Guid guid, string name, string msg)
			: this(guid, name, () => msg)
		{
		}

		public ConfirmationMigrationItem(Guid guid, string name, Func<string> msg)
			: this(guid, name)
		{
			message = msg;
		}

		protected override void ProcessMigration()
		{
			if (message == null)
				throw new Exception("Nachricht nicht definiert.");

			bool ok = CoreFactory.CreateUserCommunicator(null).Question(Name, message());
			if (!ok)
			{
				throw new Exception("Migrationsabbruch vom Benutzer gewünscht.");
			}
		}
	}
}

/*
 * Migration step whose whole work is the delegate passed in, which is called with the item itself
 * when the migration runs.
 */
using System;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
	public class DefaultMigrationItem : MigrationItem
	{
		private readonly Action<MigrationItem> migration;

		public DefaultMigrationItem(Guid guid, string name, Action<MigrationItem> migration)
			: base(guid, name)
		{
			this.migration = migration;
		}

		protected override void ProcessMigration()
		{
			migration(this);
		}
	}
}

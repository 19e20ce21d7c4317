using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Lists the migration items of the given migrations in their order (the migrations' order,
    /// then the order each one fills its dictionary in) and picks those a run has to process: the
    /// ones the repository has not recorded yet, and the recorded ones still flagged to repeat
    /// their after-transaction step.
    /// </summary>
    public class MigrationItemFilter : IMigrationItemFilter
    {
        private const string RepeatSuffix = "_REPEAT";
        private readonly IMigration[] migrations;
        private HashSet<string> migratedItems;

        public IMigrationItemRepository Repository { get; }

        public MigrationItemFilter(IMigration[] migrations, IMigrationItemRepository repository)
        {
            this.migrations = migrations;
            Repository = repository;
        }

        /// <summary>
        /// The repository is read once, at the first call of this or ShouldProcessMigration.
        /// </summary>
        private HashSet<string> MigratedItems => migratedItems ??= new HashSet<string>(Repository.GetMigratedItems().Select(i => i.ToUpperInvariant()));

        public List<MigrationItem> GetProcessMigrationItems()
        {
            var dictionary = new OrderedDictionary<string, Func<Guid, MigrationItem>>();
            foreach (var migration in migrations)
                migration.FillMigrationDictionary(dictionary);

            var result = new List<MigrationItem>();
            foreach (var entry in dictionary)
            {
                string key = new Guid(entry.Key).ToString().ToUpperInvariant();
                if (!MigratedItems.Contains(key) || MigratedItems.Contains(key + RepeatSuffix))
                    result.Add(entry.Value(new Guid(entry.Key)));
            }
            return result;
        }

        /// <summary>
        /// False for an item the repository has recorded, whether or not its after-transaction
        /// step is still to repeat.
        /// </summary>
        public bool ShouldProcessMigration(MigrationItem migrationItem)
        {
            string key = migrationItem.Guid.ToString().ToUpperInvariant();
            return !MigratedItems.Contains(key) && !MigratedItems.Contains(key + RepeatSuffix);
        }
    }
}

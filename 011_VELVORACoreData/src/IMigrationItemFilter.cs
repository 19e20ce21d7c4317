/*
 * Selects which migration items run: lists the items to process, judges single items, and exposes
 * the backing repository.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.Core.Data
{
    public interface IMigrationItemFilter
    {
        List<MigrationItem> GetProcessMigrationItems();
        bool ShouldProcessMigration(MigrationItem migrationItem);

        IMigrationItemRepository Repository { get; }
    }
}

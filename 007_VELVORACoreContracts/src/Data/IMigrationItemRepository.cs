/*
 * Declares migration bookkeeping: already migrated items as strings, adding a Guid with a
 * description, and after-transaction marking by Guid or string, with mark defaulting to true.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.Core.Contracts.Data
{
    public interface IMigrationItemRepository
    {
        IEnumerable<string> GetMigratedItems();
        
        void MarkForMigrationAfterTransaction(Guid guid, bool mark = true);
        void MarkForMigrationAfterTransaction(string guid, bool mark = true);

        void AddItemToTable(Guid guid, string description);
    }

}

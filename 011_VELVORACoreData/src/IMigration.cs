/*
 * Contract for filling an ordered dictionary of named factories that build a MigrationItem from a
 * Guid.
 */
using VELVORA.Core.Collections.Generic;
using System;

namespace VELVORA.Core.Data
{
    public interface IMigration
    {
        void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary);
    }
}

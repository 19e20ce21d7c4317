/*
 * Contract for a component that runs Process over items, reports them as Guid-to-string pairs with
 * a Count, and raises two events.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.Core.Data
{
    using VELVORA.Core.Contracts.Data;

    public interface IDatabaseMigrator
    {
        /// <summary>
        /// Both events share one argument type, so one handler method can subscribe to either.
        /// </summary>
        event EventHandler<DatabaseMigrationEventArgs> ProcessingItem;
        event EventHandler<DatabaseMigrationEventArgs> ProcessedItem;
        IMigrationItemRepository Repository { get; }       

        int Count { get; }
        
        KeyValuePair<Guid, string>[] GetProcessItems();
        void Process();
    }
}

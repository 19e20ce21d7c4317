/*
 * Runs pending migrations: reports the database version, lists item ids with names, processes
 * them, and raises events before and after each item.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.Core.Data
{
    public interface IMigrationItemProcessor
    {
        string DbVersion { get; }
        KeyValuePair<Guid, string>[] GetProcessItems();
        void Process();
        event EventHandler<DatabaseMigrationEventArgs> ProcessedItem;
        event EventHandler<DatabaseMigrationEventArgs> ProcessingItem;
    }
}

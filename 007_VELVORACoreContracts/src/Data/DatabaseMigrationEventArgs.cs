/*
 * Carries a migration step's Guid, name and info text as event data; the constructor sets all
 * three, and their setters are private.
 */
using System;

namespace VELVORA.Core.Contracts.Data
{

    public class DatabaseMigrationEventArgs : EventArgs
    {
        public Guid Guid { get; private set; }
        public string Name { get; private set; }
        public string Info { get; private set; }

        public DatabaseMigrationEventArgs(Guid guid, string name, string info)
        {
            Guid = guid;
            Name = name;
            Info = info;
        }
    }

}

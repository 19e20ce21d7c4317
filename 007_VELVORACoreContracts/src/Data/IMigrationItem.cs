/*
 * Declares a migration step: Guid, Name, Info, a Processed flag, Process, and
 * ProcessAfterTransaction taking a commit flag.
 */
using System;

namespace VELVORA.Core.Contracts.Data
{
    public interface IMigrationItem
    {
        Guid Guid { get; }
        string Name { get; }
        string Info { get; }
        bool Processed { get; }

        void Process();
        void ProcessAfterTransaction(bool commit);
    }

}

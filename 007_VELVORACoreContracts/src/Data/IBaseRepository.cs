/*
 * Declares the base repository contract: load, change tracking with reject, error reset, save,
 * transaction creation, key index lookup by string id, and Loaded, Saved and Initialized events.
 */
using System;

namespace VELVORA.Core.Contracts.Data
{
    public interface IBaseRepository
    {
        event EventHandler Loaded;
        event EventHandler Saved;
        event EventHandler Initialized;

        IDbConnectorTransaction CreateTransaction();

        object DataSource { get; }
        void Load();
        bool HasChanges();
        void RejectChanges();
        bool HasErrors();
        void ResetErrors();

        void Save();

        int GetKeyIndexOf(string id);
    }
}

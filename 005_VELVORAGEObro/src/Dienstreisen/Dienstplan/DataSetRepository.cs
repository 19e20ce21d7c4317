/*
 * Several table repositories share one DataSet: the constructor hands it to each, Load fills every
 * table in turn before raising Loaded, and Save writes only the changed tables. Events,
 * transactions and key lookups go to the first repository.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    /// <summary>
    /// Keeps the tables of several repositories in one data set, which is its data source. The
    /// first repository holds the main table; loading and saving cover every table in the given
    /// order.
    /// </summary>
    public class DataSetRepository : IBaseRepository
    {
        private readonly DataTableRepository[] repositories;

        public DataSetRepository(params DataTableRepository[] repositories)
        {
            this.repositories = repositories;
            // The DataSet property initializer has already run, so every repository gets the same
            // non-null DataSet.
            foreach (var repository in repositories)
                repository.DataSet = DataSet;
        }

        public event EventHandler Loaded;

        public event EventHandler Saved;

        /// <summary>
        /// Forwarded to the first repository, like CreateTransaction and GetKeyIndexOf, so at least
        /// one repository must be given.
        /// </summary>
        public event EventHandler Initialized
        {
            add => repositories[0].Initialized += value;
            remove => repositories[0].Initialized -= value;
        }

        public DataSet DataSet { get; } = new DataSet();

        public object DataSource { get; private set; }

        public IDbConnectorTransaction CreateTransaction() => repositories[0].CreateTransaction();

        public void Load()
        {
            foreach (var repository in repositories)
                repository.Load();
            // Stays null until the first Load finishes, so listeners of Loaded see every table
            // filled.
            DataSource = DataSet;
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        public bool HasChanges() => repositories.Any(r => r.HasChanges());

        public void RejectChanges()
        {
            foreach (var repository in repositories)
                repository.RejectChanges();
        }

        public bool HasErrors() => repositories.Any(r => r.HasErrors());

        public void ResetErrors()
        {
            foreach (var repository in repositories)
                repository.ResetErrors();
        }

        public void Save()
        {
            // Unchanged tables are skipped, but Saved is raised even when nothing was saved.
            foreach (var repository in repositories.Where(r => r.HasChanges()))
                repository.Save();
            Saved?.Invoke(this, EventArgs.Empty);
        }

        public int GetKeyIndexOf(string id) => repositories[0].GetKeyIndexOf(id);
    }
}

/*
 * Gives a controller one data table repository through IItemRepository and IRepositoryManager.
 * Loading, saving, change and error checks and key lookup go straight to the repository. Creating,
 * attaching and deleting items go to the same repository cast to IRepositoryManager. No state is
 * kept here beyond the repository reference.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Offers the items of a data table repository to a controller; every call goes to that
    /// repository, and its change notifications are passed on.
    /// </summary>
    public class ItemRepository<T> : IItemRepository<T>, IRepositoryManager<T>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ItemRepository(IGenericItemDataTableRepository<T> repository)
        {
            Repository = repository;
            if (repository is INotifyPropertyChanged notify)
            {
                // Re-raising with this wrapper as sender lets bindings on the wrapper see the
                // repository's changes. Only a repository that implements INotifyPropertyChanged
                // is hooked.
                notify.PropertyChanged += (_, e) => PropertyChanged?.Invoke(this, e);
            }
        }

        public IGenericItemDataTableRepository<T> Repository { get; }

        public BindingList<T> Items => Repository.Items;

        public object DataSource => Repository.DataSource;

        /// <summary>
        /// Handlers are stored on the repository's own event, so the repository decides when they
        /// run and which sender they receive; the same holds for Saved and Initialized.
        /// </summary>
        public event EventHandler Loaded
        {
            add => Repository.Loaded += value;
            remove => Repository.Loaded -= value;
        }

        public event EventHandler Saved
        {
            add => Repository.Saved += value;
            remove => Repository.Saved -= value;
        }

        public event EventHandler Initialized
        {
            add => Repository.Initialized += value;
            remove => Repository.Initialized -= value;
        }

        public IDbConnectorTransaction CreateTransaction() => Repository.CreateTransaction();

        public void Load() => Repository.Load();

        public void Save() => Repository.Save();

        public bool HasChanges() => Repository.HasChanges();

        public void RejectChanges() => Repository.RejectChanges();

        public bool HasErrors() => Repository.HasErrors();

        public void ResetErrors() => Repository.ResetErrors();

        public int GetKeyIndexOf(string id) => Repository.GetKeyIndexOf(id);

        public bool CanCreate() => Manager.CanCreate();

        public T CreateNew() => Manager.CreateNew();

        public void Attach(T item, int index = -1) => Manager.Attach(item, index);

        public void MarkForDelete(T item) => Manager.MarkForDelete(item);

        /// <summary>
        /// The cast runs on every call, so a repository that does not implement
        /// IRepositoryManager&lt;T&gt; fails with InvalidCastException only once one of the four
        /// manager methods is used.
        /// </summary>
        private IRepositoryManager<T> Manager => (IRepositoryManager<T>)Repository;
    }
}

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// A DataTableRepository that also offers its rows as items of type T, seen as I. The items
    /// are made anew after each load.
    /// </summary>
    public class DataRowItemRepository<T, I> : DataTableRepository, IDataRowItemRepository<I>, IRepositoryManager<I>
        where T : class, I
        where I : IDataRow
    {
        private BindingList<I> items;
        private RepositoryManager<T, I> manager;

        public DataRowItemRepository(IDbConnector connector, string select) : base(connector, select)
        {
            Manager = new RepositoryManager<T, I>(new System.Lazy<IDataTableRepository>(() => this));
        }

        public DataRowItemRepository(IDbConnector connector, ISelectQuery query) : base(connector, query)
        {
            Manager = new RepositoryManager<T, I>(new System.Lazy<IDataTableRepository>(() => this));
        }

        /// <summary>
        /// The items of the last load, null before it.
        /// </summary>
        public BindingList<I> Items
        {
            get => items;
            protected set
            {
                if (Equals(items, value))
                {
                    return;
                }
                items = value;
                OnPropertyChanged(PropertyChangeArgs.Items);
            }
        }

        /// <summary>
        /// Creates, attaches and deletes the items of the list.
        /// </summary>
        public RepositoryManager<T, I> Manager
        {
            get => manager;
            private set
            {
                manager = value;
                OnPropertyChanged(PropertyChangeArgs.Manager);
            }
        }

        /// <summary>
        /// Makes the items anew from the rows of the table, so rows added since the load are
        /// included; loads first when nothing is loaded yet.
        /// </summary>
        public BindingList<I> ToBindingList()
        {
            if (Items == null)
            {
                Load();
            }
            else
            {
                CreateItems();
            }
            return Items;
        }

        /// <summary>
        /// New items for the rows that the filter expression selects, all rows when it is null.
        /// </summary>
        public IEnumerable<I> GetItems(string filter = null)
        {
            return dataTable.Select(filter).Select(row => row.CreateItem<I, T>());
        }

        protected override void OnLoaded()
        {
            CreateItems();
            base.OnLoaded();
        }

        /// <summary>
        /// Wraps the rows of the table in new items.
        /// </summary>
        protected void CreateItems()
        {
            Items = dataTable.ToBindingList<I, T>(Manager);
        }

        public bool CanCreate() => Manager.CanCreate();

        public I CreateNew() => Manager.CreateNew();

        public void Attach(I item, int index = -1) => Manager.Attach(item, index);

        public void MarkForDelete(I item) => Manager.MarkForDelete(item);
    }
}

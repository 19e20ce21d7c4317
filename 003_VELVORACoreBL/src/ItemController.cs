using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using PropertyChanged;

namespace VELVORA.Core.BL
{
    /// <summary>
    /// Der <see cref="ItemController"/> stellt einen Datensatz (<see cref="Item"/>) eines <see cref="DataTableRepositoryAdapter{T}.DataTable"/> dar.
    /// <remarks>
    /// Das Laden des Datensatzes kann auch über eine Id gesteuert werden, siehe <see cref="Load(TId)"/>.
    /// </remarks>
    /// </summary>
    /// <typeparam name="TDataRowItem">Ein Wrapper um DataRow.</typeparam>
    /// <typeparam name="TIDataRow">Das Interface des DataRowItems.</typeparam>
    /// <typeparam name="TId">Typ der Id, die mit Load(TId) einen DataRowCollection.Item(...) zur Anzeige bringt.</typeparam>
    /// <remarks>
    /// Wir benötigen die Generisierung: `ItemController<TDataRowItem, TId>`, weil für <see cref="DataRowItem"/> Polymorphismus benötigt wird (ansonsten hätten wir stattdessen `<Type>`.
    /// </remarks>
    [AddINotifyPropertyChangedInterface]
    public partial class ItemController<TDataRowItem, TIDataRow, TId> : DefaultController, IDataRowItemController<TId>
        where TDataRowItem : DataRowItem
        where TIDataRow : IDataRow
    {
        /// <summary>
        /// The value Item falls back to when no row is found or after Delete. It may be
        /// default(TIDataRow).
        /// </summary>
        private readonly TIDataRow defaultItem;
        /// <summary>
        /// Id of a not-yet-saved record. New passes it to Load, and TrySetNewId assigns it for
        /// IIdSupporting queries.
        /// </summary>
        protected readonly TId newIdValue;
        private TId _id;
        private IItemRepository<TIDataRow> repository;

        public TId Id
        {
            get => _id;
            protected set
            {
                if (Equals(_id, value))
                {
                    return;
                }
                _id = value;
            }
        }

        private BindingList<TIDataRow> _items;
        public BindingList<TIDataRow> Items
        {
            get => _items;
            protected set
            {
                if (Equals(_items, value))
                {
                    return;
                }
                _items = value;
            }
        }

        private bool _allowCreatingNewRowAfterLoad;

        /// <summary>
        /// Legt bei <see cref="Load(TId)"/> und <see cref="Load()"/> zuerst einen neuen Datensatz in der <see cref="DataTableRepositoryAdapter{T}.DataTable"/> an.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow creating new row after load]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowCreatingNewRowAfterLoad
        {
            get => _allowCreatingNewRowAfterLoad;
            set
            {
                if (_allowCreatingNewRowAfterLoad == value)
                {
                    return;
                }
                _allowCreatingNewRowAfterLoad = value;
            }
        }

        private TIDataRow item;

        /// <summary>
        /// Der aktuelle Datensatz.
        /// </summary>
        /// <value>
        /// Der Datensatz.
        /// </value>
        public TIDataRow Item
        {
            get => item;
            set
            {
                if (Equals(item, value))
                {
                    return;
                }
                item = value;
                // Only raised when the value really changes, because equal assignments return
                // early above.
                OnItemChanged();
            }
        }

        /// <summary>
        /// Direkter Zugriff auf den <see cref="Contracts.Data.IDataTableRepository.DataTable"/> des <see cref="IDataTableRepository"/>.
        /// </summary>
        public IDataTableRepository DataTableRepository
        {
            get
            {
                var itemRepository = Repository as ItemRepository<TIDataRow>;
                // If Repository is neither an ItemRepository wrapper nor an IDataTableRepository,
                // the cast throws InvalidCastException.
                return itemRepository == null ? (IDataTableRepository)Repository : itemRepository.Repository;
            }
        }

        public ItemController(IItemRepository<TIDataRow> repository, TId newIdValue = default(TId), TIDataRow defaultItem = default(TIDataRow), Lazy<IReportGenerator> reportGenerator = null)
            : base(repository, reportGenerator)
        {
            this.defaultItem = defaultItem;
            this.newIdValue = newIdValue;
            this.repository = repository;
            // The base constructor already rejects repositories without INotifyPropertyChanged, so
            // this always subscribes. The base handler reacts to DataSource; this one reacts to
            // Items.
            if (this.repository is INotifyPropertyChanged notifyDataSourceChanged)
            {
                notifyDataSourceChanged.PropertyChanged += Repository_PropertyChanged;
            }
        }

        private void Repository_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IItemRepository<TIDataRow>.Items))
            {
                ResetItems();
            }
        }   
            
        private void ResetItems()
        {
            SetItems();

            // Without items, Item is left unchanged and only Id is reset, unless an update is
            // running.
            if (repository.Items == null)
            {
                ResetIdToDefaultValue();
                return;
            }

            SetItemNewOrFromId();
        }

        private void SetItems()
        {
            Items = repository.Items;
        }

        private void SetItemNewOrFromId()
        {
            // A new record with AllowCreatingNewRowAfterLoad gets a fresh detached row instead of
            // a lookup.
            if (IsNew() && AllowCreatingNewRowAfterLoad)
            {
                SetItemNew();
                return;
            }

            // Suche erst nach der Adresse des owner-Objektes, dann dataTable.Select() als fall back
            SetItemFromId();
        }

        /// <summary>
        /// Sets the new Id before creating the row. The row stays detached until VerifyInputs adds
        /// it to the table.
        /// </summary>
        protected void SetItemNew()
        {
            // versuche IdSupporting-Interface
            TrySetNewId();

            // Zeile hinzufügen und neue Zeile einfügen
            Item = CreateItemUnattached();
        }

        /// <summary>
        /// Falls back to defaultItem when no row is found or Items is empty. Otherwise exactly one
        /// entry in Items must wrap the row, or Single throws.
        /// </summary>
        private void SetItemFromId()
        {
            // Wenn wir kein IIdSupporting-Interface haben, dann übernehmen wir als Standwert Id `null` bzw `0`, 
            // sonst versuchen wir erst advanced Linq 
            // und falls das Ergebnis `null` ist LastDataRow wird die letzte Zeile verwendet.
            // Item wird null, wenn die result null ist
            var idRow = GetRowFromIdOrLastRow();

            // entweder das Item mit dem entsprechenden Id Wert oder neuer Datensatz, falls kein Wert in ItemSource befindlich
            Item = idRow == null || Items == null || Items.Count == 0 ? defaultItem : Items.Where(i => i.Row == idRow).Single();
        }

        /// <summary>
        /// Erzeugt eine neue Row in <see cref="DataTableRepositoryAdapter{T}.DataTable"/> und lädt bzw. verweist erst auf die Daten wenn <see cref="Load(TId)"/> oder <see cref="Load()"/> aufgerufen wird.
        /// </summary>
        public void New()
        {
            // Without an Item, the Load triggered by New may already create the new item through
            // the Items notification when AllowCreatingNewRowAfterLoad is set. Otherwise it is
            // created below.
            if (Item == null)
            {
                Load(newIdValue);

                if (!AllowCreatingNewRowAfterLoad)
                {
                    // versuche IdSupporting-Interface
                    SetItemNew();
                }
            }

            else
            {
                SetItemNew();
            }
        }

        /// <summary>
        /// TDataRowItem needs a public constructor taking a DataRow, and it must implement
        /// TIDataRow, or creation or the cast throws.
        /// </summary>
        protected TIDataRow CreateItemUnattached()
        {
            DataRow newRow = CreateNewRow();

            // Wir erzeugen hier ein generisches DataRowItem-Objekt aber wollen es als das konkrete IDataRow wiedergeben
            return (TIDataRow)Activator.CreateInstance(typeof(TDataRowItem), newRow);
        }

        private DataRow CreateNewRow()
        {
            return DataTableRepository.DataTable.NewRow();
        }

        /// <summary>
        /// Tries to find the row from a IIdSupporting Repository <see cref="IIdSupporting.Id"/> value.
        /// If IIdSupporting is not supported and stored Item.Row is null the last row in <see cref="DataTableRepositoryAdapter{T}.DataTable"/> is assumed. 
        /// Returns null if no row is found.
        /// </summary>
        /// <returns>The row assigned to the id or null</returns>
        private DataRow GetRowFromIdOrLastRow()
        {
            bool isIdSupporting = HasQueryIdSupport();

            // The row of the current Item takes precedence. The id lookup runs only when the query
            // supports ids and the table has a primary key.
            var result = Item?.Row ?? TryToFindIdRow(isIdSupporting);

            // A missing or detached row is replaced by the last row of the table. With an empty
            // table the result stays null.
            if (!ExistsRow(result) && ExistsDataRows())
            {
                result = GetLastDataRow();
            }

            return result;
        }

        private DataRow TryToFindIdRow(bool isIdSupporting)
        {
            if (!isIdSupporting)
            {
                return null;
            }

            return TryToFindDataRowById(Id);
        }

        private void SetIdFromDataRow(DataRow idRow, DataColumn dataColumnIdPrimaryKey)
        {
            // If no primary key column has type TId, Id stays unchanged.
            if (dataColumnIdPrimaryKey == null)
            {
                return;
            }

            Id = (TId)idRow[dataColumnIdPrimaryKey.ColumnName];
        }

        private bool ExistsRow(DataRow idRow)
        {
            return idRow != null && idRow.RowState != DataRowState.Detached;
        }

        /// <summary>
        /// Last throws on an empty result, so callers check ExistsDataRows first.
        /// </summary>
        private DataRow GetLastDataRow() => DataTableRepository.DataTable.Select().Last();

        /// <inheritdoc cref="DataTableRepositoryAdapter{T}.Load()"/>
        /// <param name="id"><inheritdoc cref="DataTableRepositoryAdapter{T}.Load()"/> Zusätzlich wird zuerst <paramref name="id"/> an die Abfrage übergeben.</param>
        public void Load(TId id)
        {
            SetId(id);
            Load();
        }

        protected void SetId(TId id)
        {
            // A null id keeps the current Id. For value types, TId is never null, so it is always
            // assigned. The Id is then pushed into an IIdSupporting query.
            if (id != null)
                Id = id;

            if (DataTableRepository.Query is IIdSupporting idSupporting)
            {
                idSupporting.Id = Id;
            }
        }

        /// <summary>
        /// Legt eine neue Id an, wenn nach einer Speicherung <see cref="DataTableRepositoryAdapter{T}.DataTable" /> genau einen Datensatz enthält.
        /// </summary>
        protected override void AfterSave()
        {
            base.AfterSave();

            // Runs inside the save transaction, before the HasErrors check in Save.
            SetNewId();
        }

        private void SetNewId()
        {
            if (!IsNew())
            {
                return;
            }

            // After a new record is saved, Id is taken from the saved row's key column. Without a
            // row, Id is reset.
            var idRow = GetRowFromIdOrLastRow();

            // Wenn es im [DataTable] (nach der Suche und dem Speichern) DataTables nur eine Zeile gibt, dann übergeben wir diesen an den Id-Wert
            // WICHTIG ist hierbei, dass das [Item] noch offen ist, d.h. nicht gelöscht / postpost wurde (LL kann das (eigentlich ganz sinnvoll) nicht)
            // und das alle Felder der [DataTable] in der Datenbank persistiert wurden (s. Unique attribute im dbml-Designer) 
            if (idRow != null)
            {
                SetIdFromDataRow(idRow, GetPrimaryKeyColumnOfId());
            }
            else
            {
                ResetIdToDefaultValue();
            }
        }

        private bool HasQueryIdSupport()
        {
            // Rows.Find requires a primary key, so without one the lookup is skipped.
            return DataTableRepository.Query is IIdSupporting && DataTableRepository.DataTable.PrimaryKey.Length != 0;
        }

        private DataRow TryToFindDataRowById(object id)
        {
            // Passing a single value fits a single-column primary key only.
            return DataTableRepository.DataTable.Rows.Find(id);
        }

        /// <summary>
        /// Wird für keinen IIdSupporting Controller der Wert <see cref="ItemController{TDataRowItem,TIDataRow,TId}.Id"/> benötigt.
        /// </summary>
        private void ResetIdToDefaultValue()
        {
            // During Load and Save, Id is kept, so intermediate Items notifications do not clear
            // it.
            if (IsUpdating)
            {
                return;
            }
            Id = default(TId);
        }

        protected override void OnLoaded()
        {
            // hier keine SetItem-Methode verwenden! dies setzt kein IsChanged mehr, was für einzelne Datensätze nicht gut ist!
            if (repository.Items == null)
            {
                ResetIdToDefaultValue();
            }

            // dies muss am Schluss erfolgen, weil der Prozess asynchron (ggf.) weitergeführt wird, bevor _repository.Items aktualisiert ist...
            base.OnLoaded();
        }

        private DataColumn GetPrimaryKeyColumnOfId()
        {
            // Returns the first primary key column whose type is exactly TId, or null if there is
            // none.
            return DataTableRepository.DataTable.PrimaryKey.Where(p => p.DataType == typeof(TId)).FirstOrDefault();
        }

        private bool ExistsDataRows()
        {
            return DataTableRepository.DataTable.Rows.Count > 0;
        }

        /// <summary>
        /// Bestimmt den neuen Datensatz einer Datenbank anhand von IsNewItem.
        /// </summary>
        /// <returns></returns>
        public bool IsNew()
        {
            return IsNewItem();
        }

        /// <summary>
        /// The record is new while Id still holds the value for a new record.
        /// </summary>
        protected virtual bool IsNewItem() => Equals(Id, newIdValue);

        /// <summary>
        /// Trys the set new identifier.
        /// </summary>
        protected void TrySetNewId()
        {
            // wird Id nur dann neu gesetzt, wenn die Abfrage auch dafür vorbereitet ist, damit Load eine neue Zeile einfügen kann
            // also Select(new {... Id=OsId}).Where(p => OsId == 34)
            if (DataTableRepository.Query is IIdSupporting)
            {
                // For queries that are not IIdSupporting, the current Id is kept.
                Id = newIdValue;
            }
        }

        public override void VerifyInputs()
        {
            // The detached new row must be in the table before the verifier and Save see it. Once
            // attached, this step does nothing.
            AddRowToDataTable(Item);
            base.VerifyInputs();
        }

        private void AddRowToDataTable(IDataRow item)
        {
            // Beim IsNewItem, also Detached, muss der Datensatz zuerst hinzugefügt werden, bevor Validierung bzw. Speicherung erfolgen kann (insbesondere bei Aggregate-Root Repository verwenden und über Item speichern) 
            // Ansonsten wird er (bei Editieren) automatisch hinzugefügt (dies kann an this[index]-Zuweisung liegen)
            if (item != null && item.Row.RowState == DataRowState.Detached)
            {
                DataTableRepository.DataTable.Rows.Add(item.Row);
            }
        }

        /// <summary>
        /// Löst eine Wertänderung im Item-Setter aus.
        /// </summary>
        protected virtual void OnItemChanged() { }

        public virtual bool IsDeletable() => true;

        /// <summary>
        /// Löscht den angezeigten Datensatz.
        /// <remarks>
        /// Das <see cref="DataSource"/> braucht hier nicht geändert werden, weil der <see cref="ItemController{TDataRowItem, TIDataRow, TId}.Load()"/> die Daten neu lädt.
        /// </remarks>
        /// </summary>
        public bool Delete()
        {
            if (!IsDeletable())
            {
                return false;
            }

            // Deletes every entry in Items, not only Item, and saves. If Save throws, Reset is not
            // reached.
            DeleteAll();
            Reset();
            return true;
        }

        private void Reset()
        {
            ResetItemToDefault();
            ResetIdToDefaultValue();
        }

        private void ResetItemToDefault()
        {
            Item = defaultItem;
        }

        protected virtual void DeleteAll()
        {
            // Entfernen der DataRow und
            // Speichern der Änderung (löst das Delete-Event aus)
            foreach (TIDataRow item in Items)
            {
                Delete(item);
            }

            Save();
        }

        protected void Delete(TIDataRow item)
        {
            DetectItemSource(
                list =>
                {
                    // Throws NotInListException before anything is removed.
                    ValidateIfItemExistInList(item, list);
                    list.Remove(item);
                }, () =>
                {
                    // Legt fest, dass der Item'PocoEntity' gelöscht werden soll; der Datensatz wird erst nach Save gelöscht
                    ((IRepositoryManager<TIDataRow>)Repository).MarkForDelete(item);
                });
        }

        private void DetectItemSource(Action<RepositoryBindingList<TIDataRow>> onDataRowItem, Action onPocoEfItem)
        {
            switch (DataSource)
            {
                case RepositoryBindingList<TIDataRow> list: onDataRowItem(list); break;
                // A DataSource that is not a RepositoryBindingList is handled through
                // MarkForDelete. Repository must then implement IRepositoryManager, or the cast
                // throws.
                default: onPocoEfItem(); break; // davon ausgehen, dass es sich um eine DbSet-Property handelt
            }
        }

        private void ValidateIfItemExistInList(TIDataRow item, RepositoryBindingList<TIDataRow> list)
        {
            if (!list.Contains(item))
            {
                throw new NotInListException("Der zu löschende Eintrag befindet sich nicht in der Datenmenge und kann deshalb nicht gelöscht werden.");
            }

        }

        /// <summary>
        /// Verwirft alle Änderungen.
        /// </summary>
        public virtual void RejectChanges()
        {
            ((IBaseRepository)DataTableRepository).RejectChanges();
        }
    }
}

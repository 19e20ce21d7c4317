/*
 * Maps each editor's resolve name to a cached pair of loader and configurator, created on first
 * use through the repository item factory. Initialize registers an editor with its loader, gives
 * it the resolve name as its Name and configures it, and later lookups by that Name reuse the same
 * pair. LoadData, ReloadData and Invalidate act on the models of every registered pair. SetFilter
 * builds a comma-separated list of integer IDs from a DataView or typed collection, starting with
 * "-1", and adds it to the FilterModel's ID filter list.
 */
namespace VELVORA.Core.Forms.Editors
{
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using Core.Collections;
    using Core.Data;
    using Core.Extensions;
    using Core.Forms.Initializer;
    using Core.Reflection;
    using Autofac;
    using DevExpress.XtraScheduler;
    using VELVORA.Core.Contracts;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    public class DefaultRepositoryItemAdapter : IRepositoryItemAdapter
    {
        #region Private Fields

        private readonly IColumnCaption columnCaption;
        private readonly IServiceCreator<VELVORA.Core.Contracts.IUserCommunicator> user;

        /// <summary>
        /// One entry per resolve name, filled lazily by GetAdapterItem or explicitly by AddItem.
        /// </summary>
        private readonly Dictionary<string, AdapterItem> dictRepositoryLoader = new Dictionary<string, AdapterItem>();

        protected readonly IComponentContext context;
        #endregion Private Fields

        #region Constructors

        public DefaultRepositoryItemAdapter(IRepositoryItemFactory factory, IColumnCaption columnCaption, IServiceCreator<IUserCommunicator> user, IComponentContext context)
        {
            this.user = user;
            this.context = context;
            this.columnCaption = columnCaption;
            Factory = factory;
        }

        #endregion Constructors

        #region Public Properties

        public IRepositoryItemFactory Factory { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Cuts at the first '#': "Tab#2" becomes "Tab", "A#B#C" becomes "A", and a name without
        /// '#' is returned as is.
        /// </summary>
        public static string ResolveTabellenName(string resolveName)
        {
            var indexOfHash = resolveName.IndexOf("#");
            if (indexOfHash > -1)
            {
                return resolveName.Substring(0, indexOfHash);
            }
            return resolveName;
        }

        public IToolTipText GetToolTipText(string name)
        {
            // ResolveOptionalNamed returns null when nothing is registered under that name.
            return context.ResolveOptionalNamed<IToolTipText>(name);
        }

        /// <summary>
        /// The editor is registered and named before it is configured; its Name is what
        /// ExistInitializer and ReloadEditor use to find the pair again.
        /// </summary>
        public void Initialize(RepositoryItem editor, string resolveName, string tabellenName)
        {
            if (string.IsNullOrEmpty(tabellenName))
            {
                tabellenName = ResolveTabellenName(resolveName);
            }

            InitializeIntern(editor, resolveName);
            ConfigureEditor(editor, resolveName, tabellenName);
        }

        public void ConfigureEditor(RepositoryItem editor, string resolveName, string tabellenName)
        {
            var configurator = GetConfigurator(resolveName);
            configurator.Configure(editor);
            ConfigureEditorIntern(editor, resolveName, tabellenName, configurator);
        }

        /// <summary>
        /// Override point run after Configure. Lookup editors additionally get a
        /// RepositoryItemEmptyValueShouldBeNullInitializer, which is created and not kept.
        /// </summary>
        protected virtual void ConfigureEditorIntern(RepositoryItem editor, string resolveName, string tabellenName, IRepositoryItemConfigurator configurator)
        {
            if (editor is RepositoryItemLookUpEditBase)
            {
                new RepositoryItemEmptyValueShouldBeNullInitializer(editor);
            }
        }

        public IRepositoryItemConfigurator GetConfigurator(string resolveName)
        {
            return GetAdapterItem(resolveName).Configurator;
        }

        public IRepositoryItemLoader GetLoader(string resolveName)
        {
            return GetAdapterItem(resolveName).Loader;
        }

        /// <summary>
        /// A cache miss creates the pair and stores it, so every later call for the same name
        /// returns the same loader and configurator.
        /// </summary>
        private AdapterItem GetAdapterItem(string resolveName)
        {
            AdapterItem adapterItem;
            if (!dictRepositoryLoader.TryGetValue(resolveName, out adapterItem))
            {
                adapterItem = CreateAdapterItem(resolveName);
                AddItem(resolveName, adapterItem);
            }
            return adapterItem;
        }

        /// <summary>
        /// Builds a fresh loader and configurator for the name and hands the shared column caption
        /// to the configurator.
        /// </summary>
        protected virtual AdapterItem CreateAdapterItem(string resolveName)
        {
            var item = new AdapterItem();
            item.Loader = Factory.CreateLoader(resolveName);
            item.Configurator = Factory.CreateConfigurator(resolveName);
            item.Configurator.ColumnCaption = columnCaption;
            return item;
        }

        /// <summary>
        /// Pairs with a null model are skipped. A FilterModel loads with Load(true), and other
        /// models load with plain Load.
        /// </summary>
        public void LoadData()
        {
            foreach (var tuple in dictRepositoryLoader.Values)
            {
                if (null != tuple.Loader.Model)
                {
                    var filterModel = tuple.Loader.Model as FilterModel;

                    try
                    {
                        if (null != filterModel)
                        {
                            filterModel.Load(true);
                        }
                        else
                        {
                            tuple.Loader.Model.Load();
                        }
                    }
                    catch (Exception ex)
                    {
                        string sqlCommand = filterModel?.QueryBuilder?.GetSelectCommand() ?? "Nicht vorhanden";
                        var message = $"Beim Laden einer Combobox kam es zu folgendem Fehler:\r\nSQL-Abfrage: {sqlCommand}";
                        user.Create().Error("Combobox-Datenladen", message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Null models are skipped; unlike LoadData, an exception here is not caught.
        /// </summary>
        public void ReloadData()
        {
            foreach (var tuple in dictRepositoryLoader.Values)
            {
                tuple.Loader.Model?.Reload();
            }
        }

        public void Invalidate()
        {
            foreach (var tuple in dictRepositoryLoader.Values)
            {
                tuple.Loader.Model?.Invalidate();
            }
        }

        /// <summary>
        /// Dictionary.Add throws for a name that is already registered, including one created
        /// earlier by GetAdapterItem.
        /// </summary>
        public void AddItem(string resolveName, AdapterItem item)
        {
            dictRepositoryLoader.Add(resolveName, item);
        }

        #endregion Public Methods

        #region Protected Methods

        private void InitializeIntern(RepositoryItem editor, string resolveName)
        {
            GetLoader(resolveName).AddEdit(editor);
            editor.Name = resolveName;
        }

        /// <summary>
        /// True only for editors whose Name matches a registered resolve name, as Initialize sets
        /// it.
        /// </summary>
        public bool ExistInitializer(RepositoryItem editor)
        {
            return dictRepositoryLoader.ContainsKey(editor.Name);
        }

        /// <summary>
        /// An unknown Name creates a new pair through GetLoader. The model is invalidated before
        /// Load so the data is fetched again.
        /// </summary>
        public void ReloadEditor(RepositoryItem editor)
        {
            var loader = GetLoader(editor.Name);
            loader.Model?.Invalidate();
            loader.Model?.Load();
        }
       
        /// <summary>
        /// An ID list is added only when the data source produced a non-empty filter and the
        /// editor's model is a FilterModel with a QueryBuilder exposing an IDFilter list.
        /// </summary>
        public void SetFilter(string editorName, object dataSource, string columnName, object defaultRow)
        {
            var idFilter = GetFilterListFor(editorName);
            var filter = GetFilterFromDataSource(dataSource, columnName, defaultRow);

            if (ExistDataSourceFilter(filter) && ExistFilterList(idFilter))
            {
                idFilter.Add(filter);
            }
        }

        private bool ExistDataSourceFilter(string filter)
        {
            return !string.IsNullOrEmpty(filter);
        }

        /// <summary>
        /// DataView is tested first because it is also IEnumerable, and its rows are read by column
        /// rather than by property. Any other source gives null.
        /// </summary>
        private string GetFilterFromDataSource(object dataSource, string columnName, object defaultRow)
        {
            string filter = null;
            if (dataSource is DataView dataView)
            {
                filter = GetFilterFor(dataView, columnName, defaultRow);
            }
            else if (dataSource is IEnumerable enumerable)
            {
                filter = GetFilterFor(enumerable, columnName, defaultRow);
            }

            return filter;
        }

        private bool ExistFilterList(ICollection<string> idFilter)
        {
            return null != idFilter;
        }

        public void ResetFilterFor(string editorName)
        {
            var idFilter = GetFilterListFor(editorName);
            idFilter?.Clear();
        }

        public ICollection<string> GetFilterListFor(string editorName)
        {
            var loader = this.GetLoader(editorName);
            return (loader.Model as FilterModel)?.QueryBuilder?.IDFilter;
        }

        /// <summary>
        /// Only int or int? properties qualify. For example, items with IDs 3, null, 3 and 8 plus a
        /// defaultRow with ID 8 give "-1,8,3": the default comes first, null is skipped, and the
        /// repeated 3 and 8 are dropped.
        /// </summary>
        private string GetFilterFor(IEnumerable dataSource, string columnName, object defaultRow)
        {
            var type = TypeFinder.GetGenericTypeFrom(dataSource);
            var propertyInfo = type?.GetProperty(columnName);

            if (null != propertyInfo)
            {
                if (propertyInfo.PropertyType == typeof(int) || propertyInfo.PropertyType == typeof(int?))
                {
                    var idFilter = new StringBuilder();
                    var idList = new List<int>();

                    idFilter.Append("-1"); // nicht anzeigen, aber Controller mitteilen, dass es existiert

                    if (null != defaultRow)
                    {
                        AddItemToFilter(propertyInfo, idFilter, idList, defaultRow);
                    }
                    foreach (var item in dataSource)
                    {
                        AddItemToFilter(propertyInfo, idFilter, idList, item);
                    }

                    return idFilter.ToString();
                }
            }
            return null;
        }

        private void AddItemToFilter(PropertyInfo pi, StringBuilder builder, List<int> list, object item)
        {
            // The cast is valid because the property type was checked to be int or int?; a null
            // value is skipped.
            var value = (int?)pi.GetValue(item, null);
           
            if (value.HasValue && !list.Contains(value.Value))
            {
                AddIdToFilter(builder, list, value.Value);
            }
        }

        /// <summary>
        /// Reads every row of the underlying table, not only the rows the view shows. Only columns
        /// of type int qualify.
        /// </summary>
        private string GetFilterFor(DataView dataView, string columnName, object defaultRow)
        {
            var dt = dataView.Table;
            var column = dt.Columns[columnName];

            if (column?.DataType == typeof(int))
            {
                var idFilter = new StringBuilder();
                var idList = new List<int>();

                idFilter.Append("-1"); // nicht anzuzeigen , aber Controller mitteilen, dass es existiert

                // An int column default takes precedence; defaultRow is used only when the default
                // is not an int, such as DBNull.
                object defaultValue = column.DefaultValue;
                if (defaultValue is int)
                {
                    var id = (int)defaultValue;
                    AddIdToFilter(idFilter, idList, id);
                }
                else if (defaultRow is DataRow row)
                {
                    AddRowIdToFilter(columnName, idFilter, idList, row);
                }

                foreach (DataRow row in dt.Rows)
                {
                    var rowState = row.RowState;
                    // Deleted rows are skipped because reading a field from a deleted DataRow
                    // throws.
                    if (rowState == DataRowState.Deleted || rowState == DataRowState.Detached)
                    {
                        continue;
                    }

                    AddRowIdToFilter(columnName, idFilter, idList, row);
                }

                return idFilter.ToString();
            }
            return null;
        }

        /// <summary>
        /// DBNull and other non-int values are ignored, as are IDs already in the list.
        /// </summary>
        private void AddRowIdToFilter(string columnName, StringBuilder builder, List<int> list, DataRow row)
        {
            int id;
            var value = row[columnName];
            if (value is int)
            {
                id = (int)value;
                if (!list.Contains(id))
                {
                    AddIdToFilter(builder, list, id);
                }
            }
        }

        /// <summary>
        /// The list keeps the IDs already added so they are not repeated, and the builder grows as
        /// "-1,5,7" for IDs 5 and 7.
        /// </summary>
        private void AddIdToFilter(StringBuilder builder, List<int> list, int id)
        {
            list.Add(id);
            builder.Append(",");
            builder.Append(id);
        }


        #endregion Protected Methods
    }
}

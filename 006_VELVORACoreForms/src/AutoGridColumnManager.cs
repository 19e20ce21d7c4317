/*
 * Configures the columns of every view in a DevExpress grid from the data source bound to it, and
 * wires up editor behaviors. AdjustColumns walks the grid's views and skips any view whose column
 * hashes are already cached. For each other view it attaches behavior objects and sets each
 * column's editor, caption, read-only state, format, alignment and width. Editors come from
 * repository items that are found by name on the grid or created by an Autofac-resolved factory.
 * The Autofac container is built lazily on the first access to a resolved service, so
 * registrations and the InitGridColumnManager callback must be in place before that. Filter,
 * reload, execute and policy helpers act on the editors set up this way.
 */
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using static VELVORA.Core.Forms.Views.WaitView;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VELVORA.Core.Forms.XtraGrid;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Richtet alle Column für das Grid entsprechend ein, wenn die Methode <see cref="AutoGridColumnManager.AdjustColumns"/> aufgerufen wird
    /// 
    /// TableName Data table name "MyDataTable1" einstellen
    /// ColumnCaption:
    ///     Auto column caption mit DataSource.Columns[FieldName].Caption oder Tabellenname + splitted ColumnName
    /// 
    /// AddedRepositoryItem zeigt an, wenn eine neue Column hinzugefügt wurde
    /// e.g.
    /// 
    ///  manager.AddedRepositoryItem += manager_AddedRepositoryItem;
    /// 
    ///  private void manager_AddedRepositoryItem(object sender, Editors.RepositoryInfoArgs e) {
    ///    IoC.GetInstance<MultiLevelCodeEditorModule.IMultiLevelCodeRepositoryItemInit>().Init(e.RepositoryItem);
    ///  }    
    /// </summary>
    public class AutoGridColumnManager : Component {

        /// <summary>
        /// These services stay null until CreateContext runs Resolve, which the matching property
        /// getters do on first access.
        /// </summary>
        private IColumnCaption columnCaption;
        private IGroupRowImageHelper groupRowImageHelper;
        private IGridColumnManager manager;
        private IExecutor executor;
        private IRepositoryItemAdapter repositoryItemAdapter;
        private IRepositoryItemFactory factory;
        private ContainerBuilder containerBuilder;
        private IComponentContext context;
        /// <summary>
        /// Created once, on the first AdjustColumns call that has a grid, from the group-row image
        /// helper and the adapter.
        /// </summary>
        private RegisterGroupImage registerGroupImage;
        /// <summary>
        /// Behavior objects created in InitProperties; RegisterEvents subscribes each of them to
        /// every view whose columns are (re)configured.
        /// </summary>
        private GridViewRepositoryItemsLaden gridViewRepositoryItemsLaden;
        private GridViewRepositoryItemExecute gridViewRepositoryItemExecute;
        private GridViewAutoHeightInitializer gridViewAutoHeightInitializer;
        private GridViewExecutorCursor gridViewExecutorCursor;
        private GridViewRightMousePassThrough gridViewRightMousePassThrough;
        private GridViewRepositoryItemsConfigurator gridViewRepositoryItemsConfigurator;
        private GridViewColumnsPrintable gridViewColumnsPrintable;
        private GridViewMemoRepositoryItem gridViewMemoRepositoryItem;
        private GridViewRepositoryItemMoveNextByReturn gridViewRepositoryItemMoveNextByReturn;
        private GridViewRaisePropertyChangedForNewRows gridViewRaisePropertyChangedForNewRows;
        private GridViewIgnoreEmptySpaceClick gridViewIgnoreEmptySpaceClick;
        private GridViewAdjustColumnsAfterRestoreLayout gridViewAdjustColumnsAfterRestoreLayout;
        private GridViewGroupIntervalContextMenu gridViewGroupIntervalContextMenu;
        private GridViewInsertDefaultValueByKeyShortcut gridViewInsertDefaultValueByKeyShortcut;

        /// <summary>
        /// Last fallback in GetDefaultRow, used only when the data source is neither a DataView nor
        /// exposes a Manager whose CreateNew returns a row.
        /// </summary>
        public Func<object, object> GetDefaultRowFromDataSource;

        /// <summary>
        /// Passed to EditorName.CreateTableNameFrom when GetRepositoryItem turns a field name into
        /// a table name.
        /// </summary>
        public Func<string, string> GetTableName;

        public event EventHandler<RepositoryInfoArgs> AddedRepositoryItem;

        public event EventHandler BeforeAdjustColumns;

        public event EventHandler AfterAdjustColumns;

        /// <summary>
        /// TablePrefix VD-Standard => "GB"
        /// </summary>
        [DefaultValue(null)]
        public static String TablePrefix { get; set; } = "GB";

        /// <summary>
        /// Only takes effect for GridViews whose ColumnAutoWidth is off; see SetDefaultWidth.
        /// </summary>
        [DefaultValue(true)]
        public bool SetColumnDefaultWidth { get; set; } = true;

        private IGroupRowImageHelper GroupRowImageHelper {
            get {
                CreateContext();
                return groupRowImageHelper;
            }
        }

        public string TabellenName { get; set; }

        public IColumnCaption ColumnCaption {
            get {
                CreateContext();
                return columnCaption;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so callers add field-name mappings here that
        /// GetFieldNameFor then uses to pick a repository item.
        /// </summary>
        public Dictionary<string, string> ForeignKeyColumnNames {
            get { return dictForeignKeyColumnNames; }
        }

        [DefaultValue(null)]
        public IGridColumnManager Manager {
            get {
                CreateContext();
                return manager;
            }
        }

        /// <summary>
        /// Unlike the other service properties, this getter does not call CreateContext, so it
        /// stays null until another accessor has triggered Resolve, and also when no IExecutor is
        /// registered.
        /// </summary>
        [DefaultValue(null)]
        public IExecutor Executor => executor;

        [DefaultValue(null)]
        public IRepositoryItemAdapter RepositoryItemAdapter {
            get {
                CreateContext();
                return repositoryItemAdapter;
            }
        }

        [DefaultValue(null)]
        public IRepositoryItemFactory Factory {
            get {
                CreateContext();
                return factory;
            }
        }

        [DefaultValue(null)]
        public DevExpress.XtraGrid.GridControl GridControl { get; set; }

        /// <summary>
        /// Callers may add registrations here, but only those made before the container is built
        /// (first use of Context or a resolved service) end up in the context.
        /// </summary>
        [Browsable(false)]
        public ContainerBuilder ContainerBuilder { get { return containerBuilder; } }

        [Browsable(false)]
        public IComponentContext Context { get { return CreateContext(); } }

        /// <summary>
        /// When false, ExistColumnInDataSource skips the lookup and reports every field as present.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowColumsWithoutCorrespondingDataTableFields { get; set; } = false;

        /// <summary>
        /// Defaults to accepting any non-null value.
        /// </summary>
        public Func<String, Object, Boolean> CanExecuteByValue = (name, value) => value != null;

        /// <summary>
        /// Created at field initialization, unlike the behaviors built in InitProperties, so this
        /// one exists even when the constructor returns early in design mode.
        /// </summary>
        private readonly GridViewTextEditLength gridViewTextEditLength = new GridViewTextEditLength();
        private readonly Dictionary<string, string> dictForeignKeyColumnNames = new Dictionary<string, string>();

        // Holds the column hashes per view so that views with different schemas keep separate entries.
        private Dictionary<int, int[]> dictViewColumsCache = new Dictionary<int, int[]>();

        /// <summary>
        /// Used to reach the find editor inside a search look-up popup form for the F5 reload
        /// handler.
        /// </summary>
        private GridPopupFormController gridPopupFormController = new GridPopupFormController();

        /// <summary>
        /// The weak tables let each view or find editor hold one reload handler at a time without
        /// the table keeping that control alive.
        /// </summary>
        private readonly ConditionalWeakTable<object, KeyEventHandler> viewReloadHandlers = new ConditionalWeakTable<object, KeyEventHandler>();
        private readonly ConditionalWeakTable<Control, PreviewKeyDownEventHandler> findEditReloadHandlers = new ConditionalWeakTable<Control, PreviewKeyDownEventHandler>();

        /// <summary>
        /// Holds the latest policy manager per view; SetPolicyManager overwrites any earlier entry.
        /// </summary>
        private Dictionary<GridView, IPolicyManager> dictViewPolicyManager = new Dictionary<GridView, IPolicyManager>();

        /// <summary>
        /// In the designer it returns before anything is built, so the container builder and the
        /// behavior objects stay null there.
        /// </summary>
        public AutoGridColumnManager() {
            if (System.Windows.Forms.Designer.DesignMode)
                return;
            
            InitContainerBuilder();
            InitProperties();
        }

        /// <summary>
        /// Builds the container once; after that the stored context is returned until Dispose sets
        /// it back to null.
        /// </summary>
        private IComponentContext CreateContext() {
            if (context == null)
                Resolve();
            return context;
        }

        /// <summary>
        /// Runs when the singleton grid column manager is activated, which happens during Resolve,
        /// so it must be assigned before any resolved service is first read.
        /// </summary>
        public Action<IGridColumnManager> InitGridColumnManager { get; set; }

        private void InitContainerBuilder() {
            containerBuilder = new ContainerBuilder();

            // Each registration is a single instance, so every resolve of these interfaces from
            // this context returns the same object.
            containerBuilder.RegisterType<DefaultGridColumnManager>().As<IGridColumnManager>().SingleInstance()
                .OnActivated(c => InitGridColumnManager?.Invoke(c.Instance));
            containerBuilder.RegisterType<ColumnCaptionCreator>().As<IColumnCaption>().SingleInstance();
            containerBuilder.RegisterType<GroupRowImageHelper>().As<IGroupRowImageHelper>().SingleInstance();

            // Adds the editor registrations, which supply the adapter and factory resolved in
            // Resolve.
            Editors.IoC.Register(containerBuilder);
        }

        private void InitProperties() {
            gridViewIgnoreEmptySpaceClick = new GridViewIgnoreEmptySpaceClick();
            gridViewRightMousePassThrough = new GridViewRightMousePassThrough(this);
            gridViewRepositoryItemExecute = new GridViewRepositoryItemExecute(this);
            gridViewRepositoryItemsLaden = new GridViewRepositoryItemsLaden(this);
            gridViewExecutorCursor = new GridViewExecutorCursor(this);
            gridViewRepositoryItemsConfigurator = new GridViewRepositoryItemsConfigurator(this);
            gridViewColumnsPrintable = new GridViewColumnsPrintable();
            gridViewAutoHeightInitializer = new GridViewAutoHeightInitializer(this);
            gridViewMemoRepositoryItem = new GridViewMemoRepositoryItem();
            gridViewRepositoryItemMoveNextByReturn = new GridViewRepositoryItemMoveNextByReturn();
            gridViewRaisePropertyChangedForNewRows = new GridViewRaisePropertyChangedForNewRows();
            gridViewAdjustColumnsAfterRestoreLayout = new GridViewAdjustColumnsAfterRestoreLayout(this);
            gridViewGroupIntervalContextMenu = new GridViewGroupIntervalContextMenu();
            GridViewMultiSelectCommitByClick = new GridViewMultiSelectCommitByClickInitializer();
            gridViewInsertDefaultValueByKeyShortcut = new GridViewInsertDefaultValueByKeyShortcut();
        }

        public event Action<IGridColumnManager> ManagerChanged;

        /// <summary>
        /// Resolves each service once and caches it in a field. ManagerChanged fires right after
        /// the manager is resolved, which also runs the InitGridColumnManager activation callback.
        /// The executor is optional and is only resolved when some registration provides IExecutor.
        /// </summary>
        private void Resolve() {
            context = containerBuilder.Build();
            repositoryItemAdapter = context.Resolve<IRepositoryItemAdapter>();
            factory = context.Resolve<IRepositoryItemFactory>();
            columnCaption = context.Resolve<IColumnCaption>();
            manager = context.Resolve<IGridColumnManager>();
            ManagerChanged?.Invoke(manager);
            groupRowImageHelper = context.Resolve<IGroupRowImageHelper>();

            if (context.IsRegistered<IExecutor>())
                executor = context.Resolve<IExecutor>();
        }

        /// <summary>
        /// Diese Methode löst das Event <see cref="BeforeAdjustColumns"/> aus.
        /// </summary>
        /// <param name="e"></param>
        public void OnBeforeAdjustColumns(EventArgs e) {
            BeforeAdjustColumns?.Invoke(this, e);
        }

        /// <summary>
        /// Diese Methode löst das Event <see cref="AfterAdjustColumns"/> aus.
        /// </summary>
        /// <param name="e"></param>
        public void OnAfterAdjustColumns(EventArgs e) {
            AfterAdjustColumns?.Invoke(this, e);
        }

        /// <summary>
        /// Disposes the built container and drops references so later access finds null fields; the
        /// behavior objects and cached dictionaries are left untouched.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                GridControl = null;
                if (context != null)
                    ((IDisposable)context).Dispose();
                context = null;
                containerBuilder = null;

                columnCaption = null;
                manager = null;
                executor = null;
                repositoryItemAdapter = null;
                factory = null;

                registerGroupImage = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Diese Methode füht ein Refresh der Column Collection aus.
        /// </summary>
        public void AdjustColumns() {
            OnBeforeAdjustColumns(EventArgs.Empty);
            try {
                if (GridControl != null) {
                    // Sets the text shown by the wait view while the columns are being configured.
                    WaitController.Description = "Konfiguriere Spalten";

                    if (registerGroupImage == null)
                        registerGroupImage = new RegisterGroupImage(GroupRowImageHelper, RepositoryItemAdapter);

                    // Configure runs on every GridView on every call, while the expensive steps
                    // below run only for views that are new or whose columns changed since they
                    // were last cached.
                    foreach (ColumnView view in GridControl.ViewCollection) {
                        var gridView = view as GridView;
                        if (gridView != null)
                            this.Configure(gridView);

                        if (HasViewChangedColumns(view)) {
                            // The old entry is removed first because AddViewColumnsToCache uses
                            // Dictionary.Add, which throws on an existing key.
                            RemoveViewColumnsFromCache(view);

                            if (gridView != null)
                                RegisterEvents(gridView);

                            // Caching after ConfigureColumns stores the column set left once
                            // hidden columns are removed, so the next call compares against that
                            // final set.
                            ConfigureColumns(view);

                            if (gridView != null)
                                registerGroupImage.Add(gridView);

                            AddViewColumnsToCache(view);
                        }
                    }
                }
            }
            finally {
                OnAfterAdjustColumns(EventArgs.Empty);
            }
        }

        private void AddViewColumnsToCache(ColumnView view) {
            int viewKey = view.GetHashCode();
            int[] fields = GetColumnFields(view);

            dictViewColumsCache.Add(viewKey, fields);
        }

        /// <summary>
        /// The array has one hash per column, in column order; ExistViewColumnsInColumnFields only
        /// tests membership, so the order has no effect.
        /// </summary>
        private int[] GetColumnFields(ColumnView view) {
            var fields = new int[view.Columns.Count];

            for (int i = 0; i < view.Columns.Count; i++)
                fields[i] = view.Columns[i].GetHashCode();

            return fields;
        }

        private void RemoveViewColumnsFromCache(ColumnView view) {
            int key = view.GetHashCode();
            dictViewColumsCache.Remove(key);
        }

        /// <summary>
        /// Returns <c>true</c> when the view has not been configured before or when
        /// its column schema has changed since the last configuration.
        /// </summary>
        private bool HasViewChangedColumns(ColumnView view) {
            int viewKey = view.GetHashCode();

            if (!dictViewColumsCache.TryGetValue(viewKey, out var cachedFields))
                return true; // Not yet configured

            return !ExistViewColumnsInColumnFields(view, cachedFields);
        }

        private bool ExistViewColumnsInColumnFields(ColumnView view, int[] columnFields) {
            foreach (GridColumn column in view.Columns) {
                if (!columnFields.Contains(column.GetHashCode()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Row auto height set here is what later makes ConfigureColumns align cells to the top.
        /// </summary>
        private void Configure(GridView view) {
            view.OptionsView.RowAutoHeight = true;
            view.OptionsLayout.StoreFormatRules = true;
        }

        public GridViewMultiSelectCommitByClickInitializer GridViewMultiSelectCommitByClick { get; private set; }

        public event Action<GridView> RegisterEventsForView;

        /// <summary>
        /// Both the GridView and its GridControl are subscribed to; RegisterEventsForView runs
        /// last, so its handlers see the shared behaviors already attached.
        /// </summary>
        private void RegisterEvents(GridView view) {
            gridViewIgnoreEmptySpaceClick.Subscribe(view);
            gridViewRightMousePassThrough.Subscribe(view);
            gridViewRepositoryItemExecute.Subscribe(view);
            gridViewRepositoryItemsLaden.Subscribe(view);
            gridViewTextEditLength.Subscribe(view);
            gridViewAutoHeightInitializer.Subscribe(view);
            gridViewExecutorCursor.Subscribe(view);
            gridViewRepositoryItemsConfigurator.Subscribe(view);
            gridViewColumnsPrintable.Subscribe(view);
            gridViewMemoRepositoryItem.Subscribe(view);
            gridViewRepositoryItemMoveNextByReturn.Subscribe(view);
            gridViewRaisePropertyChangedForNewRows.Subscribe(view);
            gridViewAdjustColumnsAfterRestoreLayout.Subscribe(view);
            gridViewGroupIntervalContextMenu.Subscribe(view);
            GridViewMultiSelectCommitByClick.Subscribe(view);
            gridViewInsertDefaultValueByKeyShortcut.Subscribe(view.GridControl);

            RegisterEventsForView?.Invoke(view);
        }

        /// <summary>
        /// The data source is read once per view and reused for the read-only and multiline checks
        /// of each column.
        /// </summary>
        private void ConfigureColumns(ColumnView view) {
            var dataSource = GetViewDataSource(view);
            for (int i = 0; i < view.Columns.Count; i++) {
                GridColumn column = view.Columns[i];

                // Removing a column at i shifts the next one into slot i, so i is decreased to
                // revisit it; with columns [A, Hidden, B], B moves to slot 1 and is still
                // processed.
                if (view.OptionsBehavior.AutoPopulateColumns && Manager.IsHidden(column.FieldName)) {
                    view.Columns.RemoveAt(i);
                    --i;
                    continue;
                }

                PrepareColumn?.Invoke(column);

                // A null data source makes the column not forced read-only; IsMultiLine handles
                // null by itself.
                bool isReadOnly = dataSource != null && IsReadOnlyColumn(dataSource, column.FieldName);
                bool isMultiline = IsMultiLine(dataSource, column);
                // Only columns without an editor get a repository item, so an editor set in the
                // designer or in PrepareColumn is kept.
                if (column.ColumnEdit == null)
                    AddRepositoryItem(column);

                // Runs after AddRepositoryItem so a search look-up editor assigned there also gets
                // copy and paste support.
                AddCopyAndPasteToSearchLookUp(column);
                SetColumn(column, isReadOnly, isMultiline);

                var gridView = view as GridView;
                if (gridView != null) {
                    if (gridView.OptionsView.RowAutoHeight) {
                        SetVAlignToTop(column);
                    }

                    if (!gridView.OptionsView.ColumnAutoWidth && SetColumnDefaultWidth) {
                        SetDefaultWidth(gridView, column);
                    }
                }

                CustomConfigureColumn?.Invoke(column);
            }
        }

        private void AddCopyAndPasteToSearchLookUp(GridColumn gridColumn) {
            if (gridColumn.ColumnEdit is RepositoryItemSearchLookUpEdit searchLookUpEdit)
                new CopyAndPasteIntoSearchLookUpEdit(searchLookUpEdit);
        }

        /// <summary>
        /// Applies only to DataView sources, and only when the DataColumn's Caption is non-empty
        /// and differs from its ColumnName; for example, a column named OrderId with caption Order
        /// number yields Order number, while an untouched caption equal to the name is ignored.
        /// </summary>
        private void CorrectCaption(GridColumn gridColumn) {
            var dataSource = GetViewDataSource(gridColumn.View);
            if (dataSource is DataView dataView && ExistColumnInDataSource(dataSource, gridColumn.FieldName)) {
                string dataSourceCaption = DataSourceManager.GetValueFromColumn<string>(dataView, gridColumn.FieldName, column => column.Caption);
                string dataSourceColumnName = DataSourceManager.GetValueFromColumn<string>(dataView, gridColumn.FieldName, column => column.ColumnName);

                if (!string.IsNullOrEmpty(dataSourceCaption) && dataSourceCaption != dataSourceColumnName)
                    gridColumn.Caption = dataSourceCaption;
            }
        }

        /// <summary>
        /// Erlaubt das konfigurieren von Column.
        /// </summary>
        public event Action<GridColumn> CustomConfigureColumn;

        public event Action<GridColumn> PrepareColumn;

        private void SetDefaultWidth(GridView view, GridColumn gridColumn) {
            // Look-up editors get a fixed width of 120; every other column gets the manager's
            // default width for its data type.
            gridColumn.Width = gridColumn.ColumnEdit is RepositoryItemLookUpEditBase ? 120 : Manager.GetDefaultColumnWidth(gridColumn.ColumnType);
        }

        private void SetVAlignToTop(GridColumn gridColumn) {
            // sets VAlignToTop style 
            gridColumn.AppearanceCell.TextOptions.VAlignment = VertAlignment.Top;
            SetVAlignmentForCheckEdit(gridColumn);
        }

        private void SetVAlignmentForCheckEdit(GridColumn gridColumn) {
            // ColumnEdit is checked first; RealColumnEdit covers columns without an explicit
            // editor that use the grid's default one.
            if ((gridColumn.ColumnEdit ?? gridColumn.RealColumnEdit) is RepositoryItemCheckEdit checkEdit) {
                checkEdit.GlyphVAlignment = VertAlignment.Top;
                checkEdit.GlyphVerticalAlignment = VertAlignment.Top;
            }
        }

        /// <summary>
        /// A string column is multiline when its maximum length is unlimited (-1) or at least
        /// Int32.MaxValue / 2. A null data source gives -1 and so multiline, a missing field gives
        /// 0 and so a single line, and a StringLength(50) field gives 50 and so a single line.
        /// </summary>
        private bool IsMultiLine(object dataSource, GridColumn gridColumn) {
            if (!IsText(gridColumn.ColumnType) && !IsText(gridColumn.UnboundDataType))
                return false;
            int maxLength = dataSource != null ? GetMaxLength(dataSource, gridColumn.FieldName) : -1;
            return maxLength == -1 || maxLength >= Int32.MaxValue / 2;
        }

        private static bool IsText(Type type) {
            return type == typeof(string);
        }

        /// <summary>
        /// DataView sources use DataColumn.ReadOnly; other enumerable sources use a
        /// ReadOnlyAttribute on the property; anything else is editable.
        /// </summary>
        private bool IsReadOnlyColumn(object dataSource, string fieldName) {
            if (!ExistColumnInDataSource(dataSource, fieldName))
                return false;

            if (dataSource is DataView dataView)
                return DataSourceManager.GetValueFromColumn<bool>(dataView, fieldName, column => column.ReadOnly);

            if (dataSource is IEnumerable enumerable)
                return DataSourceManager.GetValueFromAttribute<ReadOnlyAttribute, bool>(enumerable, fieldName, a => a.IsReadOnly);

            return false;
        }

        private int GetMaxLength(object dataSource, string fieldName) {
            if (!ExistColumnInDataSource(dataSource, fieldName))
                return 0;

            if (dataSource is DataView dataView)
                return GetMaxLengthFromColumn(fieldName, dataView);


            if (dataSource is IEnumerable enumerable)
                return GetMaxLengthFromAttribute(enumerable, fieldName);

            return 0;
        }

        /// <summary>
        /// Without a StringLengthAttribute the result is -1, which is then raised to Int32.MaxValue
        /// for string properties, so IsMultiLine treats unannotated string properties as multiline.
        /// </summary>
        private int GetMaxLengthFromAttribute(IEnumerable dataSource, string fieldName) {
            int maxLenth = DataSourceManager.GetValueFromAttribute<StringLengthAttribute, int?>(dataSource, fieldName, a => a.MaximumLength) ?? -1;
            if (maxLenth == -1 && DataSourceManager.GetPropertyInfo(dataSource, fieldName)?.PropertyType == typeof(String))
                maxLenth = Int32.MaxValue;
            return maxLenth;
        }

        private int GetMaxLengthFromColumn(string fieldName, DataView dataView) {
            // A missing DataColumn yields 0; an existing column without a limit reports the
            // DataColumn default of -1.
            return dataView.Table.Columns[fieldName]?.MaxLength ?? 0;
        }

        /// <summary>
        /// Two passes are used so that every editor filter is reset before any new filter is set,
        /// which keeps a reset for one view from clearing a filter already set for another view
        /// with the same editor name. GetGridColumnsByView is a lazy iterator, so the column lists
        /// are built again in the second pass. A null editorName covers all editors.
        /// </summary>
        public void SetLoaderFilter(string editorName=null) {
            var columnViewGridColumns = GetGridColumnsByView(editorName);
            foreach (var (gridColumns, _) in columnViewGridColumns)
                ResetEditors(gridColumns);

            foreach (var (gridColumns, columnView) in columnViewGridColumns)
                SetFilterForGridColumns(gridColumns, columnView);
        }

        private void ResetEditors(List<GridColumn> columns) {
            foreach (var editorName in GetEditorNamesOfColumns(columns))
                ResetFilterFor(editorName);
        }

        /// <summary>
        /// Invalidates the loader's model before resetting the filter, so the next load does not
        /// reuse the old data.
        /// </summary>
        private void ResetEditor(String editorName) {
            Invalidate(editorName);
            ResetFilterFor(editorName);
        }

        private IEnumerable<(List<GridColumn> gridColumns, ColumnView columnView)> GetGridColumnsByView(string editorName = null) {
            foreach (ColumnView view in GridControl.ViewCollection) {
                List<GridColumn> gridColumns = CreateListForAdapterGridColumns(view, editorName);
                yield return (gridColumns, view);
            }
        }

        /// <summary>
        /// Falls back to the view's Tag when no DataSource is set, and to the raw object when no
        /// DataView or source can be derived from it.
        /// </summary>
        private object GetDataSourceFrom(ColumnView view) {
            var dataSource = view.DataSource ?? view.Tag;
            var (source, dataMember) = GetSource(dataSource);
            return DataSourceManager.GetDataViewOrSource(source, dataMember) ?? dataSource;
        }

        private bool ExistNewRowIn(ColumnView columnView) {
            if (!(columnView is GridView gridView))
                return false;
            return gridView.OptionsView.NewItemRowPosition != NewItemRowPosition.None;
        }

        private void SetFilterForGridColumns(List<GridColumn> listColumns, ColumnView view) {
            object dataSource = GetDataSourceFrom(view);
            // A default row is only built for GridViews that show a new-item row, so that
            // SetFilter can also filter for a row that is being entered.
            object defaultRow = ExistNewRowIn(view) ? GetDefaultRow(dataSource) : null;
            foreach (var gridColumn in listColumns)
                RepositoryItemAdapter.SetFilter(gridColumn.ColumnEdit.Name, dataSource, gridColumn.FieldName, defaultRow);
        }

        /// <summary>
        /// A DataView source yields DataTable.NewRow, a detached row with column defaults.
        /// Otherwise a public Manager property with a CreateNew method is looked up by reflection,
        /// and GetDefaultRowFromDataSource is used last.
        /// </summary>
        private object GetDefaultRow(object dataSource) {
            var dataSourceManager = DataSourceManager.GetDataViewOrSource(dataSource, null);
            if (dataSourceManager == null)
                return null;

            if (dataSourceManager is DataView view)
                return view.Table.NewRow();

            var masterManagerProperty = GetPropertyValue(dataSource, "Manager");
            if (masterManagerProperty != null) {
                var methodValue = GetMethodValue(masterManagerProperty, "CreateNew");
                if (methodValue != null)
                    return methodValue;
            }

            return GetDefaultRowFromDataSource?.Invoke(dataSource);
        }

        private object GetPropertyValue(object dataSource, string fieldName) {
            PropertyInfo propInfo = dataSource.GetType().GetProperty(fieldName);
            return propInfo?.GetValue(dataSource, null);
        }

        private object GetMethodValue(object dataSource, string fieldName) {
            if (dataSource == null)
                return null;

            MethodInfo methodInfo = dataSource.GetType().GetMethod(fieldName);
            return methodInfo.Invoke(dataSource, null);
        }

        private IEnumerable<string> GetEditorNamesOfColumns(List<GridColumn> listColumns) {
            // Distinct keeps an editor shared by several columns from being reset more than once.
            return listColumns.Select(column => column.ColumnEdit.Name).Distinct();
        }

        private void ResetFilterFor(string editorName) {
            RepositoryItemAdapter.ResetFilterFor(editorName);
        }

        private void Invalidate(string editorName) {
            var loader = RepositoryItemAdapter.GetLoader(editorName);
            loader.Model.Invalidate();
        }

        /// <summary>
        /// Keeps columns that have an editor, whose editor name matches when a name is given, and
        /// for which the adapter has an initializer.
        /// </summary>
        private List<GridColumn> CreateListForAdapterGridColumns(ColumnView view, string editorName = null) {
            var result = new List<GridColumn>();
            for (int i = 0; i < view.Columns.Count; i++) {
                GridColumn column = view.Columns[i];
                if (column.ColumnEdit != null) {
                    if (editorName == null || column.ColumnEdit.Name == editorName) {
                        bool existInitializer = RepositoryItemAdapter.ExistInitializer(column.ColumnEdit);
                        if (existInitializer) {
                            result.Add(column);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike GetDataSourceFrom, this does not fall back to the view's Tag.
        /// </summary>
        private object GetViewDataSource(BaseView view) {
            var (source, dataMember) = GetSource(view.DataSource);
            return DataSourceManager.GetDataViewOrSource(source, dataMember) ?? view.DataSource;
        }

        /// <summary>
        /// A BindingSource is unwrapped into its inner DataSource and DataMember; any other object
        /// is returned as-is with an empty data member.
        /// </summary>
        private (object Source, string DataMember) GetSource(object source) {
            var bindingSource = source as BindingSource;
            string dataMember = "";

            if (bindingSource != null) {
                dataMember = bindingSource.DataMember;
                source = bindingSource.DataSource;
            }

            return (source, dataMember);
        }

        /// <summary>
        /// Uses the owner editor's current value, so the item must be attached to an editor.
        /// </summary>
        public void SetAppearance(RepositoryItem item) {
            RepositoryItemAdapter.GetConfigurator(item.Name).SetAppearanceByValue(item, item.Appearance, item.OwnerEdit.EditValue);
        }

        /// <summary>
        /// Loads only when the loader's model is a FilterModel with an active filter; the wait
        /// cursor is restored in finally even if loading throws.
        /// </summary>
        public void LoadDataWithFilter(string itemName) {
            if (RepositoryItemAdapter.GetLoader(itemName).Model is FilterModel filterModel && filterModel.ActiveFilter) {
                Cursor cur = Cursor.Current;
                try {
                    Cursor.Current = Cursors.WaitCursor;
                    filterModel.Load(true);
                }
                finally {
                    Cursor.Current = cur;
                }
            }
        }

        public void LoadAllData(string itemName) => LoadAllData(RepositoryItemAdapter, itemName);

        /// <summary>
        /// With an idFilter and a FilterModel, the model is invalidated, the ID is added to its
        /// query builder and a filtered load runs, after which the method returns early; the
        /// finally block still restores the cursor. In every other case the whole model is loaded.
        /// </summary>
        public static void LoadAllData(IRepositoryItemAdapter adapter, string itemName, string idFilter = null) {
            var loader = adapter.GetLoader(itemName);

            Cursor cur = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;

                if (idFilter != null) {
                    if (loader.Model is FilterModel filterModel) {
                        filterModel.Invalidate();
                        filterModel.QueryBuilder.IDFilter.Add(idFilter);
                        filterModel.Load(true);
                        return;
                    }
                }

                loader.Model.Load();
            }
            finally {
                Cursor.Current = cur;
            }
        }

        /// <summary>
        /// The caption is set first; the type passed to SetColumnFormat may be the nullable form
        /// worked out by GetColumnType.
        /// </summary>
        private void SetColumn(GridColumn gridColumn, bool forceReadOnly, bool isMultiLine) {
            SetColumnCaption(gridColumn);

            if (forceReadOnly || IsColumnReadOnly(gridColumn))
                Manager.SetColumnReadOnly(gridColumn, true);

            var columnType = GetColumnType(gridColumn);

            Manager.SetColumnFormat(gridColumn, columnType, isMultiLine);
        }

        /// <summary>
        /// The checks run in order: an unbound type wins, DataSet and DataTable sources keep the
        /// column type, and a DataView makes the type nullable when its DataColumn allows DBNull.
        /// Any other source uses the reflected property type. For example, an int DataColumn with
        /// AllowDBNull true gives int?.
        /// </summary>
        private Type GetColumnType(GridColumn gridColumn) {
            if (gridColumn.UnboundDataType != typeof(void))
                return gridColumn.UnboundDataType;

            var defaultType = gridColumn.ColumnType;

            var view = gridColumn.View;
            var dataSource = GetDataSourceFrom(view);
            if (dataSource == null)
                return defaultType;

            if (dataSource is DataSet)
                return defaultType;
            
            if (dataSource is DataView dataView) {
                bool isNullable = dataView.Table.Columns[gridColumn.FieldName]?.AllowDBNull ?? false;
                return isNullable ? MakeNullable(defaultType) : defaultType;
            }

            if (dataSource is DataTable)
                return defaultType;

            PropertyInfo fieldInfo = DataSourceManager.GetFieldProperty(dataSource, gridColumn.FieldName);
            if (fieldInfo == null)
                return defaultType;

            return fieldInfo.PropertyType;
        }

        /// <summary>
        /// Only non-nullable value types are wrapped: int becomes int?, while int? and string are
        /// returned unchanged.
        /// </summary>
        private Type MakeNullable(Type type) {
            if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                return typeof(Nullable<>).MakeGenericType(type);
            return type;
        }

        /// <summary>
        /// Es erfolgt die automatische Übernahme der Column Caption
        /// im Zusammenarbeit mit der Annotation DisplayAttribute
        /// </summary>
        /// <param name="gridColumn"></param>
        public void SetColumnCaption(GridColumn gridColumn) {
            CorrectCaption(gridColumn);

            if (ColumnHasNoDisplayAttribute(gridColumn))
                gridColumn.Caption = ColumnCaption.GetCaptionFor(gridColumn);
        }

        private bool IsColumnReadOnly(GridColumn gridColumn) {
            return gridColumn.ReadOnly;
        }

        /// <summary>
        /// Checks the column's annotation attributes first, then a DisplayAttribute on the entity
        /// property, then a DisplayNameAttribute, and returns true only when none of them is
        /// present.
        /// </summary>
        private bool ColumnHasNoDisplayAttribute(GridColumn gridColumn) {
            // User setzt Column.Caption
            bool hasDisplayAttribute = gridColumn.ColumnAnnotationAttributes?.HasDisplayAttribute ?? false;
            if (!hasDisplayAttribute) {
                // PropertyCaption im Entity
                var dataSource = gridColumn.View.DataSource as IEnumerable;
                if (dataSource != null) {
                    string fieldName = gridColumn.FieldName;
                    hasDisplayAttribute = DataSourceManager.GetValueFromAttribute<DisplayAttribute, bool>(dataSource, fieldName, a => true);
                    if (!hasDisplayAttribute)
                        // PropertyDisplayName im Entity
                        hasDisplayAttribute = DataSourceManager.GetValueFromAttribute<DisplayNameAttribute, bool>(dataSource, fieldName, a => true);
                }
            }

            return !hasDisplayAttribute;
        }

        /// <summary>
        /// The field name passed as foreignKey is the one after any ForeignKeyColumnNames mapping.
        /// </summary>
        private void OnAddedRepositoryItem(RepositoryItem item, String foreignKey) {
            if (AddedRepositoryItem != null) {
                RepositoryInfoArgs args = new RepositoryInfoArgs(item, foreignKey);
                AddedRepositoryItem(this, args);
            }
        }

        /// <summary>
        /// A field missing from ForeignKeyColumnNames maps to itself.
        /// </summary>
        public string GetFieldNameFor(GridColumn gridColumn) {
            string fieldName = gridColumn.FieldName;
            return !ForeignKeyColumnNames.ContainsKey(fieldName) ? fieldName : ForeignKeyColumnNames[fieldName];
        }

        /// <summary>
        /// Richtet die RepositoryItems ein. Dabei wird sich nicht um doppelte Vorkommnisse von Repository gekümmert.
        /// Der Name wird nach dem FKey vergeben: fkTestSomethingId ergibt TestSomethingId und sucht den passenden PropertyName unter IRepositoryItemFactory.GetInstance() -> PropertyName = TestSomethingService
        /// </summary>
        /// <param name="gridColumn"></param>
        private void AddRepositoryItem(GridColumn gridColumn) {
            string fieldName = GetFieldNameFor(gridColumn);
            RepositoryItem repositoryItem = GetRepositoryItem(fieldName);

            if (repositoryItem != null) {
                AdjustRepositoryItem(repositoryItem, gridColumn: gridColumn);
                gridColumn.ColumnEdit = repositoryItem;
                OnAddedRepositoryItem(repositoryItem, fieldName);
            }
        }

        /// <summary>
        /// The read-only state comes from the argument, else from the column, else false. A
        /// read-only button editor keeps its column editable, hides its text editor unless that is
        /// already disabled, and hides its first button, which must exist. Look-up editors hide
        /// their text editor when read-only and use the standard editor otherwise.
        /// </summary>
        private void AdjustRepositoryItem(RepositoryItem item, bool? readOnly = null, GridColumn gridColumn = null) {
            if (!readOnly.HasValue)
                readOnly = gridColumn?.ReadOnly ?? false;

            if (item is RepositoryItemButtonEdit buttonEdit && readOnly.Value) {
                if (gridColumn != null)
                    gridColumn.OptionsColumn.AllowEdit = true;

                if (buttonEdit.TextEditStyle != TextEditStyles.DisableTextEditor)
                    buttonEdit.TextEditStyle = TextEditStyles.HideTextEditor;

                buttonEdit.Buttons[0].Visible = false;
            }

            if (item is RepositoryItemLookUpEditBase lookUpEdit)
                lookUpEdit.TextEditStyle = readOnly.Value ? TextEditStyles.HideTextEditor : TextEditStyles.Standard;
        }

        /// <summary>
        /// Returns null for any table name other than Farbe (case-insensitive); for that name it
        /// returns the grid's item with that name or a new color editor.
        /// </summary>
        private RepositoryItem GetFarbeItem(String tableName) {
            if (String.Compare(tableName, "Farbe", true) != 0)
                return null;

            RepositoryItem result = GridControl.RepositoryItems[tableName];

            if (result == null && String.Compare(tableName, "Farbe", true) == 0)
                result = CreateColorRepositoryItem();

            return result;
        }

        /// <summary>
        /// The table name is derived first to catch the color case. Otherwise an item already on
        /// the grid under the resolve name is reused, and only when none exists does the factory
        /// create one, which ForeignKeyRepositoryInit then registers on the grid. A later call with
        /// the same name therefore finds that item instead of creating another. The result is null
        /// when the factory returns null.
        /// </summary>
        public RepositoryItem GetRepositoryItem(String fieldName) {
            string tableName = EditorName.CreateTableNameFrom(fieldName, TablePrefix, GetTableName);
            var result = GetFarbeItem(tableName);

            if (result == null) {
                var repoName = GetResolveName(fieldName, tableName);
                result = GridControl.RepositoryItems[repoName];
                if (result == null) {
                    result = Factory.CreateRepositoryItem(repoName, fieldName);
                    if (result != null) {
                        ForeignKeyRepositoryInit(repoName, result);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the resolve name when the factory can resolve it, else the table name.
        /// </summary>
        private string GetResolveName(String fieldName, String tableName)
        {
            string result = EditorName.CreateResolveNameFrom(fieldName, TablePrefix);
            if (!Factory.CanResolveName(result))
                result = tableName;
            return result;
        }

        /// <summary>
        /// Unlike GetResolveName, this uses the literal GB prefix instead of TablePrefix, and its
        /// fallback name is derived from the resolve name instead of through GetTableName.
        /// </summary>
        public static string GetRepositoryItemName(string fieldName, IRepositoryItemFactory repositoryItemFactory)
        {
            string result = EditorName.CreateResolveNameFrom(fieldName, "GB");
            if (!repositoryItemFactory.CanResolveName(result))
                result = EditorName.GetTableNameFromResolveName(result);
            return result;
        }

        /// <summary>
        /// Colors are stored as integers, and the display text is blanked so the cell shows only
        /// the color.
        /// </summary>
        private RepositoryItem CreateColorRepositoryItem() {
            var item = new RepositoryItemColorEdit {
                StoreColorAsInteger = true,
                ColorAlignment = HorzAlignment.Center
            };
            item.CustomDisplayText += (_, e) => e.DisplayText = string.Empty;
            return item;
        }

        /// <summary>
        /// The name is set in RegisterForExecute before the item is added to the grid's repository
        /// items and initialized under that name.
        /// </summary>
        private void ForeignKeyRepositoryInit(String repoName, RepositoryItem item) {
            RegisterForExecute(repoName, item);
            RegisterForReload(repoName, item);
            GridControl.RepositoryItems.Add(item);
            RepositoryItemAdapter.Initialize(item, repoName, null);
        }

        /// <summary>
        /// The handler captures repoName, and each time the popup opens it reattaches F5 reload
        /// handlers to the popup's grid view and find editor.
        /// </summary>
        private void RegisterForReload(string repoName, RepositoryItem item) {
            void LookUpEdit_BeforePopup(object sender, EventArgs e) {
                if (!(sender is GridLookUpEditBase view))
                    return;

                ReloadByF5IfGridViewHasFocus(repoName, view);
                ReloadByF5IfFindEditHasFocus(repoName, view);
            }

            if (item is RepositoryItemGridLookUpEditBase gridLookUpEditBaseItem) {
                gridLookUpEditBaseItem.BeforePopup -= LookUpEdit_BeforePopup;
                gridLookUpEditBaseItem.BeforePopup += LookUpEdit_BeforePopup;
            }
        }

        /// <summary>
        /// Any earlier handler stored for the view is detached and removed before the new one is
        /// added, so repeated popups leave one handler per view.
        /// </summary>
        private void ReloadByF5IfGridViewHasFocus(string repoName, GridLookUpEditBase editBase) {
            void GridView_KeyDown(object sender, KeyEventArgs e) {
                ReloadByF5Key(repoName, e.KeyCode);
            }

            var view = editBase.Properties.View;
            if (viewReloadHandlers.TryGetValue(view, out var oldHandler)) {
                view.KeyDown -= oldHandler;
                viewReloadHandlers.Remove(view);
            }
            KeyEventHandler handler = GridView_KeyDown;
            viewReloadHandlers.Add(view, handler);
            view.KeyDown += handler;
        }

        private void ReloadByF5IfFindEditHasFocus(string repoName, GridLookUpEditBase editBase) {
            void FindEdit_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
                ReloadByF5Key(repoName, e.KeyCode);
            }

            // The cast requires a search look-up popup form and throws InvalidCastException for
            // other popup types.
            var popupForm = (PopupSearchLookUpEditForm)editBase.GetPopupEditForm();
            var findEdit = (Control)gridPopupFormController.GetFindEdit(popupForm);
            
            if (findEditReloadHandlers.TryGetValue(findEdit, out var oldHandler)) {
                findEdit.PreviewKeyDown -= oldHandler;
                findEditReloadHandlers.Remove(findEdit);
            }
            PreviewKeyDownEventHandler handler = FindEdit_PreviewKeyDown;
            findEditReloadHandlers.Add(findEdit, handler);
            findEdit.PreviewKeyDown += handler;
        }

        private void ReloadByF5Key(string repoName, Keys key) {
            if (key == Keys.F5)
                Reload(repoName);
        }

        /// <summary>
        /// The timestamp is set before the full reload of that repository item's data.
        /// </summary>
        private void Reload(string repoName) {
            DataLoadTimestamp.SetTimestamp(repoName);
            this.LoadAllData(repoName);
        }

        /// <remarks> 
        /// <para>Registriert das Event zum ausführen des <see cref="RepositoryItem"/>.</para>
        /// <para>Repository Item muss einen Namen haben, da dieser für die ausführung benutzt wird.</para>
        /// </remarks>
        /// <param name="item"></param>
        public void RegisterForExecute(String repoName, RepositoryItem item) {
            item.DoubleClick += new EventHandler(item_DoubleClick);
            item.Name = repoName;
        }

        /// <summary>
        /// Acts only on a left-button double-click when an executor exists; the check uses the name
        /// with GB replaced by #, while Execute gets the unchanged name and the editor's value. The
        /// event arguments must be MouseEventArgs, or the cast throws.
        /// </summary>
        private void item_DoubleClick(object sender, EventArgs e) {
            if (((MouseEventArgs)e).Button == MouseButtons.Left && Executor != null) {
                BaseEdit editor = (BaseEdit)sender;
                RepositoryItem repository = editor.Properties;
                if (Executor.CanExecute(repository.Name.Replace("GB", "#")))
                    Executor.Execute(repository.Name, editor.EditValue);
            }
        }

        /// <summary>
        /// Wraps the policy in a default policy manager and stores it for the view through
        /// SetPolicyManager.
        /// </summary>
        public GridViewPolicyInitializer SetPolicy(GridView view, IPolicy policy) {
            var policyManager = new Security.DefaultPolicyManager(policy);
            return SetPolicyManager(view, policyManager);
        }

        public GridViewPolicyInitializer SetPolicyManager(GridView view, IPolicyManager policyManager) {
            dictViewPolicyManager[view] = policyManager;

            return new GridViewPolicyInitializer(view, policyManager);
        }

        /// <summary>
        /// Returns null for a view that never had a policy manager set.
        /// </summary>
        public IPolicyManager GetByView(GridView view) {
            if (!dictViewPolicyManager.ContainsKey(view))
                return null;
            return dictViewPolicyManager[view];
        }

        /// <summary>
        /// When the flag is false, every field counts as present without any lookup; only when it
        /// is true is the data source asked.
        /// </summary>
        private bool ExistColumnInDataSource(object dataSource, string fieldName) {
            if (!AllowColumsWithoutCorrespondingDataTableFields)
                return true;
            return DataSourceManager.ExistColumnInDataSource(fieldName, dataSource);
        }
    }
}

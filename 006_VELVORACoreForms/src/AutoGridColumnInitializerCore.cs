/*
 * Keeps a DevExpress grid's columns and lookup data in step with its data source. Data source
 * changes are seen through the grid's DataSourceChanged event and, when the data source at
 * assignment time is a BindingSource, through that source too. Each change hashes the effective
 * data source: zero means there is none and is ignored. A new hash rebuilds the columns; the same
 * hash only reloads the lookup data. The component disposes itself when the grid is disposed. In
 * the designer no manager is created, and the GridControl property only stores its value.
 */
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Views;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace VELVORA.Core.Forms
{
    public class AutoGridColumnInitializerCore : Component
    {
        [DefaultValue(true)]
        public bool ActiveLoaderFilter { get; set; } = true;

        private bool firstInit = true;

        public AutoGridColumnInitializerCore()
        {
            // In the designer the manager stays null, so only the GridControl property may be used
            // there.
            if (System.Windows.Forms.Designer.DesignMode)
                return;

            autoGridColumnManager = new AutoGridColumnManager();
        }

        public event EventHandler BeforeLoad;
        public event EventHandler AfterLoad;

        protected readonly AutoGridColumnManager autoGridColumnManager;

        [Browsable(false)]
        public AutoGridColumnManager AutoGridColumnManager
        {
            get { return autoGridColumnManager; }
        }

        [DefaultValue(null)]
        public string[] ColumnNamesToAdd { get; set; }
        [DefaultValue(null)]
        public string[] ColumnNamesToRemove { get; set; }

        private int lastDataSourceHashCode;

        private GridControl designerGridControl;

        [DefaultValue(null)]
        public GridControl GridControl
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                    return designerGridControl;

                return autoGridColumnManager.GridControl;
            }
            set
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    designerGridControl = value;
                    return;
                }

                // Handlers are detached from the previous grid and its BindingSource so they no
                // longer trigger reloads for this component.
                if (autoGridColumnManager.GridControl != null)
                {
                    autoGridColumnManager.GridControl.DataSourceChanged -= gridControl_DataSourceChanged;
                    var bindingSource = autoGridColumnManager.GridControl.DataSource as BindingSource;
                    if (bindingSource != null)
                        bindingSource.DataSourceChanged -= bindingSource_DataSourceChanged;

                    UnsubscribeDispose();
                }

                autoGridColumnManager.GridControl = value;

                if (autoGridColumnManager.GridControl != null)
                {
                    autoGridColumnManager.GridControl.DataSourceChanged += gridControl_DataSourceChanged;
                    var bindingSource = autoGridColumnManager.GridControl.DataSource as BindingSource;
                    // Only the BindingSource present at assignment time is watched directly; later
                    // data source replacements still arrive through the grid's own event.
                    if (bindingSource != null)
                        bindingSource.DataSourceChanged += bindingSource_DataSourceChanged;


                    // Disposing this component removes its Disposed handler from the grid.
                    Disposed += (_, __) => { UnsubscribeDispose(); };
                    SubscribeDispose();
                }
            }
        }

        private void SubscribeDispose()
        {
            // Removing the handler first keeps a single Disposed handler even when this is called
            // more than once.
            UnsubscribeDispose();
            if (autoGridColumnManager.GridControl != null)
            {
                autoGridColumnManager.GridControl.Disposed += GridControl_Disposed;
            }
        }

        private void UnsubscribeDispose()
        {
            if (autoGridColumnManager.GridControl != null)
            {
                autoGridColumnManager.GridControl.Disposed -= GridControl_Disposed;
            }
        }

        private void GridControl_Disposed(object sender, EventArgs e)
        {
            // Disposing the grid disposes this component, which in turn disposes the column
            // manager.
            Dispose();
        }

        private void bindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            InitForDataSourceChanged();
        }

        private void gridControl_DataSourceChanged(object sender, EventArgs e)
        {
            InitForDataSourceChanged();
        }

        /// <summary>
        /// Example: the first change with a list hashing to 1234 differs from the stored 0, so
        /// columns are built and 1234 is stored. A later event with the same list only calls
        /// LoadData(false). The hash is stored after InitColumns, so if InitColumns throws, the
        /// next event tries again.
        /// </summary>
        private void InitForDataSourceChanged()
        {
            int hashCode = GridControlDataSourceHashCode();
            if (!ExistDataSource(hashCode))
                return;

            HandleDataSourceChanged(hashCode,
                () => LoadData(),
                () =>
                {
                    InitColumns();
                    lastDataSourceHashCode = hashCode;
                });
        }

        private void HandleDataSourceChanged(int hashCode, Action onDataSourceNotChanged, Action onDataSourceChanged)
        {
            if (!HasDataSourceChanged(hashCode))
            {
                onDataSourceNotChanged.Invoke();
                return;
            }

            onDataSourceChanged.Invoke();
        }

        private bool ExistDataSource(int hashCode)
        {
            // A null data source yields 0. An object whose hash code is 0 is also treated as
            // absent.
            return hashCode != 0;
        }

        private object GetDataSource()
        {
            var bindingSource = autoGridColumnManager.GridControl.DataSource as BindingSource;
            // A BindingSource wrapping a list is looked through, so swapping the list inside it
            // counts as a change. Otherwise the grid's DataSource itself is hashed.
            if (bindingSource?.DataSource is System.Collections.IEnumerable)
                return bindingSource.DataSource;

            return autoGridColumnManager.GridControl.DataSource;
        }

        private bool HasDataSourceChanged(int hashCode)
        {
            return lastDataSourceHashCode != hashCode;
        }

        private int GridControlDataSourceHashCode()
        {
            return GetDataSource()?.GetHashCode() ?? 0;
        }

        protected virtual void EndInitColumns() { }

        /// <summary>
        /// EndUpdate always runs. EndInitColumns runs only when column setup finished without an
        /// exception.
        /// </summary>
        public void InitColumns()
        {
            GridControl.BeginUpdate();
            try
            {
                InitColumnsIntern();
                FirstInitCall();
            }
            finally
            {
                GridControl.EndUpdate();
            }
            EndInitColumns();
        }

        public event Action SetSettings;

        private void FirstInitCall()
        {
            // SetSettings is raised once, after the first successful column setup. Handlers added
            // later never receive it.
            if (firstInit)
            {
                SetSettings?.Invoke();
                firstInit = false;
            }
        }

        /// <summary>
        /// Removal runs before addition, so a name in both lists ends up visible: it is added to
        /// HiddenFields and then removed again.
        /// </summary>
        protected virtual void InitColumnsIntern()
        {
            if (ColumnNamesToRemove?.Length > 0)
                RemoveColumns();

            if (ColumnNamesToAdd?.Length > 0)
                AddColumns();

            autoGridColumnManager.AdjustColumns();

            LoadData(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && autoGridColumnManager != null)
            {
                autoGridColumnManager.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The finally block always raises AfterLoad, ends the grid update, refreshes the grid and
        /// hides the wait view, even when loading throws.
        /// </summary>
        public void LoadData(bool force = false)
        {
            try
            {
                WaitView.WaitController.Show("Tabelle", "Lade Spaltendaten");

                GridControl.BeginUpdate();

                // Cached repository items are dropped when any of three conditions holds: the
                // caller forces it, the global reload flag is active, or the grid's Tag is the
                // string "IsForceReloadActive".
                if (force || Data.DataLoadTimestamp.IsForceReloadActive || "IsForceReloadActive".Equals(GridControl.Tag))
                {
                    autoGridColumnManager.RepositoryItemAdapter.Invalidate();
                }

                if (ActiveLoaderFilter)
                {
                    autoGridColumnManager.SetLoaderFilter(null);
                }

                OnBeforeLoad(EventArgs.Empty);

                autoGridColumnManager.RepositoryItemAdapter.LoadData();
            }
            finally
            {
                OnAfterLoad(EventArgs.Empty);

                GridControl.EndUpdate();
                GridControl.RefreshDataSource();

                WaitView.WaitController.Hide();
            }
        }

        /// <summary>
        /// Throws InvalidCastException if the manager is not a DefaultGridColumnManager; AddColumns
        /// makes the same cast.
        /// </summary>
        private void RemoveColumns()
        {
            ((DefaultGridColumnManager)autoGridColumnManager.Manager).HiddenFields.AddRange(ColumnNamesToRemove);
        }

        private void AddColumns()
        {
            var defaultColumnManager = ((DefaultGridColumnManager)autoGridColumnManager.Manager);
            foreach (var column in ColumnNamesToAdd)
            {
                defaultColumnManager.HiddenFields.Remove(column);
            }
        }

        public void RefreshRepositoryItemFor(string resolveName)
        {
            // Only this loader's model is invalidated. Other loaders keep their cached data unless
            // a global or grid-level force reload applies.
            AutoGridColumnManager.RepositoryItemAdapter.GetLoader(resolveName).Model.Invalidate();
            LoadData(false);
        }

        public void OnBeforeLoad(EventArgs e)
        {
            BeforeLoad?.Invoke(this, e);
        }

        public void OnAfterLoad(EventArgs e)
        {
            AfterLoad?.Invoke(this, e);
        }
    }
}

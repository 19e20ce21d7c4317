/*
 * Gives pivot grid fields editors chosen by their data column names and turns left clicks on field
 * values into executor calls. InitPivotGridFields resolves one repository item per field: it
 * reuses an item of that name from the grid's collection or creates one through the factory. It
 * also subscribes to DataSourceChanged so the adapter reloads its data inside a
 * BeginUpdate/EndUpdate pair. Newly created items are registered, initialized by the adapter and
 * named, and they hook the mouse handlers. A click finds the value under the cursor, takes its
 * field editor's name as the table name, and runs the executor if it accepts the derived key name.
 */
using System;
using System.Windows.Forms;
using DevExpress.PivotGrid.DataBinding;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.Core.Forms.Initializer
{
    public class PivotGridControlColumnInitializer
    {
        private readonly IRepositoryItemAdapter repositoryItemAdapter;
        private readonly IRepositoryItemFactory repositoryItemFactory;
        private readonly IExecutor executor;
        /// <summary>
        /// This is read on each click, so the click mode can change at runtime. For any setting,
        /// only one of the two mouse handlers acts.
        /// </summary>
        private readonly Func<bool> isExecuteOnDoubleClick;

        /// <summary>
        /// Must be assigned before InitPivotGridFields, because every handler reads it.
        /// </summary>
        public PivotGridControl PivotGridControl { get; set; }


        public PivotGridControlColumnInitializer(IRepositoryItemAdapter repositoryItemAdapter, IRepositoryItemFactory repositoryItemFactory, IExecutor executor, Func<bool> isExecuteOnDoubleClick)
        {
            this.isExecuteOnDoubleClick = isExecuteOnDoubleClick;
            this.repositoryItemAdapter = repositoryItemAdapter;
            this.repositoryItemFactory = repositoryItemFactory;
            this.executor = executor;
        }

        public void InitPivotGridFields()
        {
            foreach (PivotGridField pivotGridField in PivotGridControl.Fields)
            {
                ConfigurePivotGridField(pivotGridField);
            }

            PivotGridControl.DataSourceChanged += PivotGridControl_DataSourceChanged;
        }

        private void PivotGridControl_DataSourceChanged(object sender, EventArgs e)
        {
            try
            {
                PivotGridControl.BeginUpdate();
                repositoryItemAdapter.LoadData();
            }
            finally
            {
                // EndUpdate in the finally block keeps the grid's update lock balanced even when
                // LoadData throws.
                PivotGridControl.EndUpdate();
            }
        }


        private void ConfigurePivotGridField(PivotGridField pivotGridField)
        {
            var dataSourceColumnName = GetFieldName(pivotGridField);
            var repositoryItem = GetRepositoryItem(dataSourceColumnName);
            if (repositoryItem != null)
            {
                pivotGridField.FieldEdit = repositoryItem;
            }
        }

        private RepositoryItem GetRepositoryItem(string fieldName)
        {
            // An item already in the grid's collection under this name is returned as is, without
            // being initialized again or hooking the mouse handlers.
            var repoName = AutoGridColumnManager.GetRepositoryItemName(fieldName, repositoryItemFactory);
            var repositoryItem = PivotGridControl.RepositoryItems[repoName];

            if (repositoryItem == null)
            {
                repositoryItem = repositoryItemFactory.CreateRepositoryItem(repoName, fieldName);
                if (repositoryItem != null)
                {
                    ForeignKeyRepositoryInit(repoName, repositoryItem);
                }
            }
            return repositoryItem;
        }

        private string GetFieldName(PivotGridField pivotGridField)
        {
            var dataBinding = pivotGridField.DataBinding;
            // The cast requires the field to be bound to a data source column; any other binding
            // type throws InvalidCastException.
            var column = (DataSourceColumnBindingBase)dataBinding;
            return column.ColumnName;
        }


        private void ForeignKeyRepositoryInit(string repoName, RepositoryItem item)
        {
            PivotGridControl.RepositoryItems.Add(item);
            repositoryItemAdapter.Initialize(item, repoName, null);
            // Removing each handler before adding it keeps exactly one subscription per handler,
            // even though this runs for every newly created item.
            PivotGridControl.MouseClick -= PivotGridControl_MouseClick;
            PivotGridControl.MouseClick += PivotGridControl_MouseClick;
            PivotGridControl.MouseDoubleClick -= PivotGridControl_MouseDoubleClick;
            PivotGridControl.MouseDoubleClick += PivotGridControl_MouseDoubleClick;
            // GetTableNameFromRepositoryItem later reads this name back as the table name.
            item.Name = repoName;
        }

        private void PivotGridControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (isExecuteOnDoubleClick())
            {
                ExecuteCellValue(e);
            }
        }

        private void PivotGridControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (!isExecuteOnDoubleClick())
            {
                ExecuteCellValue(e);
            }
        }

        private void ExecuteCellValue(MouseEventArgs e)
        {
            if (executor == null)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Uses the current cursor position, converted to client coordinates, rather than the
            // event's location.
            var hitInfo = GetHitInfoOfMousePosition();
            ExecuteBy(hitInfo);
        }

        private void ExecuteBy(PivotGridHitInfo hitInfo)
        {
            // Clicks that hit no field value do nothing.
            if (hitInfo.ValueInfo == null)
            {
                return;
            }

            var tableName = GetTableName(hitInfo.ValueInfo);
            ExecuteBy(hitInfo, tableName);
        }

        private string GetTableName(PivotFieldValueHitInfo valueInfo)
        {
            return GetTableNameFromRepositoryItem(valueInfo);
        }

        private string GetTableNameFromRepositoryItem(PivotFieldValueHitInfo valueInfo)
        {
            // Fields without an editor give null, which ends the click handling.
            return valueInfo.Field.FieldEdit?.Name;
        }

        private void ExecuteBy(PivotGridHitInfo hitInfo, string tableName)
        {
            if (tableName == null)
            {
                return;
            }

            var foreignKeyName = GetForeignKeyName(tableName);
            TryExecute(hitInfo, tableName, foreignKeyName);
        }

        private void TryExecute(PivotGridHitInfo hitInfo, string tableName, string foreignKeyName)
        {
            // CanExecute receives the derived key name, while Execute receives the unchanged table
            // name together with the clicked value.
            if (executor.CanExecute(foreignKeyName))
            {
                executor.Execute(tableName, hitInfo.ValueInfo.Value);
            }
        }

        private PivotGridHitInfo GetHitInfoOfMousePosition()
        {
            var clientPoint = PivotGridControl.PointToClient(Control.MousePosition);
            return PivotGridControl.CalcHitInfo(clientPoint);
        }

        private string GetForeignKeyName(string tableName)
        {
            // Every occurrence of GB is replaced; for example, ABGB becomes AB#.
            return tableName.Replace("GB", "#");
        }
    }
}

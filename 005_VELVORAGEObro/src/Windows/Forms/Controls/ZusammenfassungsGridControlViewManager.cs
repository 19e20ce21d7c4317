/*
 * Wraps a grid control taken from another provider and ties its columns, row policy, saved layout
 * settings and report output to an object's ID selections. The constructor wires the settings menu
 * and a default policy, Init adds delete and default-value features and installs the policy, and
 * InitDataBinding registers three callbacks run around each data source change. After each change
 * the foreign key column is shown or hidden and column hooks run, and after the first change only
 * the stored layout is restored. The settings name is computed lazily from the nearest GBControl
 * ancestor and may rename the grid itself.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Settings;
using ISettingItemProvider = VELVORA.Core.Contracts.Settings.ISettingItemProvider;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class ZusammenfassungsGridControlViewManager : IGridControlProvider
    {
        /// <summary>
        /// Computed on the first read of SettingsName; that computation may also rename the grid
        /// control.
        /// </summary>
        private Lazy<string> settingsName;
        private readonly IGridControlProvider gridControlProvider;
        private readonly string guid;
        protected readonly IPolicy policy;
        private readonly GridControlFeatureInitializer gridControlFeatures;
        private GridViewPolicyInitializer gridViewPolicyInitializer;
        /// <summary>
        /// Set by InitDataBinding and read on every column initialization, so ForceInitColumns
        /// needs InitDataBinding to have run.
        /// </summary>
        private IIdSelections idSelections;
        private readonly SettingsRestoreAndSaveManager settingsRestoreManager;
        /// <summary>
        /// Cleared after the first data source change so stored settings are restored only once.
        /// </summary>
        private bool restoreInitialSettings = true;

        [DefaultValue(true)]
        public bool AllowDeleteRows { get; set; } = true;

        public ZusammenfassungsGridControlViewManager(string guid,
                                                      IGridControlProvider gridControlProvider,
                                                      IIdSelections idSelections,
                                                      SettingsControlManager settingsControlManager,
                                                      SettingsRestoreAndSaveManager settingsRestoreManager,
                                                      IPolicy policy)
        {
            this.settingsRestoreManager = settingsRestoreManager;
            this.gridControlProvider = gridControlProvider;
            DefineSettingsName(this.gridControlProvider.GridControl);
            this.guid = guid;
            // Without a given policy, an ID-selections policy is built over the constructor's
            // idSelections argument, evaluated only when the policy first needs it.
            this.policy = policy ?? new IdSelectionsPolicy(new Lazy<IIdSelections>(() => idSelections));
            GridControl = this.gridControlProvider.GridControl;
            AutoGridColumnManager = this.gridControlProvider.AutoGridColumnManager;
            this.gridControlFeatures = new GridControlFeatureInitializer(GridControl);
            // Without a guid the grid is not offered as a settings item, because the guid is
            // passed along when the item is added.
            if (!string.IsNullOrEmpty(guid))
            {
                settingsControlManager.QueryItems += this.AddGridControlSettingsItem;
            }
        }

        private void DefineSettingsName(GridControl gridControl)
        {
            this.settingsName = new Lazy<string>(() =>
            {
                string settingsName = GetSettingsName(gridControl);
                SetNameOfGridControl(gridControl, settingsName);
                return settingsName;
            });
        }

        private void SetNameOfGridControl(GridControl gridControl, string settingsName)
        {
            string controlName = gridControl.Name;
            // Only a name ending in a digit, such as "gridControl1", is replaced; a chosen name
            // like "gridAdressen" stays.
            bool notDesignerName = !char.IsDigit(controlName[controlName.Length - 1]);
            if (notDesignerName)
            {
                return;
            }
            gridControl.Name = settingsName;
        }

        public event Action InitColumns;

        public event Action BeforeDataSourceChange;

        public event Action AfterDataSourceChange;

        public GridControl GridControl { get; private set; }

        public AutoGridColumnManager AutoGridColumnManager { get; private set; }

        [DefaultValue(false)]
        public bool ShowDefaultValuesInNewRows { get; set; }

        public GridControlFeatureInitializer GridControlFeatures => gridControlFeatures;

        public bool WriteReport(ReportWriter rp)
        {
            if (GridControl != null)
            {
                // Returns true whether or not a grid was written.
                rp.Write(GridControl, false);
            }
            return true;
        }

        public void InitDataBinding(INotifyPropertyChanged notify, IDataSourceProvider viewModel, IIdSelections idSelections)
        {
            this.idSelections = idSelections;
            // The callbacks run before, after and finally around each data source set on the grid.
            BindingDataSourceToGridControl.Register(
                notify,
                viewModel,
                GridControl,
                OnBeforeDataSourceSet,
                OnAfterDataSourceSet,
                OnFinallyDataSourceSet);
        }

        protected void OnBeforeDataSourceSet()
        {
            BeforeDataSourceChange?.Invoke();
        }

        private void OnAfterDataSourceSet()
        {
            // The policy initializer exists only after Init found an AutoGridColumnManager
            // provider; until then this step is skipped. Columns are re-initialized before
            // AfterDataSourceChange listeners run.
            gridViewPolicyInitializer?.SetAllowAddRows(null);
            ForceInitColumns();
            AfterDataSourceChange?.Invoke();
        }

        public void ForceInitColumns()
        {
            HideObjectColumnForSingleObjectDisplay();
            InitColumns?.Invoke();
        }

        private void HideObjectColumnForSingleObjectDisplay()
        {
            // The foreign key column is hidden when the selection mode is Current and shown for
            // any other mode.
            ShowColumn(idSelections.FkColumnName, !(idSelections.SelectionMode == SelectionType.Current ));
        }

        public string SettingsName => settingsName.Value;

        protected void OnFinallyDataSourceSet()
        {
            if (restoreInitialSettings)
            {
                // The settings controller comes from the grid's form; a form that does not
                // implement ISettingsControllerProvider gives null here.
                var settingsControllerProvider = GridControl.FindForm() as ISettingsControllerProvider;
                settingsRestoreManager.RestoreFromSettingsController(settingsControllerProvider);
                restoreInitialSettings = false;
            }
        }

        public void Init(Control mainControl)
        {
            var gridView = (GridView)GridControl.MainView;

            if (AllowDeleteRows)
            {
                GridControlFeatures?.DeleteRowsByKeyInitializer();
            }

            if (ShowDefaultValuesInNewRows)
            {
                GridControlFeatures?.GridViewFeatureInitializer.ShowDefaultValuesInNewRows(gridView);
            }

            if (mainControl is IAutoGridColumnManagerProvider autoGridColumnManagerProvider)
            {
                var autoGridColumnManager = autoGridColumnManagerProvider.AutoGridColumnManager;
                // The policy goes through the main control's column manager, not the one taken
                // from the wrapped provider, and the returned initializer is kept for later data
                // source changes.
                this.gridViewPolicyInitializer = autoGridColumnManager.SetPolicy(gridView, policy);
            }
        }

        public void SetReadOnly(bool readOnly)
        {
            if (this.GridControl?.ViewCollection == null)
            {
                return;
            }
            // Every view in the collection is switched, with Editable always the inverse of
            // ReadOnly.
            foreach (GridView view in GridControl.ViewCollection)
            {
                view.OptionsBehavior.ReadOnly = readOnly;
                view.OptionsBehavior.Editable = !readOnly;
            }
        }

        protected void AddGridControlSettingsItem(ISettingItemProvider settingItemProvider)
        {
            if (this.GridControl != null)
            {
                settingItemProvider.Add(this.GridControl, this.guid, this.SettingsName);
            }
        }

        private string GetSettingsName(GridControl gridControl)
        {
            var parentControl = GetParentControlOrNull(gridControl);
            var controlName = GetControlName(gridControl, parentControl);
            return $"GridControl von {controlName}";
        }

        private string GetControlName(GridControl gridControl, GBControl control)
        {
            // The nearest GBControl ancestor names the grid; without one the grid's own name is
            // used. The generic names "GBObjekt" and "GBControl" fall back to the ancestor's type
            // name, and a leading "GB" is dropped in any case. Example: an ancestor named
            // "GBObjekt" of type GBAdressen gives "Adressen", so the settings name is "GridControl
            // von Adressen".
            var name = control?.Name ?? gridControl.Name;
            if (name == "GBObjekt" || name == "GBControl")
            {
                name = control.GetType().Name;
            }
            //Remove GB prefix
            if (name.StartsWith("GB", StringComparison.OrdinalIgnoreCase))
            {
                return name.Substring(2);
            }
            return name;
        }

        private GBControl GetParentControlOrNull(GridControl gridControl)
        {
            Control parent = gridControl.Parent;
            // Walks up the parent chain until a GBControl or the top is reached; the result is
            // null when no ancestor is a GBControl.
            while(!(parent is GBControl) && parent != null)
            {
                parent = parent.Parent;
            }
            return parent as GBControl;
        }

        public void ShowColumn(string columnName, bool show)
        {
            GridColumn column = ((GridView)this.GridControl.MainView).Columns.ColumnByFieldName(columnName);

            if (column != null)
            {
                // A hidden column is also left out of the customization form, so the user cannot
                // show it again there; an unknown field name is ignored.
                column.Visible = column.OptionsColumn.ShowInCustomizationForm = show;
            }
        }

        public void SetColumnSummenSummary(string columnName)
        {
            GridColumn column = ((GridView)this.GridControl.MainView).Columns.ColumnByFieldName(columnName);

            if (column != null)
            {
                // Existing summaries are cleared so the column ends up with exactly one sum
                // summary.
                column.Summary.Clear();
                column.Summary.Add(new GridColumnSummaryItem(SummaryItemType.Sum, SummaryMode.Mixed, columnName, "∑={0:###.###,## €}"));
            }
        }
    }
}

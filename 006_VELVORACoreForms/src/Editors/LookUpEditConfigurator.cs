/*
 * Base for configuring DevExpress lookup repository items. Configure runs ConfigureFilter, then
 * applies grid-lookup popup options, search-lookup keyboard initializers and popup-base
 * initializers by item type, and last attaches the display-text and edit-value handlers. When the
 * popup opens, the grid columns are built from the data source. Each column is then hidden,
 * re-shown for find-filter columns and captioned, in that order, before widths are best-fitted.
 * Subclasses supply GetDisplayText, SetAppearanceByValue and ConfigureFilter, which do nothing
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.Core.Forms.Editors {
    public abstract class LookUpEditConfigurator : IRepositoryItemConfigurator {

        private const string idColumnName = "ID";
        private readonly List<string> hiddenFields = new List<string>();
        /// <summary>
        /// Set by ConfigureForEditorWrapperControl; it has to be set before Configure, because
        /// ConfigurePopupBase reads it there.
        /// </summary>
        private bool isUsedByEditorWrapperControl = false;
        
        public IColumnCaption ColumnCaption { get; set; }
        public string IdColumnName => idColumnName;
        public bool IdVisible { get; set; }
        public List<string> HiddenFields => hiddenFields;
        public IFindFilter FindFilter { get; set; }
        
        /// <summary>
        /// Can only hide a column, never show one: a column that is already hidden stays hidden
        /// whatever IsVisibleColumn returns.
        /// </summary>
        protected virtual void AdjustColumn(GridColumn column) {
            column.Visible = column.Visible && IsVisibleColumn(column);
        }
        
        /// <summary>
        /// HiddenFields is matched against the upper-cased field name, so its entries must be upper
        /// case: field "Name" is checked as "NAME". The ID check ignores case and hides "Id" or
        /// "ID" unless IdVisible is set. Names starting with "_" are always hidden.
        /// </summary>
        private bool IsVisibleColumn(GridColumn column) {
            var uppercaseFieldName = column.FieldName.ToUpper();
            if (string.Compare(uppercaseFieldName, IdColumnName, true) == 0 && !IdVisible) return false;

            var isHiddenColumn = HiddenFields.Contains(uppercaseFieldName);
            return !isHiddenColumn && !column.FieldName.StartsWith("_");
        }

        /// <summary>
        /// ConfigureFilter runs before any popup setup, and ConfigureBase runs last for every item,
        /// including items that match neither type check.
        /// </summary>
        public void Configure(RepositoryItem repositoryLookUp) {
            ConfigureFilter();

            if (repositoryLookUp is RepositoryItemGridLookUpEditBase) {
                ConfigureLookUpEdit((RepositoryItemGridLookUpEditBase) repositoryLookUp);
            }

            if (repositoryLookUp is RepositoryItemPopupBase) {
                ConfigurePopupBase((RepositoryItemPopupBase) repositoryLookUp);
            }

            ConfigureBase(repositoryLookUp);
        }

        public virtual void ConfigureFilter() {

        }
        
        public virtual void SetAppearanceByValue(RepositoryItem item, AppearanceObject appearance, object value) {
        }

        /// <summary>
        /// Maps either an editor or a repository item to its lookup properties; any other sender
        /// that is not a RepositoryItemLookUpEdit yields null.
        /// </summary>
        protected RepositoryItemLookUpEditBase GetProperties(object sender) {
            RepositoryItemLookUpEditBase properties;
            if (sender is LookUpEdit) {
                properties = (sender as LookUpEdit).Properties;
            } else if (sender is GridLookUpEdit) {
                properties = (sender as GridLookUpEdit).Properties;
            } else if (sender is SearchLookUpEdit) {
                properties = (sender as SearchLookUpEdit).Properties;
            } else if (sender is RepositoryItemGridLookUpEdit) {
                properties = sender as RepositoryItemGridLookUpEdit;
            } else if (sender is RepositoryItemSearchLookUpEdit) {
                properties = sender as RepositoryItemSearchLookUpEdit;
            } else {
                properties = sender as RepositoryItemLookUpEdit;
            }

            return properties;
        }
        
        /// <summary>
        /// Only int values are replaced, and only when the subclass returns non-null text;
        /// otherwise the editor keeps its default text.
        /// </summary>
        private void repositoryLookUp_CustomDisplayText(object sender, CustomDisplayTextEventArgs e) {
            RepositoryItemLookUpEditBase properties = GetProperties(sender);
            if (properties == null) return;
            
            var idIsvalid = e.Value is int;
            if (!idIsvalid) return;
            
            var displayText = GetDisplayText(e.Value, properties.DataSource);
            if (displayText != null) {
                e.DisplayText = displayText;
            }
        }

        /// <summary>
        /// Maps an ID to display text from the data source when overridden; returning null keeps
        /// the default display.
        /// </summary>
        public virtual string GetDisplayText(object id, object dataSource) {
           return null;
        }

        public object GetDataSource(object sender) {
            RepositoryItemLookUpEditBase properties = GetProperties(sender);

            return properties?.DataSource;
        }

        private void ConfigureLookUpEdit(RepositoryItemGridLookUpEditBase item) {
            item.QueryPopUp -= repositoryLookUp_Popup;
            item.QueryPopUp += repositoryLookUp_Popup;
            // Auto-width is off so that BestFitColumns in the popup handler sizes columns to their
            // content instead of stretching them to the popup width.
            item.View.OptionsCustomization.AllowQuickHideColumns = false;
            item.View.OptionsView.ColumnAutoWidth = false;
            item.View.PopupMenuShowing += (_, e) => e.Allow = false; //Disable context menu

            // Search lookups also get the Enter and Tab selection initializers; each is
            // constructed with the item and not kept.
            if (item is RepositoryItemSearchLookUpEdit searchLookupEdit) {
                new SelectFirstByEnterSearchLookupEditInitializer(searchLookupEdit);
                new SelectSingleByTabSearchLookupEditInitializer(searchLookupEdit);
            }
        }

        public void ConfigureForEditorWrapperControl() {
            isUsedByEditorWrapperControl = true;
        }

        private void ConfigurePopupBase(RepositoryItemPopupBase item) {
            new EmptyPopupEditOnDeleteInititalizer(item);
            if (!isUsedByEditorWrapperControl) { // ClearFindTextByClick for EditorWrapperControl is implemented in the EditorWrapperControl
                new GridControlClearFindTextByClick(item);
            }
            
            if (item is RepositoryItemLookUpEditBase)
                new PopUpLookUpEditByArrowKeyInitializer((RepositoryItemLookUpEditBase)item);
        }

        protected virtual void ConfigureBase(RepositoryItem repositoryLookUp) {
            // Removing before adding stops a handler from being attached twice when the same item
            // is configured again.
            repositoryLookUp.CustomDisplayText -= repositoryLookUp_CustomDisplayText;
            repositoryLookUp.EditValueChanged -= repositoryLookUp_EditValueChanged;

            repositoryLookUp.CustomDisplayText += repositoryLookUp_CustomDisplayText;
            repositoryLookUp.EditValueChanged += repositoryLookUp_EditValueChanged;
        }

        /// <summary>
        /// Sender is the editor; its properties, appearance and new value go to the overridable
        /// SetAppearanceByValue.
        /// </summary>
        private void repositoryLookUp_EditValueChanged(object sender, System.EventArgs e) {
            var repositoryLookup = (DevExpress.XtraEditors.BaseEdit)sender;
            SetAppearanceByValue(repositoryLookup.Properties, repositoryLookup.Properties.Appearance, repositoryLookup.EditValue);
        }
        
        /// <summary>
        /// Detaches itself through the editor. PopulateViewColumns then rebuilds the columns from
        /// the data source so that every column passes through the visibility and caption rules
        /// below.
        /// </summary>
        private void repositoryLookUp_Popup(object sender, System.EventArgs e) {
            var gridLookup = (sender as GridLookUpEditBase);
            gridLookup.QueryPopUp -= repositoryLookUp_Popup;

            gridLookup.Properties.PopulateViewColumns();
            var filterColumns = GetFindFilterColumnList(gridLookup);
            // A "*" entry marks all columns as searchable, so the re-show step is skipped.
            var allFiltersShowAll = filterColumns.Contains("*");

            // AdjustColumn may hide a column, a find-filter column is shown again, and then
            // visible columns get captions. For example, find columns "ID;Name" with IdVisible
            // false first hide ID in AdjustColumn and then show it again.
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridLookup.Properties.View.Columns) {
                AdjustColumn(column);
                if (!allFiltersShowAll) {
                    FilteredColumnsShouldAlwasBeVisible(filterColumns, column);
                }
                SetColumnCaption(column);
            }

            gridLookup.Properties.View.BestFitColumns();
        }

        /// <summary>
        /// Splits the semicolon list as it stands: "Name;City" gives ["Name","City"], and an empty
        /// string gives one empty entry that matches no non-empty field name.
        /// </summary>
        private List<string> GetFindFilterColumnList(GridLookUpEditBase gridLookUp) {
            return ((ColumnViewOptionsFind)gridLookUp.Properties.View.OptionsFind).FindFilterColumns
                .Split(';')
                .ToList();
        }

        /// <summary>
        /// A column that can be filtered in text search must be visible<br/>
        /// (otherwise not findable anymore) 
        /// </summary>
        private void FilteredColumnsShouldAlwasBeVisible(List<string> filterColumns, GridColumn column) {
            const StringComparison ignoreCaseComparison = StringComparison.OrdinalIgnoreCase;
            // Field names are compared ignoring case, so "name" in the list re-shows column
            // "Name".
            if (!column.Visible && filterColumns.Any(f => column.FieldName.Equals(f, ignoreCaseComparison))) {
                column.Visible = true;
            }
        }

        /// <summary>
        /// Hidden columns keep their caption, and without a ColumnCaption every caption stays as it
        /// is.
        /// </summary>
        private void SetColumnCaption(GridColumn column) {
            if (column.Visible && ColumnCaption != null) {
                column.Caption = ColumnCaption.GetCaptionFor(column);
            }
        }
    }
}

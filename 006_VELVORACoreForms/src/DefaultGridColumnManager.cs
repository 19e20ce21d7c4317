/*
 * Chooses and configures each grid column's in-cell editor from its field name and data type. It
 * also decides which columns are hidden, gives default widths and switches columns to read-only.
 * Editor creation walks a list of providers and keeps the first result, then every initializer
 * adjusts that text edit. The field-name lists and the precision map start empty and are handed to
 * the providers and initializers when the manager is built. Read-only multi-button columns get
 * extra handling through the view's CustomRowCellEditForEditing event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.Core.Forms {
    public class DefaultGridColumnManager : IGridColumnManager {
        private readonly List<IRepositoryItemTextEditProvider> listRepositoryItemTextEditProvider;
        private readonly List<IRepositoryItemTextEditInitializer> listRepositoryItemTextEditInitializer;

        /// <summary>
        /// Hides a column named ID by default. List.Contains compares names case-sensitively.
        /// </summary>
        [Browsable(false)] public List<String> HiddenFields { get; } = new List<String>() {"ID"};
        [Browsable(false)] public List<String> ForceShownFields { get; } = new List<String>();
        /// <summary>
        /// These same list instances, along with PrecisionFields, are passed to the time and
        /// numeric providers and initializers in the constructor.
        /// </summary>
        public List<string> DateFields { get; } = new List<String>();
        public List<string> TimeFields { get; } = new List<String>();
        public Dictionary<string, int?> PrecisionFields { get; } = new Dictionary<string, int?>();

        public DefaultGridColumnManager() {
            listRepositoryItemTextEditProvider = CreateProvider();
            listRepositoryItemTextEditInitializer = CreateInitializer();
        }
        private List<IRepositoryItemTextEditProvider> CreateProvider() {
            // Order sets precedence, because CreateRepositoryItemTextEdit stops at the first
            // provider that returns non-null.
            return new List<IRepositoryItemTextEditProvider>() {
                CreateMemoProvider(),
                CreateNumericProvider(),
                CreateTimeProvider(),
                CreateDateProvider(),
                CreateDateTimeProvider(),
            };
        }
        private RepositoryItemMemoProvider CreateMemoProvider() {
            return new RepositoryItemMemoProvider();
        }
        public RepositoryItemNumericProvider CreateNumericProvider() {
            return new RepositoryItemNumericProvider();
        }
        private RepositoryItemTimeProvider CreateTimeProvider() {
            return new RepositoryItemTimeProvider(TimeFields);
        }
        private RepositoryItemDateTimeProvider CreateDateProvider() {
            return new RepositoryItemDateTimeProvider(CreateLazyDateFields());
        }
        private RepositoryItemDefaultDateTimeProvider CreateDateTimeProvider() {
            return new RepositoryItemDefaultDateTimeProvider();
        }
        private Lazy<IEnumerable<string>> CreateLazyDateFields() {
            // The union is built only when the date provider first reads it. Union is itself
            // deferred, so each enumeration sees the current TimeFields and DateFields, with
            // duplicates removed.
            return new Lazy<IEnumerable<string>>(() => {
                return CreateDateFields();
            });
        }
        private IEnumerable<string> CreateDateFields() {
            return TimeFields.Union(DateFields);
        }

        private List<IRepositoryItemTextEditInitializer> CreateInitializer() {
            // All of these run on each text edit in this order, so a later initializer can
            // overwrite a setting made by an earlier one.
            return new List<IRepositoryItemTextEditInitializer>() {
                CreateDefaultInitializer(),
                CreateTimeInitializer(),
                CreateNumericInitializer(),
            };
        }
        private static RepositoryItemDefaultInitializer CreateDefaultInitializer() {
            return new RepositoryItemDefaultInitializer();
        }
        private RepositoryItemTextEditTimeInitializer CreateTimeInitializer() {
            return new RepositoryItemTextEditTimeInitializer(TimeFields);
        }
        public RepositoryItemTextEditNumericInitializer CreateNumericInitializer() {
            return new RepositoryItemTextEditNumericInitializer(PrecisionFields, TimeFields);
        }



        public bool IsHidden(String columnName) {
            // ForceShownFields overrides both rules. "_Temp" and "ID" are hidden by default, but
            // adding either to ForceShownFields shows it, and "Name" is shown.
            return !ForceShownFields.Contains(columnName) && (columnName.StartsWith("_") || HiddenFields.Contains(columnName));
        }

       
        public void SetColumnFormat(GridColumn gridColumn, Type dataType, bool isMultiLine = false) {
            string fieldName = gridColumn.FieldName;

            SetColumnEdit(gridColumn, dataType, isMultiLine, fieldName);
            // Popup editors derive from the text edit item. This exit must therefore come before
            // the text edit check to keep the initializers off them.
            if (gridColumn.ColumnEdit is RepositoryItemPopupBase) {
                return;
            }
            if (gridColumn.ColumnEdit is RepositoryItemTextEdit edit) {
                InitializeEdit(dataType, fieldName, edit);
            }
        }
        private void SetColumnEdit(GridColumn gridColumn, Type dataType, bool isMultiLine, string fieldName) {
            // An editor already assigned is kept. A new one is registered in the grid control's
            // repository. If no provider matches, the column keeps the grid's default editor.
            if (gridColumn.ColumnEdit == null) {
                var repositoryItem = CreateRepositoryItemTextEdit(fieldName, dataType, isMultiLine);
                if (repositoryItem != null) {
                    gridColumn.View.GridControl.RepositoryItems.Add(repositoryItem);
                    gridColumn.ColumnEdit = repositoryItem;
                }
            }
        }
        private void InitializeEdit(Type dataType, string fieldName, RepositoryItemTextEdit edit) {
            listRepositoryItemTextEditInitializer.ForEach(i => {
                i.Init(edit, fieldName, dataType);
            });
        }
        private RepositoryItemTextEdit CreateRepositoryItemTextEdit(string fieldName, Type dataType, bool isMultiLine) {
            RepositoryItemTextEdit item = null;
            foreach (IRepositoryItemTextEditProvider provider in listRepositoryItemTextEditProvider) {
                item = provider.TryCreateRepositoryItem(fieldName, dataType, isMultiLine);
                if (item != null) {
                    break;
                }
            }
            return item;
        }

        public int GetDefaultColumnWidth(Type dataType) {
            // Matching is on the full type name, so only these exact types change the default of
            // 70. Int64, DateTime or Nullable<int> (named System.Nullable`1[...]) stay at 70.
            int width = 70;
            switch (dataType.ToString()) {
                case "System.Decimal":
                case "System.Double":
                case "System.Single":
                case "System.Int32":
                    width = 80;
                    break;
                case "System.Boolean":
                    width = 30;
                    break;
                case "System.String":
                    width = 200;
                    break;
                default:
                    break;
            }
            return width;
        }


        /// <summary>
        /// Reached only for button edits with more than one button. AllowEdit is forced back to
        /// true so the editor can still open on a read-only column. The first button is hidden
        /// while read-only, and its colors copy the cell background.
        /// </summary>
        private void SetColumnReadOnlyForButtonEdit(GridColumn gridColumn, bool value) {
            RepositoryItemButtonEdit edit = (RepositoryItemButtonEdit)gridColumn.ColumnEdit;
            gridColumn.OptionsColumn.AllowEdit = true;
            EditorButton button = edit.Buttons[0];
            button.Visible = !value;
            if (edit.TextEditStyle != TextEditStyles.DisableTextEditor) {
                edit.TextEditStyle = value ? TextEditStyles.Standard : TextEditStyles.HideTextEditor;
            }
            button.Appearance.BackColor = gridColumn.AppearanceCell.BackColor;
            button.Appearance.BorderColor = gridColumn.AppearanceCell.BackColor;

            GridView gridView = (GridView)gridColumn.View;
            // Removing before adding keeps a single subscription when the column is switched
            // repeatedly.
            gridView.CustomRowCellEditForEditing -= DefaultGridColumnManager_CustomRowCellEditForEditing;
            gridView.CustomRowCellEditForEditing += DefaultGridColumnManager_CustomRowCellEditForEditing;
        }

        /// <summary>
        /// For read-only multi-button columns, the first button shows only in the auto-filter and
        /// new-item rows and is hidden elsewhere. In those two rows, Leave is hooked to hide it
        /// again.
        /// </summary>
        private void DefaultGridColumnManager_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e) {
            if (e.Column.ColumnEdit is RepositoryItemButtonEdit edit
                && edit.Buttons.Count > 1
                && e.Column.OptionsColumn.ReadOnly) {
                bool toggleDropDown = e.RowHandle == GridControl.AutoFilterRowHandle
                    || e.RowHandle == GridControl.NewItemRowHandle;
                RepositoryItemButtonEdit item = (RepositoryItemButtonEdit)e.Column.ColumnEdit;
                if (toggleDropDown) {
                    item.Leave -= edit_Leave;
                    item.Leave += edit_Leave;
                }
                SetDropDownButtonVisible(item, toggleDropDown);
            }
        }

        private void edit_Leave(object sender, EventArgs e) {
            RepositoryItemButtonEdit item = ((DevExpress.XtraEditors.ButtonEdit)sender).Properties;
            // Unhooks itself first, so each showing of the button is followed by one hide.
            item.Leave -= edit_Leave;
            SetDropDownButtonVisible(item, false);
        }

        private void SetDropDownButtonVisible(RepositoryItemButtonEdit item, bool visible) {
            EditorButton button = item.Buttons[0];
            if (button.Visible != visible) {
                button.Visible = visible;
            }
        }

        public void SetColumnReadOnly(GridColumn gridColumn, bool value) {
            // AllowEdit set here may be forced back to true by the button-edit path. ReadOnly,
            // AllowFocus and TabStop below always follow the value. The read-only color is applied
            // only when the value is true.
            gridColumn.OptionsColumn.AllowEdit = !value;
            if (value) {
                gridColumn.AppearanceCell.SetReadOnlyColor();
            }
            //  Optionen Button Column
            if (gridColumn.ColumnEdit is RepositoryItemButtonEdit button && button.Buttons.Count > 1) {
                SetColumnReadOnlyForButtonEdit(gridColumn, value);
            }

            gridColumn.OptionsColumn.ReadOnly = value;
            gridColumn.OptionsColumn.AllowFocus = !value;
            gridColumn.OptionsColumn.TabStop = !value;
        }
    }
}

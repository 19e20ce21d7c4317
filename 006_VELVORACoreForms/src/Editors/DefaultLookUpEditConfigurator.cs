/*
 * Configures grid-based lookup editors so that the popup's find panel searches either by prefix on
 * the display column or by substring over all columns, switched by a check box added to the popup.
 * ConfigureBase hooks the editor's events. Before each popup, the check box is inserted into the
 * popup layout once per form, FindFilter filtering is begun on the data source, and the filter is
 * applied in a deferred call once the popup exists. Toggling the box, clearing the find text and a
 * column filter change all lead to ApplyFindFilter, which sets the find options and applies the
 * text, again deferred. The mode, display column, find columns and last view are instance fields
 * shared by every editor this configurator serves; closing the popup ends FindFilter filtering
 * when one exists.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Editors
{
    using Core.Data;
    using Core.Extensions;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;

    /// <summary>
    /// Extends LookUpEditConfigurator with find-panel behaviour for grid and search lookups;
    /// FindFilter, GetProperties and LogWriter come from outside this class.
    /// </summary>
    public class DefaultLookUpEditConfigurator : LookUpEditConfigurator
    {
        #region Private Fields

        /// <summary>
        /// True only while SetFilterInput applies a find filter, so that View_ColumnFilterChanged
        /// ignores the filter change it causes itself instead of reapplying the filter in a loop.
        /// </summary>
        private bool isSettingFindFilterText;

        /// <summary>
        /// Fallback find columns, used when FindFilter is null or returns null; it is set to the
        /// view's default in full-text mode and to the display member in prefix mode.
        /// </summary>
        private string findFilterColumns;
        /// <summary>
        /// Captured from a RepositoryItemSearchLookUpEdit before each popup; when it is empty,
        /// prefix mode keeps whatever findFilterColumns held before.
        /// </summary>
        private string displayMember;
        /// <summary>
        /// Last view passed to ResetFilterWhenFindEditEmpty and used by ResetFilter; it is set to
        /// null when a configured repository item is disposed.
        /// </summary>
        private GridView view;

        /// <summary>
        /// Das Filterverhalten. Standard ist <see cref="FilterCondition.StartsWith"/>.
        /// </summary>
        private FilterCondition filterCondition = FilterCondition.StartsWith;

        private static global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// One check edit per editor. An entry is added when the popup layout is customized and
        /// removed when that layout control is disposed, so a new popup form gets a fresh box.
        /// </summary>
        private Dictionary<GridLookUpEditBase, CheckEdit> dictCheckEditVolltextsuche = new Dictionary<GridLookUpEditBase, CheckEdit>();
        private GridPopupFormController gridPopupFormController = new GridPopupFormController();

        public const string VolltextsucheControlName = "Volltextsuche";
        #endregion Private Fields

        #region Protected Methods

        /// <summary>
        /// Only RepositoryItemGridLookUpEditBase items get the find-panel hooks; other items
        /// receive just the base configuration. The filter panel is hidden because filtering is
        /// driven through the find panel.
        /// </summary>
        protected override void ConfigureBase(RepositoryItem repositoryLookUp)
        {
            base.ConfigureBase(repositoryLookUp);
            var repositoryItemGridLookUpEdit = repositoryLookUp as RepositoryItemGridLookUpEditBase;
            if (repositoryItemGridLookUpEdit != null)
            {
                repositoryItemGridLookUpEdit.View.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                repositoryItemGridLookUpEdit.View.ColumnFilterChanged += View_ColumnFilterChanged;
                repositoryItemGridLookUpEdit.Closed += edit_Closed;
                // The check-box handler is subscribed before the filter handler; SetFilter runs
                // later through BeginInvoke, by which time the box can be looked up.
                repositoryItemGridLookUpEdit.BeforePopup += Edit_BeforePopup_AddVolltextsucheCheckEdit;
                repositoryItemGridLookUpEdit.BeforePopup += Edit_BeforePopup_Filter;
                var findEditInSearchLookUpEdit = new FindEditInSearchLookUpEdit(repositoryItemGridLookUpEdit, GetFindEdit);
            }
        }

        
        private TextEdit GetFindEdit(PopupSearchLookUpEditForm popupForm)
        {
            return gridPopupFormController.GetFindEdit(popupForm);
        }

        /// <summary>
        /// Pairs FindFilter.BeginFiltering here with EndFiltering in edit_Closed, so each opened
        /// popup begins and ends filtering once.
        /// </summary>
        private void Edit_BeforePopup_Filter(object sender, EventArgs e)
        {
            var repositoryItem = (RepositoryItemGridLookUpEditBase)GetProperties(sender);
            if (ExistsFindFilter())
            {
                FindFilter.BeginFiltering(repositoryItem.DataSource);
            }

            if (repositoryItem is RepositoryItemSearchLookUpEdit)
            {
                displayMember = repositoryItem.DisplayMember;
            }

            if (sender is SearchLookUpEdit control)
            {
                // BeginInvoke defers SetFilter until the popup form and its find edit exist.
                control.BeginInvoke(new Action(() => {
                    // apply filter because otherwise the grid is not displayed popup
                    SetFilter(control, repositoryItem);
                }));
            }
        }

        private void Edit_BeforePopup_AddVolltextsucheCheckEdit(object sender, EventArgs e)
        {
            if (sender is SearchLookUpEdit control)
            {
                CustomizeSearchLookUpEditForm(control);
            }
        }

        /// <summary>
        /// Applies the filter for the current check-box state, hooks the find edit's clear
        /// handling, sets the view's column filter to FindFilter's initial input (empty when it
        /// returns null, which clears any earlier filter), then focuses the current value's row.
        /// </summary>
        private void SetFilter(SearchLookUpEdit sender, RepositoryItemGridLookUpEditBase repositoryItem)
        {
            var view = repositoryItem.View;
            var checkEdit = GetCheckEdit(sender);

            ApplyFilter(view, checkEdit);
            ResetFilterWhenFindEditEmpty(sender, view);

            // Removing before adding keeps a single Disposed subscription even though SetFilter
            // runs on every popup.
            repositoryItem.Disposed -= RepositoryItem_Disposed;
            repositoryItem.Disposed += RepositoryItem_Disposed;

            if (ExistsFindFilter())
            {
                string initFilterInput = FindFilter.GetInitFilterInput();

                view.ActiveFilterString = initFilterInput ?? "";
            }

            SetFocusedRowForEditValue(repositoryItem);
        }

        private void RepositoryItem_Disposed(object sender, EventArgs e)
        {
            view = null;
        }

        /// <summary>
        /// Returns null for editors whose popup had no layout control, which makes ApplyFilter fall
        /// back to prefix mode.
        /// </summary>
        protected CheckEdit GetCheckEdit(GridLookUpEditBase sender)
        {
            if (dictCheckEditVolltextsuche.TryGetValue(sender, out var checkEdit))
            {
                return checkEdit;
            }
            return null;
        }

        /// <summary>
        /// Focuses the popup row for the editor's current value. It stops on a null value, on a
        /// negative index from GetIndexByKeyValue (value not in the data), or when that row is
        /// already focused.
        /// </summary>
        private void SetFocusedRowForEditValue(RepositoryItemGridLookUpEditBase repositoryItem)
        {
            var editValue = repositoryItem.OwnerEdit.EditValue;
            if (null == editValue)
            {
                return;
            }

            var indexEditValue = repositoryItem.GetIndexByKeyValue(editValue);
            if (indexEditValue < 0)
            {
                return;
            }

            if (repositoryItem.PopupView.FocusedRowHandle == indexEditValue)
            {
                return;
            }

            repositoryItem.PopupView.FocusedRowHandle = indexEditValue; //make a row with editValue is focused            
        }

        /// <summary>
        /// The ContainsKey guard adds only one check box per editor until the layout control
        /// holding it is disposed.
        /// </summary>
        private void CustomizeSearchLookUpEditForm(GridLookUpEditBase edit)
        {
            if (dictCheckEditVolltextsuche.ContainsKey(edit))
            {
                // Only used for customization. The check edit is removed after the form is disposed.
                return;
            }

            var layoutControl = gridPopupFormController.FindLayoutControl(edit);
            AddCheckEditVolltextsuche(edit, layoutControl);           
        }

        /// <summary>
        /// With a null layout control no box is created and nothing is stored, so later lookups for
        /// this editor return null.
        /// </summary>
        private void AddCheckEditVolltextsuche(GridLookUpEditBase edit, LayoutControl layoutControl)
        {
            if (null == layoutControl)
            {
                return;
            }

            var checkEditVolltextsuche = CreateCheckEditVolltextsuche();

            AddCheckEditToDictionary(edit, checkEditVolltextsuche);
            RemoveCheckEditFromDictionaryIfDisposing(edit, layoutControl, checkEditVolltextsuche);
            AddCheckEditToLayoutControl(layoutControl, checkEditVolltextsuche);
        }

        private void AddCheckEditToDictionary(GridLookUpEditBase edit, CheckEdit checkEditVolltextsuche)
        {
            dictCheckEditVolltextsuche.Add(edit, checkEditVolltextsuche);
        }

        private void RemoveCheckEditFromDictionaryIfDisposing(GridLookUpEditBase sender, LayoutControl layoutControl, CheckEdit checkEditVolltextsuche)
        {
            layoutControl.Disposed += (_, __) => {
                checkEditVolltextsuche.Dispose();
                dictCheckEditVolltextsuche.Remove(sender);
            };
        }

        private void AddCheckEditToLayoutControl(LayoutControl layoutControl, CheckEdit checkEdit)
        {
            // The new item is created on layoutControl and then moved below the item at index 3;
            // the indices refer to the popup layout's existing items.
            var checkEditLayoutItem = new LayoutControlItem(layoutControl, checkEdit);
            checkEditLayoutItem.TextVisible = false;

            // hide effective height of the new control
            layoutControl.Items[4].Visibility = LayoutVisibility.Never;
            checkEditLayoutItem.Move(layoutControl.Items[3], DevExpress.XtraLayout.Utils.InsertType.Bottom);
        }

        private CheckEdit CreateCheckEditVolltextsuche()
        {
            var checkEdit = new CheckEdit();
            checkEdit.Name = VolltextsucheControlName;
            checkEdit.Text = VolltextsucheControlName;
            checkEdit.CheckedChanged += CheckButtonOnCheckedChanged;

            return checkEdit;
        }

        /// <summary>
        /// Re-runs the filter on the popup's view whenever the box is toggled. This requires the
        /// box to be hosted in a PopupSearchLookUpEditForm, because FindForm's result is cast to
        /// that type.
        /// </summary>
        private void CheckButtonOnCheckedChanged(object sender, EventArgs e)
        {
            var checkEdit = (CheckEdit)sender;
            PopupSearchLookUpEditForm form = (PopupSearchLookUpEditForm)checkEdit.FindForm();

            ApplyFilter(form.Properties.View, checkEdit);
        }

        private void ApplyFilter(GridView view, GridLookUpEditBase searchLookUpEdit)
        {
            var checkEdit = GetCheckEdit(searchLookUpEdit);

            ApplyFilter(view, checkEdit);
        }

        /// <summary>
        /// A checked box selects substring search over all columns; an unchecked or missing box
        /// selects prefix search.
        /// </summary>
        private void ApplyFilter(GridView view, CheckEdit checkEdit)
        {
            if (checkEdit != null && checkEdit.Checked)
            {
                ActivateFulltextSearchOverAllColumns(view, checkEdit);
            }
            else
            {
                // Without FindFilterColumns is search over all columns starts with the search text.
                ConvertToStartsWithFilter(view, checkEdit);
            }
        }

        /// <summary>
        /// Sets the shared filterCondition that IsVolltextsuche later reads in GetFilter,
        /// SetFilterInput and View_ParseFindPanelText.
        /// </summary>
        protected void ActivateFulltextSearchOverAllColumns(GridView gridView, CheckEdit checkEdit)
        {
            filterCondition = FilterCondition.Contains;
            findFilterColumns = gridView.OptionsFind.GetDefaultValue(x => x.FindFilterColumns);
            ApplyFindFilter(gridView, checkEdit);
        }

        protected void ConvertToStartsWithFilter(GridView gridView, CheckEdit checkEdit)
        {
            filterCondition = FilterCondition.StartsWith;

            if (!string.IsNullOrEmpty(displayMember))
            {
                findFilterColumns = displayMember;
            }

            ApplyFindFilter(gridView, checkEdit);
        }

        /// <summary>
        /// Reads the current find text, lets FindFilter choose the find columns for it, and lets
        /// GetFilter possibly rewrite it. The grid still receives the original text; custom only
        /// records whether FindFilter rewrote it. For example, "ab" rewritten to something else
        /// gives custom true and, in full-text mode, the Custom parser; left as "ab" it gives the
        /// Or parser. BeginInvoke applies the result after the current event finishes.
        /// </summary>
        private void ApplyFindFilter( GridView gridView, CheckEdit checkEdit)
        {
            var filterText = GetCurrentFilterText(checkEdit);
            gridView.OptionsFind.FindFilterColumns = FindFilter?.GetFindFilterColumns(filterText) ?? findFilterColumns;

            string filter = GetFilter(gridView, filterText);

            Action action = () => {
                var custom = filterText != filter;
                SetFilterInput(gridView, filterText, filterCondition, custom);
            };

            gridView.GridControl.BeginInvoke(action);
        }

        private string GetCurrentFilterText(CheckEdit checkEdit)
        {
            var edit = GetFindEdit(checkEdit);
            return GetCurrentFilterText(edit);
        }

        /// <summary>
        /// A null edit or a null EditValue yields an empty string, which leaves GetFilter's text
        /// unchanged.
        /// </summary>
        private string GetCurrentFilterText(TextEdit edit)
        {
            if (edit?.EditValue != null)
            {
                return edit.EditValue.ToString();
            }
            return string.Empty;
        }

        private TextEdit GetFindEdit(CheckEdit checkEdit)
        {
            if (null == checkEdit)
            {
                return null;
            }
            var form = (PopupSearchLookUpEditForm)checkEdit.FindForm();
            return GetFindEdit(form);
        }

        /// <summary>
        /// The text is rewritten only when it is non-empty, full-text mode is active and FindFilter
        /// exists; otherwise it is returned as given.
        /// </summary>
        private string GetFilter(GridView gridView, string filter)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                if (IsVolltextsuche() && ExistsFindFilter())
                {
                    filter = FindFilter.GetFilterInput(filter, gridView.DataSource);
                }
            }
            return filter;
        }

        private bool ExistsFindFilter()
        {
            return FindFilter != null;
        }

        /// <summary>
        /// Remembers the view for ResetFilter and hooks the popup's find edit. Removing the handler
        /// before adding it prevents duplicate handlers across repeated popups.
        /// </summary>
        private void ResetFilterWhenFindEditEmpty(object sender, GridView gridView)
        {
            this.view = gridView;
            if (sender is DevExpress.Utils.Win.IPopupControl popupControl)
            {
                var form = popupControl.PopupWindow as PopupSearchLookUpEditForm;
                var edit = GetFindEdit(form);
                
                if (edit != null)
                {
                    edit.EditValueChanged -= FindTextBox_EditValueChanged;
                    edit.EditValueChanged += FindTextBox_EditValueChanged;
                }
            }
        }

        private void FindTextBox_EditValueChanged(object sender, EventArgs e)
        {
            var edit = (TextEdit)sender;
            SetFilterIfFindEditIsClearedByUser(edit);
        }

        /// <summary>
        /// Only a visible find edit whose text has become empty triggers a reset; typing non-empty
        /// text is left to the grid's own find handling.
        /// </summary>
        private void SetFilterIfFindEditIsClearedByUser(TextEdit edit)
        {
            if (!edit.Visible)
            {
                return;
            }

            if (!string.IsNullOrEmpty(edit.Text))
            {
                return;
            }

            // The reset comes first so FindFilter restarts on the stored view's data source before
            // the filter is reapplied for the current mode.
            ResetFilter();
            ApplyFilter(edit);
        }

        private void ApplyFilter(TextEdit edit)
        {
            var form = gridPopupFormController.GetPopupSearchLookUpEditForm(edit);

            ApplyFilterBy(form);
        }

        /// <summary>
        /// The form's OwnerEdit is the key for the check-box lookup, so the current box state
        /// decides the mode.
        /// </summary>
        private void ApplyFilterBy(CustomBlogGridPopupForm form)
        {
            if (null == form)
            {
                return;
            }

            ApplyFilter(form.Properties.View, form.OwnerEdit);
        }

        private void ResetFilter()
        {
            FindFilter?.EndFiltering(view.DataSource);
            FindFilter?.BeginFiltering(view.DataSource);
        }

        /// <summary>
        /// EndFiltering runs inside BeginUpdate/EndUpdate so the editor refreshes once, and the
        /// finally block restores updating even if EndFiltering throws.
        /// </summary>
        private void edit_Closed(object sender, ClosedEventArgs e)
        {
            if (!ExistsFindFilter())
            {
                return;
            }

            var editor = (RepositoryItemGridLookUpEditBase)GetProperties(sender);

            try
            {
                editor.BeginUpdate();
                FindFilter.EndFiltering(editor.DataSource);
            }
            finally
            {
                editor.EndUpdate();
            }
        }

        /// <summary>
        /// Reapplies the find filter when a column filter changes from outside SetFilterInput,
        /// using the check box of the editor that owns the grid.
        /// </summary>
        private void View_ColumnFilterChanged(object sender, EventArgs e)
        {
            if (!ExistsFindFilter())
            {
                return;
            }
            if (isSettingFindFilterText)
            {
                return;
            }

            LogWriter.Trace(Logger, this, (string)null, null, $"{nameof(View_ColumnFilterChanged)}");

            var gridView = (GridView)sender;
            var queryEdit = gridPopupFormController.GetSearchLookUpEditFromForm(gridView.GridControl);
            var checkEdit = GetCheckEdit(queryEdit);

            ApplyFindFilter(gridView, checkEdit);
        }

        /// <summary>
        /// StartsWith selects the And parser; Contains selects Custom or Or depending on whether
        /// FindFilter rewrote the text; any other condition leaves ParserKind unchanged.
        /// </summary>
        private void SetFilterInput(GridView view, string inputFilter, FilterCondition condition, bool custom)
        {
            isSettingFindFilterText = true;
            view.OptionsFind.Condition = condition;

            if (condition == FilterCondition.StartsWith)
            {
                // Only with StartsWith without Volltextsuche and with custom Volltextsuche, d.h PKs und EmployeeTypes
                view.OptionsFind.ParserKind = FindPanelParserKind.And;
            }
            else if (IsVolltextsuche(condition))
            {
                view.OptionsFind.ParserKind = custom ? FindPanelParserKind.Custom : FindPanelParserKind.Or;
            }

            // Remove before add so that repeated calls do not attach the same handler twice.
            view.ParseFindPanelText -= View_ParseFindPanelText;
            view.ParseFindPanelText += View_ParseFindPanelText;
            view.ApplyFindFilter(inputFilter);
            isSettingFindFilterText = false;                
        }

        /// <summary>
        /// Acts only in full-text mode. Setting e.Handled to true tells the grid that FindFilter
        /// handled the text; with no FindFilter it stays false and the grid parses the text itself.
        /// </summary>
        private void View_ParseFindPanelText(object sender, ParseFindPanelTextEventArgs e)
        {
            if (!IsVolltextsuche())
            {
                return;
            }
            var gridView = (GridView)sender;
            e.Handled = FindFilter?.CustomFilter(e.FindPanelText, gridView.DataSource) ?? false;
        }

        /// <summary>
        /// Without an argument it tests the shared field, so the answer follows the last mode set
        /// by Activate or Convert.
        /// </summary>
        private bool IsVolltextsuche(FilterCondition? filterCondition = null)
        {
            return (filterCondition ?? this.filterCondition) == FilterCondition.Contains;
        }


        #endregion Protected Methods
    }
}

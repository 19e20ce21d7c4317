/*
 * Makes grid cells read-only per row and column by asking IPolicyManager for a policy, and shows
 * that in editing, colors and Tab navigation. The constructor keeps only the policy manager and
 * subscribes to six events of the given view. IsCellReadonly makes the one decision the handlers
 * share: ShowingEditor cancels editing with it, RowCellStyle picks colors with it, and
 * SetColumnTabStops uses it to turn each column's TabStop on or off for the focused row. Tab stops
 * are recalculated after focus changes, after value changes and on every key press, so Tab skips
 * the cells the policy locks.
 */
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.Core.Forms.Initializer
{
    public class ReadonlyCellInitializer
    {
        readonly IPolicyManager policyManager;

        public ReadonlyCellInitializer(GridView view, IPolicyManager policyManager)
        {
            this.policyManager = policyManager;
            view.ShowingEditor += View_ShowingEditor;
            view.RowCellStyle += View_RowCellStyle;
            view.FocusedRowChanged += View_FocusedRowChanged;
            view.FocusedColumnChanged += View_FocusedColumnChanged;
            view.CellValueChanged += ViewOnCellValueChanged;
            view.KeyDown += View_KeyDown_SetTabStopAfterEditValue;
        }

        /// <summary>
        /// Runs on every KeyDown, not only Tab. On Tab the pending editor value is posted first, so
        /// the policy judges the row with its new value before the tab stops are recalculated.
        /// </summary>
        void View_KeyDown_SetTabStopAfterEditValue(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            var view = (GridView)sender;

            if (e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                AcceptEditorValueToDataSource(view);
            }

            SetColumnTabStops(view);
        }

        /// <summary>
        /// Does nothing when no cell is in edit mode. PostEditor writes the editor value to the
        /// data source, and any selected text is then cleared if an editor is still active.
        /// </summary>
        void AcceptEditorValueToDataSource(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view.ActiveEditor == null)
            {
                return;
            }

            view.PostEditor();
            view.ActiveEditor?.DeselectAll();
        }

        void ViewOnCellValueChanged(object sender, CellValueChangedEventArgs a)
        {
            SetColumnTabStopsForGridView(sender);
        }

        void SetColumnTabStopsForGridView(object sender)
        {
            var view = (GridView) sender;
            SetColumnTabStops(view);
        }

        void View_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs a)
        {
            SetColumnTabStopsForGridView(sender);
        }

        void View_FocusedRowChanged(object sender, FocusedRowChangedEventArgs a)
        {
            SetColumnTabStopsForGridView(sender);
        }

        /// <summary>
        /// When the whole view is read-only, TabStop is left as it is. Otherwise a column is a tab
        /// stop only when its cell in the focused row is editable, so the result changes whenever
        /// the focused row changes.
        /// </summary>
        void SetColumnTabStops(GridView view)
        {
            if (view.OptionsBehavior.ReadOnly)
            {
                return;
            }

            foreach (GridColumn column in view.Columns)
            {
                column.OptionsColumn.TabStop = !IsCellReadonly(view, view.FocusedRowHandle, column);
            }
        }

        /// <summary>
        /// The selection color wins over the read-only color. Only cells that are neither selected
        /// nor locked get the default color.
        /// </summary>
        void View_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            var view = (DevExpress.XtraGrid.Views.Grid.GridView) sender;

            if (view.IsCellSelected(e.RowHandle, e.Column))
            {
                AppearanceHelper.SetSelectedColor(e.Appearance);
                return;
            }

            if (IsCellReadonly(view, e.RowHandle, e.Column))
            {
                AppearanceHelper.SetReadOnlyColor(e.Appearance);
                return;
            }

            AppearanceHelper.SetDefaultColor(e.Appearance);
        }

        /// <summary>
        /// When no cell is focused, the handler returns without cancelling. Otherwise the editor of
        /// the focused cell is restyled for its read-only state, and then the editor is cancelled
        /// for locked cells.
        /// </summary>
        void View_ShowingEditor(object sender, CancelEventArgs e)
        {
            var view = (GridView)sender;

            if (!view.IsCellFocused())
            {
                // manuell den Focus auf eine Zelle zu setzen muss ein Acceptkey gedrückt werden,
                // um den ActiveEditor zu bekommen
                // https://documentation.devexpress.com/WindowsForms/clsDevExpressXtraGridViewsGridGridViewtopic.aspx
                // ActiveEditor : provides access to the editor shown within a focused cell and is available when this cell is in edit mode.
                return;
            }

            var readOnly = IsCellReadonly(view, view.FocusedRowHandle, view.FocusedColumn);

            var repositoryItem = GetFocusedRepositoryItem(view);

            if (repositoryItem != null)
            {
                AdjustRepositoryItem(repositoryItem, readOnly);
            }

            e.Cancel = readOnly;
        }

        /// <summary>
        /// If the view or the column is read-only, the method returns true without asking the
        /// policy. Otherwise the row object chooses the policy, which receives the row, the field
        /// name and whether the row is the new-item row. For example, an editable column on the
        /// new-item row is locked only if IsEditable returns false when newItemRow is true.
        /// </summary>
        bool IsCellReadonly(GridView view, int rowHandle, GridColumn column)
        {
            bool readOnly = view.OptionsBehavior.ReadOnly || column.ReadOnly;

            if (!readOnly)
            {
                var row = view.GetRow(rowHandle);
                var policy = policyManager.GetPolicyBy(row);
                bool newItemRow = view.IsNewItemRow(rowHandle);

                readOnly = !policy.IsEditable(row, column.FieldName, newItemRow);
            }

            return readOnly;

        }

        /// <summary>
        /// A button edit set to HideTextEditor is left unchanged. Any other button edit is switched
        /// between DisableTextEditor and Standard, and its first button is hidden while read-only,
        /// so Buttons must hold at least one entry. Lookups only change their text style, and other
        /// editor kinds are not touched. The change stays on the repository item until the next
        /// ShowingEditor sets it again.
        /// </summary>
        void AdjustRepositoryItem(RepositoryItem repositoryItem, bool readOnly)
        {
            if (repositoryItem is RepositoryItemButtonEdit edit)
            {
                if (edit.TextEditStyle != DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor)
                {
                    edit.TextEditStyle = readOnly
                        ? DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor
                        : DevExpress.XtraEditors.Controls.TextEditStyles.Standard;

                    edit.Buttons[0].Visible = !readOnly;
                }
            }
            else if (repositoryItem is RepositoryItemLookUpEditBase lookUpEditBase)
            {
                lookUpEditBase.TextEditStyle = readOnly
                    ? DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor
                    : DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            }
        }

        /// <summary>
        /// Returns null when the view info is not a GridViewInfo, when the focused row is not a
        /// data row (for example a group row), or when the focused column has no cell info.
        /// </summary>
        RepositoryItem GetFocusedRepositoryItem(GridView view)
        {
            RepositoryItem editor = null;

            if (view.GetViewInfo() is GridViewInfo viewInfo && viewInfo.RowsInfo.FindRow(view.FocusedRowHandle) is GridDataRowInfo rowInfo)
            {
                editor = rowInfo.Cells[view.FocusedColumn]?.Editor;
            }

            return editor;
        }
    }
}

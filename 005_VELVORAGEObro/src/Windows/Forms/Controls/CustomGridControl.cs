/*
 * Extends the grid control with multi-row editing, Tab navigation across master and detail rows,
 * greyed-out bool cells, null-value prompts in cells, optional tooltips and automatic height. The
 * constructor sets up tooltips, clipboard access and key-based row deletion, and Load hooks each
 * view's events through setViewEvents. From then on the view handlers drive the behaviour: a
 * finished edit of a check or popup editor is copied to every selected row, and committing the
 * new-item row opens its first detail. Whenever rows change or expand, ResizeBestFit recomputes
 * the height. Per-view layout moves through settingStore: it is written when views register or the
 * ControlSettings property is set, and read back when views are removed or the property is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class CustomGridControl : GridControl, IAutoBindControl, ISettingsControl
    {
        /// <summary>
        /// Serializable holder for saved grid layouts, as handed in and out through the
        /// ControlSettings property.
        /// </summary>
        [Serializable]
        public new class GridSettings : ControlSettings
        {
            /// <summary>
            /// String-keyed layout texts; the code here never reads or writes this dictionary
            /// directly.
            /// </summary>
            public Dictionary<string, string> ViewLayouts { get; set; }

            public GridSettings() : base() { }
        }
        /// <summary>
        /// Shared between the view register/remove handlers and ControlSettings, so settings
        /// assigned before a view exists are still applied when that view is registered.
        /// </summary>
        private GridSettingsStore settingStore = new GridSettingsStore();
        private ToolTipController tipctrl;
        /// <summary>
        /// Bitmap taken from a temporary ErrorProvider's icon, kept for the control's lifetime and
        /// put on editors that reject their input.
        /// </summary>
        private Image errorIcon;
        private IContainer components;
        private GridView gridView1;
        /// <summary>
        /// Read by both the BindValue setter and the ControlSettings setter to decide whether
        /// master row 0 is expanded.
        /// </summary>
        private bool expandFirstRow = true;
        /// <summary>
        /// Selected cells in read-only columns are painted with these system highlight colours in
        /// gridView_RowCellStyle.
        /// </summary>
        private Color highlightBackColor = AppearanceHelper.GetSystemColor(SystemColors.Highlight);
        private Color highlightForeColor = AppearanceHelper.GetSystemColor(SystemColors.HighlightText);

        /// <summary>
        /// Tooltip content comes from GetActiveObjectInfo, but BeforeShow decides whether it is
        /// shown, so both handlers are needed.
        /// </summary>
        public CustomGridControl()
        {
            InitializeComponent();
            this.tipctrl = new ToolTipController();
            this.ToolTipController = this.tipctrl;
            this.tipctrl.BeforeShow += new ToolTipControllerBeforeShowEventHandler(this.tipctrl_BeforeShow);
            this.tipctrl.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.tipctrl_GetActiveObjectInfo);
            // Only the icon is needed, so the provider is disposed at once and a bitmap copy is
            // kept.
            using (ErrorProvider errorprovide = new ErrorProvider())
            {
                this.errorIcon = errorprovide.Icon.ToBitmap();
            }
            // Neither initializer is stored in a field; the deletion one asks CanDeleteRow, so
            // DeletingRow subscribers can veto a delete.
            new GridControlClipboardInitializer(this, new ClipboardAccess(), null, null);
            new GridControlDeleteRowsByKeyInitializer(this, null, (() => { return CanDeleteRow(); }));
        }

        /// <summary>
        /// Skipped in design mode so that designer-time views do not get runtime behaviour.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                foreach (GridView view in this.Views)
                {
                    new GridViewSelectAllByColumnButtonClickInitializer(view);
                }
            }
        }

        /// <summary>
        /// When false, ResizeBestFit does nothing and the height stays as laid out.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoResize { get; set; }

        /// <summary>
        /// Checked in tipctrl_BeforeShow; tooltip text is still computed while this is false, but
        /// it is never displayed.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowToolTip { get; set; }

        /// <summary>
        /// Passes through the settings store's own flag.
        /// </summary>
        public bool IsSetting
        {
            get { return this.settingStore.IsSetting; }
        }

        /// <summary>
        /// When true, master row 0 is expanded after binding and after settings are restored.
        /// </summary>
        [DefaultValue(true)]
        public bool ExpandFirstRow
        {
            get { return this.expandFirstRow; }
            set { this.expandFirstRow = value; }
        }

        /// <summary>
        /// Builds filter tooltips for the view under the mouse; other hit areas get no tooltip
        /// info, so nothing is shown for them.
        /// </summary>
        private void tipctrl_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != this) return;

            GridView view = this.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null) return;
            GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);

            // A row-cell hit with a negative row handle is a cell outside the data rows, and it
            // gets the general filter hint.
            if (hi.HitTest == GridHitTest.RowCell && hi.RowHandle < 0)
            {
                e.Info = new ToolTipControlInfo(ml.ml_string(395, "Filter"), ml.ml_string(4563, "Definieren sie für eine oder mehrere Spalten einen Filter\num die Ergebnismenge einzuschränken."), ml.ml_string(395, "Filter"));
                return;
            }

            // For a hit on the auto-filter row itself, the caption carries the column's text, so
            // each column gets its own title.
            if (hi.HitTest == GridHitTest.Row && hi.RowHandle == GridControl.AutoFilterRowHandle)
            {
                string caption = ml.ml_string(4564, "Filter ") + hi.Column.ToString();
                string description = ml.ml_string(4565, "Tragen Sie hier einen gültigen Wert ein\num die Ansicht nach diesem zu filtern.");
                e.Info = new ToolTipControlInfo(caption, description, caption.ToString());
            }
        }

        private void tipctrl_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            e.Show = this.ShowToolTip;
        }

        /// <summary>
        /// Returns true when there are no subscribers; a single DeletingRow subscriber setting
        /// Cancel is enough to block the delete.
        /// </summary>
        private bool CanDeleteRow()
        {
            CancelEventArgs evtArgs = new CancelEventArgs();
            if (this.DeletingRow != null)
                this.DeletingRow(this, evtArgs);
            return !evtArgs.Cancel;
        }

        /// <summary>
        /// Tab is handled in two cases: the untouched new-item row with its last visible column
        /// focused (leave the view), and the last visible column of any other row (enter the first
        /// detail). All other keys go to the base handler.
        /// </summary>
        protected override bool ProcessGridKeys(KeyEventArgs keys, bool onlyEvent)
        {
            // custom tab key behavior
            // exit control if last row has been commited and last column focused
            if (keys.KeyCode == Keys.Tab)
            {
                GridView focusedView = this.FocusedView as GridView;
                // Leaving requires an unmodified new-item row, no Shift and focus on the last
                // visible column; Shift+Tab never takes this path.
                if (!focusedView.FocusedRowModified && keys.Modifiers == Keys.None && focusedView.IsNewItemRow(focusedView.FocusedRowHandle) && focusedView.FocusedColumn.VisibleIndex == focusedView.VisibleColumns.Count - 1)
                {
                    // weiterleiten events abfangen (Pending changes)
                    if (focusedView.IsEditing)
                    {
                        focusedView.CloseEditor();
                    }

                    if (focusedView.IsDetailView)
                    {
                        // move up one level - maybe multiple times
                        GridView parentView = (GridView)focusedView.ParentView;
                        // Index of the current detail among the parent row's relations, used as
                        // the starting point when searching for the next sibling detail.
                        int level = parentView.GetRelationIndex(parentView.FocusedRowHandle, focusedView.LevelName);
                        focusedView = null;
                        // Tries each later relation in order, expanding it, until one yields a
                        // GridView. For example, with three relations and the current detail at
                        // index 0, indexes 1 and then 2 are tried; if neither gives a grid view,
                        // the loop ends with focusedView still null.
                        while (level >= 0 && level < parentView.GetRelationCount(parentView.FocusedRowHandle) - 1 && focusedView == null)
                        {
                            level++;
                            parentView.SetMasterRowExpandedEx(parentView.FocusedRowHandle, level, true);
                            focusedView = parentView.GetDetailView(parentView.FocusedRowHandle, level) as GridView;
                        }
                        // With no further sibling detail, focus goes back to the parent view.
                        if (focusedView == null) focusedView = parentView;

                        this.FocusedView = focusedView;
                        focusedView.FocusedColumn = focusedView.Columns[0];

                        // && binds tighter than ||, so this is either (no modifier, last row, last
                        // visible column) or (Shift, first row, first visible column); only then
                        // does focus leave the grid.
                        if (keys.Modifiers == Keys.None && focusedView.IsLastRow && focusedView.FocusedColumn.VisibleIndex == focusedView.VisibleColumns.Count - 1 || keys.Modifiers == Keys.Shift && focusedView.IsFirstRow && focusedView.FocusedColumn.VisibleIndex == 0)
                        {
                            // weiterleiten events abfangen (Pending changes)
                            if (focusedView.IsEditing)
                            {
                                focusedView.CloseEditor();
                            }
                            // move to next control or previous control - if last row
                            this.FindForm().SelectNextControl(this, keys.Modifiers == Keys.None, true, true, true);
                        }
                        return true;
                    }
                    else
                    {
                        // Queues Ctrl+Tab through the keyboard input; execution then falls through
                        // to the base handler with the original Tab.
                        SendKeys.Send("^{TAB}");
                    }
                }
                else if (focusedView.FocusedColumn != null && focusedView.FocusedColumn.VisibleIndex == focusedView.VisibleColumns.Count - 1)
                {
                    // A null result means there is no grid detail at relation 0, and the base
                    // handler takes the key.
                    GridView detailView = focusedView.GetDetailView(focusedView.FocusedRowHandle, 0) as GridView;
                    if (detailView != null)
                    {
                        focusedView.SetMasterRowExpandedEx(focusedView.FocusedRowHandle, 0, true);
                        this.FocusedView = detailView;
                        detailView.FocusedColumn = detailView.Columns[0];
                        // Focus lands on the first data row and the first column of the detail.
                        detailView.FocusedRowHandle = 0;
                        return true;
                    }
                }
            }
            return base.ProcessGridKeys(keys, onlyEvent);
        }

        /// <summary>
        /// Runs once per load and only outside design mode. Every view in the collection gets the
        /// shared handlers, opens its editor on mouse down and allows multi-selection.
        /// </summary>
        private void CustomGridControl_Load(object sender, EventArgs e)
        {
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                foreach (ColumnView view in this.ViewCollection)
                {
                    this.setViewEvents(view);
                    view.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
                    view.OptionsSelection.MultiSelect = true;
                    // correct scroll wheel behavior for detail grid
                    GridView gridview = view as GridView;
                    // Only detail views change their scrolling; the main view keeps its own
                    // settings.
                    if (gridview != null && gridview != this.MainView)
                    {
                        gridview.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
                        gridview.ScrollStyle = ScrollStyleFlags.LiveVertScroll;
                    }
                }
            }
            this.Width = 0;
        }

        /// <summary>
        /// Each handler is removed before it is added, so calling this again for the same view does
        /// not attach it twice.
        /// </summary>
        private void setViewEvents(ColumnView view)
        {
            view.RowUpdated -= new RowObjectEventHandler(this.view_RowUpdated);
            view.RowUpdated += new RowObjectEventHandler(this.view_RowUpdated);

            if (view is GridView)
            {
                GridView gridview = (GridView)view;
                gridview.CustomDrawCell -= new RowCellCustomDrawEventHandler(this.CustomGridControl_CustomDrawCell);
                gridview.ShowingEditor -= new CancelEventHandler(this.CustomGridControl_ShowingEditor);
                gridview.CustomDrawCell += new RowCellCustomDrawEventHandler(this.CustomGridControl_CustomDrawCell);
                gridview.ShowingEditor += new CancelEventHandler(this.CustomGridControl_ShowingEditor);

                gridview.MasterRowCollapsed -= this.gridView_MasterRowCollapsed;
                gridview.MasterRowExpanded -= this.gridView_MasterRowExpanded;
                gridview.DataSourceChanged -= this.GridView_DataSourceChanged;
                gridview.DataSourceChanged += this.GridView_DataSourceChanged;

                gridview.MasterRowExpanded += this.gridView_MasterRowExpanded;
                gridview.MasterRowCollapsed += this.gridView_MasterRowCollapsed;
                gridview.CustomColumnDisplayText -= this.gridView_CustomColumnDisplayText;
                gridview.CustomColumnDisplayText += this.gridView_CustomColumnDisplayText;
                gridview.RowCellStyle -= this.gridView_RowCellStyle;
                gridview.RowCellStyle += this.gridView_RowCellStyle;
                gridview.InvalidValueException -= this.gridView_InvalidValueException;
                gridview.InvalidValueException += this.gridView_InvalidValueException;
                gridview.MouseDown -= this.gridView_MouseDown;
                gridview.MouseDown += this.gridView_MouseDown;
                gridview.ShownEditor -= this.gridView_ShownEditor;
                gridview.ShownEditor += this.gridView_ShownEditor;
            }
        }
        /// <summary>
        /// A new data source can change the row count, so the height is recomputed.
        /// </summary>
        private void GridView_DataSourceChanged(object sender, EventArgs e)
        {
            this.ResizeBestFit();
        }

        /// <summary>
        /// Hooks the editor that has just opened so its first value change can be spread over the
        /// selection; repositoryItem_EditValueChanged unhooks it again.
        /// </summary>
        private void gridView_ShownEditor(object sender, EventArgs e)
        {
            BaseEdit edit = (sender as GridView).ActiveEditor;
            edit.EditValueChanged -= this.repositoryItem_EditValueChanged;
            edit.EditValueChanged += this.repositoryItem_EditValueChanged;
        }

        /// <summary>
        /// A plain click inside a multi-row selection would normally reduce the selection to one
        /// row; this keeps the selection and opens the clicked cell's editor instead.
        /// </summary>
        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
            // Shift or Ctrl clicks keep the grid's normal selection behaviour.
            if (hitInfo.InRowCell && (ModifierKeys & (Keys.Shift | Keys.Control)) == Keys.None)
            {
                int[] selectedRows = view.GetSelectedRows();
                // The clicked row must already be one of at least two selected rows; otherwise the
                // default click handling applies.
                if (selectedRows.Length > 1 && new List<int>(selectedRows).Contains(hitInfo.RowHandle))
                {
                    view.FocusedRowHandle = hitInfo.RowHandle;
                    view.FocusedColumn = hitInfo.Column;
                    view.ShowEditor();
                    if (view.OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown)
                    {
                        BaseEdit edit = view.ActiveEditor;
                        if (edit != null)
                        {
                            // The click position is converted from grid coordinates to screen and
                            // then to editor coordinates, so the editor reacts as if it had been
                            // clicked directly.
                            edit.SendMouse(edit.PointToClient(view.GridControl.PointToScreen(e.Location)), e.Button);
                        }
                    }
                    // Marking the event handled stops the grid's own mouse-down processing, which
                    // would otherwise change the selection.
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        /// <summary>
        /// Raised around the multi-row write in repositoryItem_EditValueChanged, so listeners can
        /// tell when a batch update starts and ends.
        /// </summary>
        public event EventHandler RowUpdating;
        public event EventHandler RowUpdated;

        private void OnRowUpdating()
        {
            if (RowUpdating != null)
                RowUpdating(this, EventArgs.Empty);
        }

        private void OnRowUpdated()
        {
            if (RowUpdated != null)
                RowUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires for the active editor. New-item rows are left alone, and on those rows the handler
        /// also stays attached.
        /// </summary>
        private void repositoryItem_EditValueChanged(object sender, EventArgs e)
        {
            GridView view = (GridView)this.FocusedView;
            if (!view.IsNewItemRow(view.FocusedRowHandle))
            {
                BaseEdit edit = (sender as BaseEdit);
                // Detached after the first change so one edit triggers at most one propagation.
                edit.EditValueChanged -= this.repositoryItem_EditValueChanged;
                // Only check and popup editors are copied at once; text-like editors keep the
                // edited value just in the focused row.
                if (edit is CheckEdit || edit is PopupBaseEdit)
                {
                    OnRowUpdating();
                    view.PostEditor();
                    view.UpdateCurrentRow();
                    int[] selectedRows = view.GetSelectedRows();
                    object editValue = edit.EditValue;
                    // The edit value is read after posting and is written into every selected row,
                    // the focused row included.
                    SetValueToRows(view, view.FocusedColumn, selectedRows, editValue);
                    OnRowUpdated();
                }
            }
        }

        private void SetValueToRows(GridView view, GridColumn column, int[] rows, object editValue)
        {
            // With one row or none, the value is already in place after PostEditor, so nothing is
            // written again.
            if (rows.Length > 1)
            {
                view.BeginDataUpdate();
                for (int i = 0; i < rows.Length; i++)
                {
                    view.SetRowCellValue(rows[i], column, editValue);
                }
                view.EndDataUpdate();
            }
        }

        //Markieren von Feldern mit falscher/ungültiger Eingabe
        private void gridView_InvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            GridView view = sender as GridView;
            BaseEdit activeControl = view.ActiveEditor;
            if (activeControl != null)
            {
                // The active editor takes the icon kept from the constructor, which marks the
                // field with the invalid entry.
                activeControl.ErrorIcon = errorIcon;
            }
        }

        /// <summary>
        /// Returns the editor's prompt text when the cell counts as empty, else null. Only
        /// text-based repository items with a non-empty prompt qualify.
        /// </summary>
        private string GetEditItemNullValuePrompt(RepositoryItem columnEdit, object cellValue)
        {
            RepositoryItemTextEdit textEdit = columnEdit as RepositoryItemTextEdit;
            if (textEdit != null && !string.IsNullOrEmpty(textEdit.NullValuePrompt))
            {
                // null and DBNull always count as empty; "" counts only if the editor shows its
                // prompt for empty values. For example, a cell value of "" with that option off
                // returns null.
                if (cellValue == null || cellValue == DBNull.Value || (cellValue.ToString() == string.Empty && textEdit.NullValuePromptShowForEmptyValue))
                {
                    return textEdit.NullValuePrompt;
                }
            }
            return null;
        }

        private void gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Read-only cells of selected rows are painted with the highlight colours; editable
            // cells keep the view's normal look.
            if (((GridView)sender).IsRowSelected(e.RowHandle) && !e.Column.OptionsColumn.AllowEdit)
            {
                e.Appearance.BackColor = highlightBackColor;
                e.Appearance.BackColor2 = highlightBackColor;
                e.Appearance.ForeColor = highlightForeColor;
            }
            else if (GetEditItemNullValuePrompt(e.Column.ColumnEdit, e.CellValue) != null)
            {
                // Greys the text that gridView_CustomColumnDisplayText puts in place of an empty
                // value, using the same test.
                e.Appearance.Options.UseForeColor = true;
                e.Appearance.ForeColor = Color.Gray;
            }
        }

        private void gridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            string prompt = GetEditItemNullValuePrompt(e.Column.ColumnEdit, e.Value);
            if (prompt != null)
            {
                e.DisplayText = prompt;
            }
        }

        /// <summary>
        /// Expanding or collapsing a detail changes the content height, so both handlers refit.
        /// </summary>
        private void gridView_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            this.ResizeBestFit();
        }

        private void gridView_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            this.ResizeBestFit();
        }

        /// <summary>
        /// Subscribers can cancel to block bool editing (ShowingBoolCell), to draw a greyed check
        /// box (PaintBoolCellEditable), or to veto row deletion (DeletingRow).
        /// </summary>
        public event EventHandler<CancelEventArgs> ShowingBoolCell;
        public event EventHandler<CancelEventArgs> PaintBoolCellEditable;
        public event EventHandler<CancelEventArgs> DeletingRow;

        /// <summary>
        /// The view is passed as the sender. With no subscribers the result is true, so editing is
        /// allowed.
        /// </summary>
        private bool OnShowingBoolCell(GridView view)
        {
            bool result = true;
            if (ShowingBoolCell != null)
            {
                CancelEventArgs cancelArgs = new CancelEventArgs();
                ShowingBoolCell(view, cancelArgs);
                result = !cancelArgs.Cancel;
            }
            return result;
        }

        /// <summary>
        /// The draw arguments are passed as the sender so subscribers can inspect row and column.
        /// The result is true, meaning normal drawing, unless a subscriber cancels.
        /// </summary>
        private bool OnPaintBoolCellEditable(RowCellCustomDrawEventArgs e)
        {
            bool result = true;
            if (PaintBoolCellEditable != null)
            {
                CancelEventArgs cancelArgs = new CancelEventArgs();
                PaintBoolCellEditable(e, cancelArgs);
                result = !cancelArgs.Cancel;
            }
            return result;
        }

        /// <summary>
        /// Draws the check box of a bool cell greyed out when a PaintBoolCellEditable subscriber
        /// cancels; other cells are drawn as usual.
        /// </summary>
        private void CustomGridControl_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Non-bool columns, and bool cells no subscriber cancels, are left to the grid's own
            // drawing.
            if (e.Column?.ColumnType != typeof(bool) || OnPaintBoolCellEditable(e))
            {
                return;
            }
            int size = 13;
            // Centres a 13-pixel box in the cell. For example, bounds X=100, Width=60, Y=20,
            // Height=21 give a box at (123, 24).
            Rectangle box = new Rectangle(e.Bounds.X + (e.Bounds.Width - size) / 2, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size);
            // Only a boxed true counts as checked; false, null and DBNull draw an empty inactive
            // box.
            ButtonState state = ButtonState.Inactive | (e.CellValue is true ? ButtonState.Checked : ButtonState.Normal);
            ControlPaint.DrawCheckBox(e.Graphics, box, state);
            // Handled stops the grid from drawing its own check box over this one.
            e.Handled = true;
        }

        /// <summary>
        /// Only bool columns are checked; the editor is cancelled when a ShowingBoolCell subscriber
        /// cancels.
        /// </summary>
        private void CustomGridControl_ShowingEditor(object sender, CancelEventArgs e)
        {
            GridView view = sender as GridView;
            if (view.FocusedColumn != null && view.FocusedColumn.ColumnType == typeof(bool))
            {
                e.Cancel = !OnShowingBoolCell(view);
            }
        }

        /// <summary>
        /// Runs for every committed row but acts only when the new-item row was committed. It then
        /// opens the first detail of the focused row and starts a new row in it.
        /// </summary>
        private void view_RowUpdated(object sender, RowObjectEventArgs e)
        {
            GridView gridview = sender as GridView;

            if (!gridview.IsNewItemRow(e.RowHandle)) return;
            // insert new row
            gridview.SetMasterRowExpanded(gridview.FocusedRowHandle, true);
            // A null result means the first relation gives no grid detail; then only the height is
            // refit.
            GridView detailview = gridview.GetDetailView(gridview.FocusedRowHandle, 0) as GridView;

            if (detailview != null)
            {
                detailview.AddNewRow();
                // Focus change and editor opening are deferred with BeginInvoke until the current
                // update has finished; without a window handle, BeginInvoke is not possible and
                // this step is skipped.
                if (this.IsHandleCreated)
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        this.FocusedView = detailview;
                        detailview.ShowEditor();
                    }));
            }

            this.ResizeBestFit();
        }
        /// <summary>
        /// Sets Height to the main view's content height when AutoResize is on; otherwise this does
        /// nothing.
        /// </summary>
        public void ResizeBestFit()
        {
            if (AutoResize)
            {
                GridViewInfo viewinfo = this.MainView.GetViewInfo() as GridViewInfo;
                this.BeginUpdate();
                // The rectangle has no size limit, so the height measured is the full content
                // height rather than the visible part.
                int prefheight = viewinfo.CalcRealViewHeight(new Rectangle(0, 0, int.MaxValue, int.MaxValue), true);
                this.EndUpdate();
                this.Height = prefheight;
            }
        }

        public event EventHandler BindValueChanged;

        /// <summary>
        /// Reads and writes the DataSource of the BindingSource set as this control's DataSource;
        /// any other DataSource type makes the cast throw. Setting a value expands row 0 if
        /// ExpandFirstRow is set and refits the height.
        /// </summary>
        [DefaultValue(null)]
        public object BindValue
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode) return null;
                return ((BindingSource)this.DataSource).DataSource;
            }
            set
            {
                ((BindingSource)this.DataSource).DataSource = value;
                if (this.ExpandFirstRow)
                {
                    ((GridView)this.MainView).ExpandMasterRow(0);
                }
                this.ResizeBestFit();
            }
        }

        public void OnBindValueChanged()
        {
            if (this.BindValueChanged != null) this.BindValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// A view registered later, such as a detail view, takes its stored settings here.
        /// </summary>
        private void CustomGridControl_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            this.settingStore.SettingsToView((GridView)e.View);
        }

        /// <summary>
        /// A view's state is written back to the store before the view goes away.
        /// </summary>
        private void CustomGridControl_ViewRemoved(object sender, ViewOperationEventArgs e)
        {
            this.settingStore.ViewToSettings((GridView)e.View);
        }

        #region ISettingsControl Members

        public string Ident { get; set; }

        /// <summary>
        /// Reading writes the state of every current view into the store first, so the returned
        /// settings are up to date. Setting replaces the stored settings and applies them to all
        /// level templates.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public ControlSettings ControlSettings
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode) return null;
                foreach (GridView view in this.Views)
                {
                    this.settingStore.ViewToSettings(view);
                }
                return this.settingStore.Settings;
            }
            set
            {
                GridSettings gs = value as GridSettings;
                if (gs != null)
                {
                    // Begin is paired with End below; End runs whether or not the value was a
                    // GridSettings.
                    this.settingStore.Begin();
                    this.settingStore.Settings = gs;
                    // Templates are updated so that detail views created later from them also take
                    // the restored settings.
                    RestoreTemplateView(this.LevelTree);
                    if (this.ExpandFirstRow)
                    {
                        ((GridView)this.MainView).ExpandMasterRow(0);
                    }
                }
                this.settingStore.End();
            }
        }

        /// <summary>
        /// Depth-first walk of the level tree. Each node's LevelTemplate is cast to GridView, so a
        /// level with any other view type would throw.
        /// </summary>
        private void RestoreTemplateView(GridLevelNode node)
        {
            var view = (GridView)node.LevelTemplate;
            this.settingStore.SettingsToView(view);
            foreach (GridLevelNode child in node.Nodes)
            {
                RestoreTemplateView(child);
            }
        }

        public void RestoreSettings()
        {
        }

        public void SaveSettings()
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: one GridView as the main view, and only detail levels defined in
        /// the level tree are shown. Load, ViewRegistered and ViewRemoved are the entry points that
        /// connect the rest of the class.
        /// </summary>
        private void InitializeComponent()
        {
            gridView1 = new GridView();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();

            // 
            // gridView1
            //
            gridView1.GridControl = this;
            gridView1.Name = "gridView1";

            // 
            // gridControl1
            // 
            MainView = gridView1;
            ShowOnlyPredefinedDetails = true;
            ViewCollection.AddRange(new BaseView[] { gridView1 });

            Load += new EventHandler(this.CustomGridControl_Load);
            ViewRegistered += new ViewOperationEventHandler(this.CustomGridControl_ViewRegistered);
            ViewRemoved += new ViewOperationEventHandler(this.CustomGridControl_ViewRemoved);
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}

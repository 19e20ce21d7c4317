/*
 * Turns one grid column, picked by field name, into a button-only cell that runs a calendar
 * command for the focused row. The cell shows an Outlook icon only when that row has a Kalender
 * value. Setup runs on every BeforeAdjustColumns of the AutoGridColumnManager and covers every
 * GridView in the grid's ViewCollection, so views and columns created after construction are
 * covered too. The command's Executed event closes the main view's active editor.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.DAL;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class KalenderButtonInitializer
    {
        private readonly string buttonColumnFieldName;
        private readonly ICommand showKalenderCommand;
        private readonly AutoGridColumnManager autoGridColumnManager;

        public KalenderButtonInitializer(DefaultCommand showKalenderCommand, AutoGridColumnManager autoGridColumnManager, string columnFieldName)
        {
            this.buttonColumnFieldName = columnFieldName;
            this.showKalenderCommand = showKalenderCommand;
            this.autoGridColumnManager = autoGridColumnManager;
            // Setup is tied to column adjustment, not done once, because the column may not exist
            // yet at construction.
            this.autoGridColumnManager.BeforeAdjustColumns += AutoGridColumnManager_BeforeAdjustColumns;
            showKalenderCommand.Executed += (_, __) =>
            {
                autoGridColumnManager.GridControl.MainView.CloseEditor();
            };
        }

        private void AutoGridColumnManager_BeforeAdjustColumns(object sender, EventArgs e)
        {
            InitButtons();
            InitEvents();
        }

        private void InitButtons()
        {
            // One repository item is created per setup run and shared by the matching column of
            // every view.
            var edit = CreateKalenderButton();
            foreach (GridView view in autoGridColumnManager.GridControl.ViewCollection)
            {
                AddKalenderButtonToColumn(view, edit);
            }
        }

        private void InitEvents()
        {
            foreach (GridView view in autoGridColumnManager.GridControl.ViewCollection)
            {
                // Detaching before attaching keeps the handler attached exactly once per view,
                // however often BeforeAdjustColumns fires.
                view.CustomDrawCell -= View_CustomDrawCell;
                view.CustomDrawCell += View_CustomDrawCell;
            }
        }

        private RepositoryItemButtonEdit CreateKalenderButton()
        {
            var edit = new RepositoryItemButtonEdit();
            // The default first button becomes a glyph button, and hiding the text editor leaves
            // only the button in the cell.
            edit.Buttons[0].Kind = ButtonPredefines.Glyph;
            edit.TextEditStyle = TextEditStyles.HideTextEditor;
            edit.ButtonClick += Edit_ButtonClick;
            return edit;
        }

        private void AddKalenderButtonToColumn(GridView view, RepositoryItemButtonEdit edit)
        {
            // Views that have no column with this field name are skipped.
            var column = view.Columns.ColumnByFieldName(buttonColumnFieldName);
            if (column != null)
            {
                column.ColumnEdit = edit;
                column.Caption = "Kalender";
            }
        }

        private void View_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == buttonColumnFieldName)
            {
                // The image is set on the shared repository item's button just before each cell is
                // drawn, so every cell draws with the image worked out for its own row.
                var view = (GridView)sender;
                ((RepositoryItemButtonEdit) e.Column.ColumnEdit).Buttons[0].Image = GetImage(view, e.RowHandle);
            }
        }

        private Image GetImage(GridView view, int rowHandle)
        {
            Image result = null;
            // GetDataRow returns null for rows without a DataRow, such as group rows, and those
            // cells get no image.
            var row = view.GetDataRow(rowHandle);
            if (row != null)
            {
                var item = new VorgangsartItem(row);
                // A non-empty Kalender value gives the Outlook icon; an empty or missing one
                // leaves the image null, so no glyph is drawn.
                if (!string.IsNullOrEmpty(item.Kalender))
                {
                    result = Icons16.MIME_Outlook_16x16;
                }
            }
            return result;
        }

        private void Edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The focused row of the view the click came from is used.
            var view = (GridView) autoGridColumnManager.GridControl.FocusedView;
            var item = view.GetFocusedRow();
            // The focused row object is passed as the command parameter.
            Command.Execute(showKalenderCommand, item);
        }
    }
}

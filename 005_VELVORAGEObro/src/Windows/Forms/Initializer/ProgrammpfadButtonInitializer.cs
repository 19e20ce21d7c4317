/*
 * Puts a read-only button editor into the grid column named by columnFieldName, with one button to
 * choose a program path and one to clear it. Before the AutoGridColumnManager adjusts its columns,
 * a fresh editor is built and assigned to that column in every view of the grid. The buttons do
 * not edit the cell themselves. They run the choose or clear command with the main view's focused
 * row as parameter, and once either command has executed, the main view's open editor is closed.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.Ressource;
using System;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    class ProgrammpfadButtonInitializer
    {
        readonly string buttonColumnFieldName;
        readonly DefaultCommand chooseProgrammpfadCommand;
        readonly DefaultCommand clearProgrammpfadCommand;
        /// <summary>
        /// Supplies the grid control and its views; its BeforeAdjustColumns event drives the setup.
        /// </summary>
        readonly AutoGridColumnManager autoGridColumnManager;

        public ProgrammpfadButtonInitializer(
            DefaultCommand chooseProgrammpfadCommand,
            DefaultCommand clearProgrammpfadCommand,
            AutoGridColumnManager autoGridColumnManager,
            string columnFieldName)
        {
            this.clearProgrammpfadCommand = clearProgrammpfadCommand;
            buttonColumnFieldName = columnFieldName;
            this.chooseProgrammpfadCommand = chooseProgrammpfadCommand;
            this.autoGridColumnManager = autoGridColumnManager;

            this.autoGridColumnManager.BeforeAdjustColumns += AutoGridColumnManager_BeforeAdjustColumns;
            // Closing the editor after each command ends in-place editing of the cell that hosts
            // the buttons.
            chooseProgrammpfadCommand.Executed += (_, __) => autoGridColumnManager.GridControl.MainView.CloseEditor();
            clearProgrammpfadCommand.Executed += (_, __) => autoGridColumnManager.GridControl.MainView.CloseEditor();
        }

        void AutoGridColumnManager_BeforeAdjustColumns(object sender, System.EventArgs e)
        {
            // Runs on every column adjustment, so a new editor replaces any earlier one.
            InitEdits();
        }

        void InitEdits()
        {
            // One editor instance is shared by the matching columns of all views.
            var programmpfadEdit = CreateProgrammpfadEdit();
            // Every view in ViewCollection is cast to GridView; a view of another type would throw
            // an InvalidCastException.
            foreach (GridView view in autoGridColumnManager.GridControl.ViewCollection)
            {
                AddProgrammpfadButtonToColumn(view, programmpfadEdit);
            }
        }

        RepositoryItemButtonEdit CreateProgrammpfadEdit()
        {
            var edit = new RepositoryItemButtonEdit();
            ConfigureProgrammpfadEdit(edit);
            // The default buttons are removed so that only the two added buttons remain, in this
            // order: choose, then clear.
            RemoveButtons(edit);
            AddChooseProgrammpfadButton(edit);
            AddClearProgrammpfadButton(edit);
            return edit;
        }

        private void ConfigureProgrammpfadEdit(RepositoryItemButtonEdit edit)
        {
            edit.TextEditStyle = TextEditStyles.Standard;
            // Read-only, so the path changes only through the commands, not by typing.
            edit.ReadOnly = true;
        }

        private void RemoveButtons(RepositoryItemButtonEdit edit)
        {
            edit.Buttons.Clear();
        }

        void AddClearProgrammpfadButton(RepositoryItemButtonEdit edit)
        {
            EditorButton button = new EditorButton();
            button.Kind = ButtonPredefines.Glyph;
            button.ImageOptions.Image = Icons16.Delete_Red_16x16;
            button.Click += ClearProgrammpfad_Click;
            edit.Buttons.Add(button);
        }

        void AddChooseProgrammpfadButton(RepositoryItemButtonEdit edit)
        {
            EditorButton button = new DevExpress.XtraEditors.Controls.EditorButton();
            button.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            button.Caption = "...";
            button.Click += ChooseProgrammpfad_Click;
            edit.Buttons.Add(button);
        }

        void ChooseProgrammpfad_Click(object sender, System.EventArgs e)
        {
            ExecuteCommandOnFocusedRow(chooseProgrammpfadCommand);
        }

        void ClearProgrammpfad_Click(object sender, EventArgs e)
        {
            ExecuteCommandOnFocusedRow(clearProgrammpfadCommand);
        }

        void AddProgrammpfadButtonToColumn(GridView view, RepositoryItemButtonEdit edit)
        {
            GridColumn column = view.Columns.ColumnByFieldName(buttonColumnFieldName);
            // Views without the column are left unchanged.
            if (column is not null)
            {
                column.ColumnEdit = edit;
            }
        }

        void ExecuteCommandOnFocusedRow(System.Windows.Input.ICommand command)
        {
            // The row is always taken from MainView, which must be a GridView for this cast to
            // succeed.
            var focused_row = ((GridView)autoGridColumnManager.GridControl.MainView).GetFocusedRow();
            Command.Execute(command, focused_row);
        }
    }
}

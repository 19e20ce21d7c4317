/*
 * Turns the column with the given field name in every view of an AutoGridColumnManager's grid into
 * a "Kalender" button column. Each time the manager is about to adjust columns, a fresh button
 * editor is assigned to that column and draw handlers are attached. While cells are drawn, the
 * shared button gets an Outlook icon only for rows whose VorgangsartItem has a Kalender value.
 * Clicking runs the calendar command with the focused row, and whenever the command executes the
 * grid's main view closes its active editor.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.DAL;
using VELVORA.Ressource;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Input;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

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
			this.autoGridColumnManager.BeforeAdjustColumns += AutoGridColumnManager_BeforeAdjustColumns;
			showKalenderCommand.Executed += (_, __) => {autoGridColumnManager.GridControl.MainView.CloseEditor(); };
		}

		private void AutoGridColumnManager_BeforeAdjustColumns(object sender, EventArgs e)
		{
			InitButtons();
			InitEvents();
		}

		private void InitButtons()
		{
			// One editor instance is shared by all views, and each adjustment replaces the
			// previous one.
			RepositoryItemButtonEdit buttonEdit = CreateKalenderButton();

			foreach (GridView gridView in autoGridColumnManager.GridControl.ViewCollection)
			{
				AddKalenderButtonToColumn(gridView, buttonEdit);
			}
		}

		private void InitEvents()
		{
			foreach (GridView view in autoGridColumnManager.GridControl.ViewCollection)
			{
				// Removing before adding keeps a single handler per view even though
				// BeforeAdjustColumns may fire many times.
				view.CustomDrawCell -= View_CustomDrawCell;
				view.CustomDrawCell += View_CustomDrawCell;
			}
		}

		private RepositoryItemButtonEdit CreateKalenderButton()
		{
			var edit = new RepositoryItemButtonEdit();
			edit.Buttons[0].Kind = ButtonPredefines.Glyph;
			// Disabling the text editor leaves only the button usable in the cell.
			edit.TextEditStyle = TextEditStyles.DisableTextEditor;
			edit.ButtonClick += Edit_ButtonClick;
			return edit;
		}

		private void AddKalenderButtonToColumn(GridView view, RepositoryItemButtonEdit edit)
		{
			GridColumn column = view.Columns.ColumnByFieldName(buttonColumnFieldName);
			// Views without this field are left unchanged.
			if (column != null)
			{
				column.ColumnEdit = edit;
				column.Caption = "Kalender";
			}
		}

		private void View_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == this.buttonColumnFieldName)
			{
				// The image is set on the shared editor's button just before each cell is drawn,
				// so every row shows its own icon; rows without a Kalender value get null and show
				// no icon.
				var view = (GridView) sender;
				((RepositoryItemButtonEdit)e.Column.ColumnEdit).Buttons[0].Image = GetImage(view, e.RowHandle);
			}
		}

		private Image GetImage(GridView view, int rowHandle)
		{
			Image image = null;

			DataRow row = view.GetDataRow(rowHandle);
			if (row != null)
			{
				var vorgangsartItem = new VorgangsartItem(row);
				if (!string.IsNullOrEmpty(vorgangsartItem.Kalender))
				{
					image = Icons16.MIME_Outlook_16x16;
				}
			}

			return image;
		}

		private void Edit_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// The record is taken from the focused row of the view that raised
			// the click.
			object currentRecord = ((GridView)this.autoGridColumnManager.GridControl.FocusedView).GetFocusedRow();
			Command.Execute(showKalenderCommand, currentRecord);
		}
	}
}

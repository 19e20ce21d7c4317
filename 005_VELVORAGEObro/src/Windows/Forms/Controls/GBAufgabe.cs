/*
 * Connects a task view model to a DevExpress tile view used as a kanban board. Context buttons on
 * a tile are mapped to view model commands, and each tile is colored from its task's colors. A
 * drag-and-drop move is turned into cell writes of the sort position and the group value instead
 * of a list move. A drop, or an edit form closed with Update and pending changes, records the
 * editing time and user and then queues the save command. When an item is added to the bound list,
 * its row opens in the edit form, and cancelling that form deletes the row again. A shared
 * UpdateController suppresses that new-item handling while this control is writing cells or
 * showing the editor.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Aufgaben;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.KanbanBoard;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Input;
using Action = System.Action;
using ContextButton = DevExpress.Utils.ContextButton;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using FormMain = VELVORA.GEObüro.Windows.Forms.FormDetail;
using GEOMenu = VELVORA.GEObüro.Windows.Forms.GEObüroMain;
using MenuItem = System.Windows.Forms.MenuItem;
using MethodInvoker = System.Windows.Forms.MethodInvoker;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBAufgabe : GridControlView<AufgabenViewModel>
	{
		private const string STR_Speichern = "Automatisch speichern";
		private readonly AufgabenControl aufgabenControl;
		private readonly IGEObüroParameter geobüroParameter;
		/// <summary>
		/// Re-entrancy guard: between BeginUpdate and EndUpdate,
		/// AufgabeItems_ListChanged_OpenNewItemInEditor and OpenNewItemInEditorForm return early.
		/// </summary>
		private UpdateController updateController = new UpdateController();
		/// <summary>
		/// Created in OnFirstLoad; its Checked state mirrors ViewModel.SofortSpeichern in both
		/// directions.
		/// </summary>
		private ContextMenuItem menuItemSofortSpeichern;

		public GBAufgabe(AufgabenViewModel aufgabenViewModel, AufgabenControl aufgabenControl, IGEObüroParameter geobüroParameter)
			: base(aufgabenViewModel, aufgabenControl, aufgabenControl.gridControl1)
		{
			this.geobüroParameter = geobüroParameter;
			this.aufgabenControl = aufgabenControl;
			InitializeComponent();

			// In designer mode no events or commands are wired.
			if (Designer.DesignMode)
				return;

			aufgabenControl.GetCommand = GetCommandFor;

			aufgabenControl.tileView1.BeforeItemDrop += TileView1_BeforeItemDrop_Workaround_ForMovingTilePerDragNDrop;
			aufgabenControl.tileView1.ItemCustomize += TileView1_ItemCustomize;

			// Deletion is asked about only while DeleteCommand reports it can execute.
			askForDeleteItem = () => ViewModel.DeleteCommand.CanExecute(null);

			aufgabenControl.tileView1.EditFormHidden += TileView1_EditFormHidden_WriteBearbeiter;

			SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
		}

		private void SettingsControlManager_QueryItems(ISettingItemProvider provider)
		{
				// The settings item reads and writes ViewModel.SofortSpeichern directly and is
				// offered only while this control is Visible.
				var checkDurchgeführt = new RelaySettingsItem(STR_Speichern, Name,
					o => ViewModel.SofortSpeichern = (bool)o, () => ViewModel.SofortSpeichern, () => Visible);
				provider.AddSettingItem("2DF4C121-E872-412D-A78E-8B192610795D", checkDurchgeführt);

				provider.Add(aufgabenControl.PopupContainerControl, "E34316E3-AB87-4D26-B504-D803245ACF25");
		}

		protected override void OnFirstLoad()
		{
			base.OnFirstLoad();
			// Precondition: the hosting form must be a FormDetail, or the cast throws.
			var formDetail = (FormMain)FindForm();

			menuItemSofortSpeichern = new ContextMenuItem(STR_Speichern);
			menuItemSofortSpeichern.Click += sofortSpeichern_Click;
			formDetail.PanelContextMenu.MenuItems.Add(menuItemSofortSpeichern);
		}

		private void sofortSpeichern_Click(object sender, EventArgs e)
		{
			// Pushing the new value to the view model raises PropertyChanged, and
			// BindToSofortSpeichern then sets Checked to the same value again.
			menuItemSofortSpeichern.Checked = !menuItemSofortSpeichern.Checked;
			ViewModel.SofortSpeichern = menuItemSofortSpeichern.Checked;
		}

		private void TileView1_EditFormHidden_WriteBearbeiter(object sender, DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventArgs e)
		{
			// Cancelled edits and edits that leave no pending changes are neither stamped nor
			// saved.
			if (e.Result != DevExpress.XtraGrid.Views.Grid.EditFormResult.Update)
				return;

			if (!ViewModel.HasChanges)			
				return;

			var view = (TileView)sender;
			ProtokolliereBearbeitung(e.RowHandle, view);
		}

		/// <summary>
		/// Buttons are tested in this order and the first match wins; an unrecognized button gets
		/// null, so it has no command.
		/// </summary>
		private ICommand GetCommandFor(ContextButton button)
		{
			if (aufgabenControl.IsOpenLinkButton(button))
				return ViewModel.OpenLinkCommand;

			if (aufgabenControl.IsDeleteButton(button))
				return ViewModel.DeleteCommand;

			if (aufgabenControl.IsDoneButton(button))
				return ViewModel.DoneCommand;

			if (aufgabenControl.IsShareButton(button))
				return ViewModel.ShareCommand;

			if (aufgabenControl.IsAddButton(button))
				return ViewModel.AddTaskCommand;

			if (aufgabenControl.IsDeleteAllButton(button))
				return ViewModel.DeleteAllDoneCommand;


			return null;
		}

		private void TileView1_ItemCustomize(object sender, TileViewItemCustomizeEventArgs e)
		{
			var view = (TileView)sender;

			// A row that is not an IAufgabeItem yields null, and CustomizeAusgabe then leaves the
			// tile unchanged.
			var aufgabe = view.GetRow(e.RowHandle) as IAufgabeItem;

			CustomizeAusgabe(e, view, aufgabe);
		}

		private void CustomizeAusgabe(TileViewItemCustomizeEventArgs e, TileView tileView, IAufgabeItem aufgabe)
		{
			if (aufgabe == null)
				return;

			CustomizeTage(e, aufgabe);
			CustomizeBenutzer(e, aufgabe);
			CustomizeAufgabenStatus(e, tileView, aufgabe);
			CuromizeTileItem(e, aufgabe);
		}

		private void CuromizeTileItem(TileViewItemCustomizeEventArgs e, IAufgabeItem aufgabe)
		{
			TileViewColor.SetBackColor(e.Item.AppearanceItem.Normal, aufgabe.Farbe);
		}

		private void CustomizeTage(TileViewItemCustomizeEventArgs e, IAufgabeItem aufgabe)
		{
			TileViewColor.SetBackColor(e.Item["TageText"].Appearance.Normal, aufgabe.TageColor);
		}

		private void CustomizeBenutzer(TileViewItemCustomizeEventArgs e, IAufgabeItem aufgabe)
		{
			// Without a user color, the BearbeiterId element keeps its default appearance.
			if (!aufgabe.BenutzerFarbe.HasValue)
				return;

			TileViewColor.SetBackColor(e.Item["BearbeiterId"].Appearance.Normal, aufgabe.BenutzerFarbe);
		}

		private void CustomizeAufgabenStatus(TileViewItemCustomizeEventArgs e, TileView tileView, IAufgabeItem aufgabe)
		{
			if (!aufgabe.AufgabenStatusId.HasValue)
				return;

			var columnName = "AufgabenStatusId";
			// The status color comes from the lookup editor's DataView; for status 3,
			// Select("ID=3") is run and the first row's Farbe is read as int?, giving null when it
			// is not an int. The status ID must exist in that table, because the first matching
			// row is read.
			var lookUpRepository = (DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEditBase)tileView.Columns[columnName].ColumnEdit;

			var gridView = (DataView)lookUpRepository.DataSource;

			var farbe = gridView.Table.Select($"ID={aufgabe.AufgabenStatusId}")[0]["Farbe"] as int?;

			TileViewColor.SetBackColor(e.Item[columnName].Appearance.Normal, farbe);
		}

		private void TileView1_BeforeItemDrop_Workaround_ForMovingTilePerDragNDrop(object sender, BeforeItemDropEventArgs e)
		{
			var view = (TileView)sender;

			// The editing stamp is written first, then Handled and an unchanged
			// NewListSourceRowIndex stop the view from moving the list item. The move is instead
			// expressed through the sort column and the group column values.
			ProtokolliereBearbeitung(e.RowHandle, view);

			e.Handled = true;
			e.NewListSourceRowIndex = e.ListSourceRowIndex;

			SetPositionInnerhalbGroupColumn(e, view);
			SetGroupColumnToRow(e, view);
		}

		/// <summary>
		/// Das Bearbeitungsprotokoll im Hintergrung einträgt. Die Listenelemente
		/// müssen nicht neu gebildet werden
		/// </summary>
		private void ProtokolliereBearbeitung(int rowHandle, TileView view)
		{
			try
			{
				// The cell writes run inside BeginUpdate, so any ListChanged they raise does not
				// open the editor.
				updateController.BeginUpdate();
				view.SetRowCellValue(rowHandle, "Bearbeitet_am", DateTime.Now);
				view.SetRowCellValue(rowHandle, "Bearbeitet_von", geobüroParameter.UserID);
				// The save is posted with BeginInvoke, so it runs after the current drop or
				// edit-form handler has finished.
				this.BeginInvoke(new Action(() => Command.Execute(ViewModel.SaveOnChangeCommand, null)));
			}
			finally
			{
				updateController.EndUpdate();
			}
		}

		private void SetGroupColumnToRow(BeforeItemDropEventArgs e, TileView view)
		{
			view.SetRowCellValue(e.RowHandle, view.ColumnSet.GroupColumn, e.NewGroupColumnValue);
		}

		private void SetPositionInnerhalbGroupColumn(BeforeItemDropEventArgs e, TileView view)
		{
			// int.MinValue means there is no target group row, so only the dropped row's own
			// position is written.
			if (e.NewGroupRowHandle != int.MinValue)
				ReindexPositionInGroupColumn(e, view);

			view.SetRowCellValue(e.RowHandle, aufgabenControl.tileViewColumnSortierung, e.TargetIndexInGroup);
		}

		private void ReindexPositionInGroupColumn(BeforeItemDropEventArgs e, TileView view)
		{
			int childRowCount = view.GetChildRowCount(e.NewGroupRowHandle);
			for (int i = 0; i < childRowCount; i++)
			{
				int handle = view.GetChildRowHandle(e.NewGroupRowHandle, i);
				// Siblings at or after the target slot shift up by one. With 4 children and
				// TargetIndexInGroup 2, they get 0, 1, 3 and 4, leaving 2 free. If the dropped row
				// is itself among them, it is overwritten with the target index by the caller
				// afterwards.
				int index = (i >= e.TargetIndexInGroup) ? i + 1 : i;
				view.SetRowCellValue(handle, aufgabenControl.tileViewColumnSortierung, index);
			}
		}

		protected override void InitDataBinding(INotifyPropertyChanged notify)
		{
			// Gruppen is bound to tileView1 by property name; the binding object isn't stored in a
			// field.
			new BindAufgabeGruppenToKanbanBoard(notify, aufgabenControl.tileView1, () => ViewModel.Gruppen, nameof(ViewModel.Gruppen));
			base.InitDataBinding(notify);

			// Removing before adding keeps repeated InitDataBinding calls from attaching the
			// handler twice.
			notify.PropertyChanged -= Notify_PropertyChanged;
			notify.PropertyChanged += Notify_PropertyChanged;
		}

		private void Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			BindToSofortSpeichern(e.PropertyName);
			BindToDataSource(e.PropertyName);
		}

		private void BindToSofortSpeichern(string propertyName)
		{
			if (propertyName != nameof(ViewModel.SofortSpeichern))
				return;

			menuItemSofortSpeichern.Checked = ViewModel.SofortSpeichern;
		}

		private void BindToDataSource(string propertyName)
		{
			if (propertyName != nameof(ViewModel.DataSource))
				return;

			if (ViewModel.DataSource == null)
				return;

			// DataSource must be a BindingList<IAufgabeItem>; the same remove-then-add pattern
			// prevents duplicate handlers when the list is reassigned.
			var items = (BindingList<IAufgabeItem>)(object)ViewModel.DataSource;
			items.ListChanged -= AufgabeItems_ListChanged_OpenNewItemInEditor;
			items.ListChanged += AufgabeItems_ListChanged_OpenNewItemInEditor;
		}

		private void AufgabeItems_ListChanged_OpenNewItemInEditor(object sender, ListChangedEventArgs e)
		{
			if (updateController.IsUpdating())
				return;

			if (e.ListChangedType != ListChangedType.ItemAdded)
				return;

			// Posted with BeginInvoke, so the view has taken in the new row before NewIndex is
			// converted to a row handle.
			this.aufgabenControl.BeginInvoke(new Action(() => OpenNewItemInEditorForm(e)));
		}

		private void OpenNewItemInEditorForm(ListChangedEventArgs e)
		{
			var rowHandle = aufgabenControl.tileView1.GetRowHandle(e.NewIndex);
			OpenNewItemInEditorForm(rowHandle);
		}

		private void OpenNewItemInEditorForm(int rowHandle)
		{
			// A negative handle means the new item has no visible row.
			if (rowHandle < 0)
				return;
			if (updateController.IsUpdating())
				return;

			updateController.BeginUpdate();
			aufgabenControl.tileView1.FocusedRowHandle = rowHandle;
			try
			{
				// The cancel handler is attached only around this ShowEditForm call and detached
				// in finally, so edits of existing rows never delete them.
				aufgabenControl.tileView1.EditFormHidden += TileView1_EditFormHidden;
				aufgabenControl.tileView1.ShowEditForm();
			}
			finally
			{
				updateController.EndUpdate();
				aufgabenControl.tileView1.EditFormHidden -= TileView1_EditFormHidden;
			}
		}

		private void TileView1_EditFormHidden(object sender, DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventArgs e)
		{
			// Cancelling the editor for a freshly added item removes that item, so no empty task
			// remains.
			if (IsDialogCancelled(e))
				DeleteFocusedAufgabe();
		}

		private bool IsDialogCancelled(DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventArgs e)
		{
			return e.Result == DevExpress.XtraGrid.Views.Grid.EditFormResult.Cancel;
		}

		private void DeleteFocusedAufgabe()
		{
			aufgabenControl.tileView1.DeleteRow(aufgabenControl.tileView1.FocusedRowHandle);
		}

		#region Windows Component Designer generated code

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleMode = AutoScaleMode.Font;
		}

		#endregion
	}
}

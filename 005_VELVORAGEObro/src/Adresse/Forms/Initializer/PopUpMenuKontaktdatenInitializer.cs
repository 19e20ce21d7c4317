/*
 * Handles clicks on the contact-data popup menu items. Item Id 6 calls the supplied
 * onStandardDefinieren action, and Id 7 deletes the focused row when the grid is editable. Any
 * other Id sets the focused row's "Typ" to the Id minus one. If the focused row has no data, or is
 * the new-item row still at Typ -1, a new row is added first.
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;

namespace VELVORA.GEObüro.Adresse.Forms.Initializer
{
   public class PopUpMenuKontaktdatenInitializer
   {
      private GridView gridView;
      private const int standardItemId = 6;
      private const int löschenItemId = 7;
      private readonly Action onStandardDefinieren;

      public PopUpMenuKontaktdatenInitializer(PopupMenu popupMenu, GridView gridView, Action onStandardDefinieren)
      {
         this.gridView = gridView;
         this.onStandardDefinieren = onStandardDefinieren;
         // The handler is subscribed on the bar manager, so clicks on every item of that manager
         // arrive here, not only those of this menu.
         popupMenu.Manager.ItemClick += Manager_ItemClick_ChangeKommunikationsTyp;
      }

      private void Manager_ItemClick_ChangeKommunikationsTyp(object sender, ItemClickEventArgs e)
      {
         if (IsStandardItem(e))
         {
            MarkiereKontaktAlsStandard();
            return;
         }
         if(IsLöschenItem(e))
         {
            LöscheFokussierteZeile();
            return;
         }
         SetKommunikationsTypFromMenuItem(e);
      }

      private void LöscheFokussierteZeile()
      {
         if (gridView.OptionsBehavior.Editable)
         {
            gridView.DeleteRow(gridView.FocusedRowHandle);
         }
      }

      private bool IsLöschenItem(ItemClickEventArgs e)
      {
         return e.Item.Id == löschenItemId;
      }

      private void MarkiereKontaktAlsStandard()
      {
         onStandardDefinieren();
      }

      private void SetKommunikationsTypFromMenuItem(ItemClickEventArgs e)
      {
         int typ = GetKommunikationsTypValue(e);
         ChangeKommunikationsTyp(typ);
      }

      private bool IsStandardItem(ItemClickEventArgs e)
      {
         return e.Item.Id == standardItemId;
      }

      private int GetKommunikationsTypValue(ItemClickEventArgs e)
      {
         // Example: item Id 3 sets Typ 2.
         return e.Item.Id - 1;
      }

      private void ChangeKommunikationsTyp(int typ)
      {
         int rowHandle = gridView.FocusedRowHandle;
         // For a missing DataRow, or a new-item row whose Typ is still -1, AddNewRow creates the
         // row and the handle is read again from the focused row.
         if (IsNewRow(rowHandle))
         {
            gridView.AddNewRow();
            rowHandle = gridView.FocusedRowHandle;
         }
         gridView.SetRowCellValue(rowHandle, "Typ", typ);
      }

      private bool IsNewRow(int rowHandle)
      {
         var row = gridView.GetDataRow(rowHandle);
         return IsRowNull(row) || IsNewItemRowWithoutTyp(rowHandle, row);
      }

      private bool IsRowNull(DataRow row)
      {
         return row == null;
      }

      private bool IsNewItemRowWithoutTyp(int rowHandle, DataRow row)
      {
         return IsNewItemRow(rowHandle) && IsTypeMinusOne(row);
      }

      private bool IsNewItemRow(int rowHandle)
      {
         return gridView.IsNewItemRow(rowHandle);
      }

      private bool IsTypeMinusOne(DataRow row)
      {
         // A Typ that is DBNull or any other non-int value does not count as -1.
         return row["Typ"] is int typ && typ == -1;
      }
   }
}

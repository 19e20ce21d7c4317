/*
 * Uses the grid's CustomRowCellEdit event to give each Dialogrechte cell whose right cannot be
 * edited a blank, read-only button editor instead of its normal one. That editor is created once,
 * registered in the grid control's RepositoryItems, and reused for every affected cell.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.GEObüro.DAL.Rechtegruppe.Models;

namespace VELVORA.GEObüro.Rechtegruppe.Behaviors
{
  public class SetDialogrechtItemColumnEditVisibility
  {
    private readonly GridView gridViewDialogrechte;
    private readonly RepositoryItemButtonEdit emptyCellEditor;

    public SetDialogrechtItemColumnEditVisibility(GridView gridViewDialogrechte)
    {
      this.gridViewDialogrechte = gridViewDialogrechte;
      this.gridViewDialogrechte.CustomRowCellEdit += GridViewDialogrechte_SetCellEditVisibility;

      emptyCellEditor = CreateEmptyCellEditor();
      AddToGridRepositories(emptyCellEditor);
    }

    private RepositoryItemButtonEdit CreateEmptyCellEditor()
    {
      // Removing the default button and disabling text input leaves an editor with nothing to
      // click or type.
      RepositoryItemButtonEdit emptyEditor = new();

      emptyEditor.Buttons.Clear();
      emptyEditor.TextEditStyle = TextEditStyles.DisableTextEditor;

      return emptyEditor;
    }

    private void AddToGridRepositories(RepositoryItemButtonEdit emptyEditor)
    {
      gridViewDialogrechte.GridControl.RepositoryItems.Add(emptyEditor);
    }

    private void GridViewDialogrechte_SetCellEditVisibility(object sender, CustomRowCellEditEventArgs e)
    {
      bool shouldHide = ShouldHideCellEditor(e);

      if (shouldHide) {
        ShowEmptyEditorInCell(e);
      }
    }

    private bool ShouldHideCellEditor(CustomRowCellEditEventArgs e)
    {
      DialogRechtItem item = GetDialogrechtItem(e.RowHandle);

      return ShouldHide(item, e.Column.FieldName);
    }

    /// <summary>
    /// Maps each permission column to its Editable flag. For example, column Neu on an item whose
    /// NeuEditable is false gets the blank editor. A null item gets the blank editor in every
    /// column, while columns outside the seven permission fields keep their normal editor.
    /// </summary>
    public bool ShouldHide(DialogRechtItem item, string columnName)
    {
      if (item == null) {
        return true;
      }

      return columnName switch {
        nameof(DialogRechtItem.Aufrufen) => !item.AufrufenEditable,
        nameof(DialogRechtItem.Neu) => !item.NeuEditable,
        nameof(DialogRechtItem.Speichern) => !item.SpeichernEditable,
        nameof(DialogRechtItem.Löschen) => !item.LöschenEditable,
        nameof(DialogRechtItem.Vorschau) => !item.VorschauEditable,
        nameof(DialogRechtItem.Erzeugen) => !item.ErzeugenEditable,
        nameof(DialogRechtItem.Verschmelzen) => !item.VerschmelzenEditable,
        _ => false,
      };
    }

    private void ShowEmptyEditorInCell(CustomRowCellEditEventArgs e)
    {
      e.RepositoryItem = emptyCellEditor;
    }

    private DialogRechtItem GetDialogrechtItem(int rowHandle)
    {
      // Negative handles denote group rows and other special rows that carry no DialogRechtItem,
      // so they get the blank editor.
      if (rowHandle < 0) {
        return null;
      }

      return gridViewDialogrechte.GetRow(rowHandle) as DialogRechtItem;
    }
  }
}

/*
 * Hides dialog rights whose class name is in a fixed list by hooking the Dialogrechte grid's
 * CustomRowFilter event. Each filtered row is looked up by its list-source index in the view
 * model's DialogRechteItems, so the grid must be bound to that same list for the indices to match.
 */
using System.Linq;

using DevExpress.XtraGrid.Views.Base;

using VELVORA.GEObüro.Rechtegruppe.BL;

namespace VELVORA.GEObüro.Rechtegruppe.Behaviors
{
  public class FilterDialogrechteBehavior
  {
    /// <summary>
    /// Compared case-sensitively against DialogRechtItem.Klassenname; matching rows are never
    /// shown.
    /// </summary>
    private string[] HiddenDialogRechteClassNames { get; } = {
            "Vorgangsetzen"
        };

    private readonly RechtegruppeViewModel viewModel;
    private readonly RechtegruppeControl rechtegruppeControl;
    public FilterDialogrechteBehavior(RechtegruppeControl rechtegruppeControl, RechtegruppeViewModel viewModel)
    {
      this.rechtegruppeControl = rechtegruppeControl;
      this.viewModel = viewModel;

      FilterRechteForShowOrHide(rechtegruppeControl);
    }

    private void FilterRechteForShowOrHide(RechtegruppeControl rechtegruppeControl)
    {
      rechtegruppeControl.GridViewDialogrechte.CustomRowFilter += (_, e) => HideDialogrechte(e);
    }

    private void HideDialogrechte(RowFilterEventArgs e)
    {
      var dialogrecht = GetRechtBy(e.ListSourceRow);

      HideRecht(e, dialogrecht);
    }

    private void HideRecht(RowFilterEventArgs e, DAL.Rechtegruppe.Models.DialogRechtItem dialogrecht)
    {
      // For rows not in the list, e.Handled stays false, so the grid's own filtering decides their
      // visibility.
      if (!ShouldHideRecht(dialogrecht)) {
        return;
      }

      HideRechteRow(e);
    }

    private void HideRechteRow(RowFilterEventArgs e)
    {
      // Handled must be set, or the grid ignores Visible and applies its normal filter.
      e.Visible = false;
      e.Handled = true;
    }

    private bool ShouldHideRecht(DAL.Rechtegruppe.Models.DialogRechtItem dialogrecht)
    {
      return HiddenDialogRechteClassNames.Contains(dialogrecht.Klassenname);
    }

    private DAL.Rechtegruppe.Models.DialogRechtItem GetRechtBy(int sourceRowIndex)
    {
      var dialogrechte = GetRechte();

      return GetRechtBySourceIndex(dialogrechte, sourceRowIndex);
    }

    private DAL.Rechtegruppe.Models.DialogRechtItem GetRechtBySourceIndex(System.ComponentModel.BindingList<DAL.Rechtegruppe.Models.DialogRechtItem> dialogrechte, int sourceRowIndex)
    {
      return dialogrechte[sourceRowIndex];
    }

    private System.ComponentModel.BindingList<DAL.Rechtegruppe.Models.DialogRechtItem> GetRechte()
    {
      return viewModel.DialogRechteItems;
    }
  }
}

/*
 * Groups the Dialogrechte grid by its KategorieName column the first time the grid's data source
 * changes, after which the handler removes itself. The column is looked up only at that point and
 * must exist by then.
 */
using System;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.GEObüro.Rechtegruppe.BL;

namespace VELVORA.GEObüro.Rechtegruppe.Behaviors
{
  public class GroupDialogrechteKategorieName
  {
    private readonly GridView gridViewDialogrechte;
    private readonly RechtegruppeViewModel viewModel;

    public GroupDialogrechteKategorieName(RechtegruppeControl rechtegruppeControl, RechtegruppeViewModel viewModel)
    {
      gridViewDialogrechte = rechtegruppeControl.GridViewDialogrechte;
      this.viewModel = viewModel;

      gridViewDialogrechte.DataSourceChanged += GridViewDialogrechte_DataSourceChangedFirstTime;
    }

    private void GridViewDialogrechte_DataSourceChangedFirstTime(object sender, EventArgs e)
    {
      gridViewDialogrechte.DataSourceChanged -= GridViewDialogrechte_DataSourceChangedFirstTime;
      gridViewDialogrechte.Columns["KategorieName"].Group();
    }
  }
}

/*
 * Hides the Name and Kurzname columns of the Dokumentrechte grid on its first data source change,
 * then unsubscribes, so later rebinds leave column visibility as it is.
 */
using System;

using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Rechtegruppe.Behaviors
{
  public class SetRechtegruppeVorgangsartColumnVisibility
  {
    private readonly GridView gridViewDokumentrechte;

    public SetRechtegruppeVorgangsartColumnVisibility(RechtegruppeControl rechtegruppeControl)
    {
      gridViewDokumentrechte = rechtegruppeControl.GridViewDokumentrechte;
      gridViewDokumentrechte.DataSourceChanged += GridViewDokumentrechte_DataSourceChangedFirstTime;
    }

    private void GridViewDokumentrechte_DataSourceChangedFirstTime(object sender, EventArgs e)
    {
      gridViewDokumentrechte.DataSourceChanged -= GridViewDokumentrechte_DataSourceChangedFirstTime;

      HideColumn("Name");
      HideColumn("Kurzname");
    }

    private void HideColumn(string name)
    {
      // The named column must exist when this runs.
      gridViewDokumentrechte.Columns[name].Visible = false;
    }
  }
}

/*
 * Fits the grid's column widths once, on the first AfterLoad raised by the given
 * AutoGridColumnInitializer. Later AfterLoad events no longer reach this instance, so column
 * widths are not fitted again.
 */
using System;

using DevExpress.XtraGrid.Views.Grid;

using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Rechtegruppe.Behaviors
{
  public class AutoGridFirstLoadBestFitBehavior
  {
    private readonly AutoGridColumnInitializer autoGridColumnInitializer;
    private readonly GridView gridView;

    public AutoGridFirstLoadBestFitBehavior(AutoGridColumnInitializer autoGridColumnInitializer, GridView gridView)
    {
      this.gridView = gridView;
      this.autoGridColumnInitializer = autoGridColumnInitializer;

      AddEventAfterFirstLoad();
    }

    private void AutoGridColumnInitializerDokumentrechte_AfterLoadFirstTime(object sender, EventArgs e)
    {
      // Unsubscribing before fitting makes the handler run only once per behavior instance.
      RemoveEventAfterFirstLoad();
      ApplyBestFitOnGridView();
    }

    private void AddEventAfterFirstLoad()
    {
      autoGridColumnInitializer.AfterLoad += AutoGridColumnInitializerDokumentrechte_AfterLoadFirstTime;
    }

    private void RemoveEventAfterFirstLoad()
    {
      autoGridColumnInitializer.AfterLoad -= AutoGridColumnInitializerDokumentrechte_AfterLoadFirstTime;
    }

    private void ApplyBestFitOnGridView()
    {
      gridView.BestFitColumns();
    }
  }
}

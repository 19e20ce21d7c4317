namespace VELVORA.GEObüro.Vorgangs.Behaviors;

using DevExpress.XtraGrid.Views.Grid;
using System;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;

/// <summary>
/// Colours the text of the Vorgang rows by their status, as the Vorgang combo box does: an
/// overdue Vorgang is red, a planned one grey until its planned day has passed and red after.
/// </summary>
public class VorgangsStatusColorBehavior : IDisposable
{
    private readonly DataSourceValue dataSourceValue = new DataSourceValue();
    private GridView gridView;
    private bool disposed;

    public VorgangsStatusColorBehavior(GridView gridView)
    {
        this.gridView = gridView;
        this.gridView.RowStyle += this.GridView_RowStyle;
    }

    private void GridView_RowStyle(object sender, RowStyleEventArgs e)
    {
        var row = ((GridView)sender).GetRow(e.RowHandle);
        if (!(this.dataSourceValue.GetValue(row, "#VorgangsStatus") is int status))
        {
            return;
        }

        switch (status)
        {
            case (int)VorgangsStatus.überschritten:
                e.Appearance.ForeColor = GBComboBoxVorgang.COLOR_Überschritten;
                break;
            case (int)VorgangsStatus.geplant:
                if (this.dataSourceValue.GetValue(row, "Geplant") is DateTime geplant)
                {
                    // Late only once the planned day has fully passed: planned 12.03. 15:00 turns
                    // red from 13.03. 00:00 on.
                    e.Appearance.ForeColor = geplant.Date.AddDays(1) < DateTime.Now
                        ? GBComboBoxVorgang.COLOR_Überschritten
                        : GBComboBoxVorgang.COLOR_GeplantPünktlich;
                }
                break;
        }
    }

    public void Dispose()
    {
        if (!this.disposed)
        {
            this.gridView.RowStyle -= this.GridView_RowStyle;
            this.gridView = null;
            this.disposed = true;
        }
    }
}

/*
 * Handles the grid clipboard's PrepareDataObject event and rewrites the copied List<object[]>
 * payload in place before it is used. Columns are located by field name and their VisibleIndex is
 * used as the cell position in each copied row. Korrespondenznr cells become DBNull, and
 * #Vorgangsart values below 10 become 0. The subscription is made in the constructor and removed
 * by Dispose, which also drops both references.
 */
namespace VELVORA.GEObüro.Vorgangs.Behaviors;

using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;

/// <summary>
/// Intercepts Ctrl+C copy events on Vorgang grids and clears the
/// 'Korrespondenznr' column from the clipboard data so the value
/// is not carried over to pasted rows.
/// </summary>
public class VorgangsClipboardBehavior : IDisposable
{
    private GridView gridView;
    private AutoGridColumnInitializer autoGridColumnInitializer;
    private bool disposed;

    public VorgangsClipboardBehavior(GridView gridView, AutoGridColumnInitializer autoGridColumnInitializer)
    {
        this.gridView = gridView;
        this.autoGridColumnInitializer = autoGridColumnInitializer;
        this.SubscribeEvents();
    }

    private void SubscribeEvents()
    {
        this.autoGridColumnInitializer.Clipboard.PrepareDataObject += this.Clipboard_PrepareDataObject;
    }

    private void UnsubscribeEvents()
    {
        this.autoGridColumnInitializer.Clipboard.PrepareDataObject -= this.Clipboard_PrepareDataObject;
    }

    private void Clipboard_PrepareDataObject(object dataObject)
    {
        // The 'as' cast yields null when the payload holds no List<object[]>, and then nothing is
        // changed.
        List<object[]> data = ((DataObject)dataObject).GetData(typeof(List<object[]>)) as List<object[]>;
        if (data != null)
        {
            // A column that does not exist yields -1 through the null-conditional fallback. A
            // hidden column also has VisibleIndex -1 in the grid. Either way the range checks
            // below fail and that column is left untouched.
            int columnIndex = this.gridView.Columns.ColumnByFieldName("Korrespondenznr")?.VisibleIndex ?? -1;
            int vorgangsartIndex = this.gridView.Columns.ColumnByFieldName("#Vorgangsart")?.VisibleIndex ?? -1;
            foreach (var row in data)
            {
                if (columnIndex >= 0 && columnIndex < row.Length)
                {
                    row[columnIndex] = DBNull.Value;
                }
                if (vorgangsartIndex >= 0 && vorgangsartIndex < row.Length)
                {
                    // The cell must hold a boxed int for this cast. Example: a value of 7 is
                    // replaced by 0, while 12 is copied unchanged.
                    if ((int)row[vorgangsartIndex] < 10) // if < 10 then NonType
                    {
                        row[vorgangsartIndex] = 0; // IDs which are copied from any user but NonTypes have to be evaluated to type with 0
                    }
                }
            }
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Unsubscribing and clearing the references only happens on an explicit Dispose; the
        // finalizer path only sets the flag.
        if (!this.disposed & disposing)
        {
            this.UnsubscribeEvents();
            this.gridView = null;
            this.autoGridColumnInitializer = null;
        }
        this.disposed = true;

    }

    ~VorgangsClipboardBehavior()
    {
        this.Dispose(false);
    }
}

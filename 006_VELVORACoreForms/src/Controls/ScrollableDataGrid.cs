/*
 * Lets a row-header drag keep scrolling and selecting rows once the pointer leaves the grid's top
 * or bottom edge. A left-button press on a row header sets a flag, any mouse release clears it,
 * and each mouse move while it is set scrolls by one row and selects rows next to the new view.
 * The grid's first visible row and header font height are read from non-public DataGrid fields via
 * reflection.
 */
using System;
using VELVORA.Core;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace VELVORA.Core.Forms.Controls;

public class ScrollableDataGrid : DeletingRowDataGrid {
    private static global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Set only in OnMouseDown and cleared in OnMouseUp, so drag scrolling happens only between a
    /// row-header press and the next release.
    /// </summary>
    private bool autoScroll;

    /// <summary>
    /// Gets the height of the column header.
    /// </summary>
    /// <returns>The height of the column header in pixels.</returns>
    public int ColumnHeaderHeight {
        get {
            return (int)typeof(DataGrid).GetField("headerFontHeight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }
    }

    private bool autoSelectScroll = true;
    /// <summary>
    /// Bestimmt, dass beim Select die AutoScroll-Option verwendet werden soll.
    /// </summary>
    [DefaultValue(true)]
    public bool AutoSelectScroll {
        get {
            return autoSelectScroll;
        }
        set {
            autoSelectScroll = value;
        }

    }

    public ScrollableDataGrid() {
    }

    /// <summary>
    /// Gets the vertical scroll bar control of the data grid.
    /// </summary>
    /// <returns>A <see cref="ScrollBar"/> object representing the vertical scroll bar control.	
    /// </returns>
    public ScrollBar VertScrollbar {
        get {
            return this.VertScrollBar;
        }
    }

    private bool monitorShiftKey;
    [DefaultValue(false)]
    public bool MonitorShiftKey {
        get {
            return monitorShiftKey;
        }
        set {
            monitorShiftKey = value;
        }
    }


    protected override void OnMouseDown(MouseEventArgs e) {
        base.OnMouseDown(e);

        // The null check on _hti must come before Type is read.
        if (this.autoSelectScroll && e.Button == MouseButtons.Left && this._hti != null) {
            if (this._hti.Type == HitTestType.RowHeader) {
                this.autoScroll = true;
            }
        }

    }

    protected override void OnMouseUp(MouseEventArgs e) {
        base.OnMouseUp(e);

        this.autoScroll = false;
    }

    protected override void OnMouseMove(MouseEventArgs e) {
        base.OnMouseMove(e);

        if (this.autoScroll == true) {
            // A Y value above Height means the pointer has been dragged below the control.
            if (e.Y > this.Height) {
                // unten

                // nach last sichtbare Row suchen
                int iFirstRow = (int)typeof(DataGrid).GetField("firstVisibleRow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
                // Rows not yet shown below the view. For example, first row 10, 5 visible and 17
                // rows give 2, so the grid scrolls once and selects rows 14 and then 15.
                int iRemain = this.Rows.Length - (iFirstRow + this.VisibleRowCount);

                if (iRemain > 0) {
                    LogWriter.Trace(Logger, this, " scroll 1 nach oben");

                    this.ScrollDown(1);
                    // With exactly one row left, the grid scrolls a second time.
                    if (iRemain == 1) {
                        this.ScrollDown(1);
                    }

                    this.Select(iFirstRow + this.VisibleRowCount - 1);
                    this.Select(iFirstRow + this.VisibleRowCount);
                }


            }
            // Negative Y means the pointer is above the control. At row 0 nothing scrolls.
            if (e.Y < 0) {
                // oben

                int iFirstRow = (int)typeof(DataGrid).GetField("firstVisibleRow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
                if (iFirstRow != 0) {
                    LogWriter.Trace(Logger, this, " scroll 1 nach unten");

                    this.ScrollDown(-1);
                    this.Select(iFirstRow - 1);
                }
            }
        }

    }
}

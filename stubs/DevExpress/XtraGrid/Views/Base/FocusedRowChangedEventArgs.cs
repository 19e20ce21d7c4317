// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base;

public class FocusedRowChangedEventArgs : EventArgs {
    public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
    public int PrevFocusedRowHandle { get; }
    public int FocusedRowHandle { get; }
}

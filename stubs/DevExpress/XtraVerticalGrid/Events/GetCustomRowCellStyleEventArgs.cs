// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events;

public class GetCustomRowCellStyleEventArgs : EventArgs {
    public GetCustomRowCellStyleEventArgs(BaseRow row, int recordIndex) { Row = row; RecordIndex = recordIndex; }
    public BaseRow Row { get; }
    public int RecordIndex { get; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
}

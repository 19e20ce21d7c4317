// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Rows.PGridEditorRow): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid.Rows;

public class PGridEditorRow : BaseRow {
    public PGridEditorRow(string fieldName) : base(fieldName) { }
}

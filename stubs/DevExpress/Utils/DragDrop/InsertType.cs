// Stand-in for DevExpress (DevExpress.Utils.DragDrop.InsertType): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.DragDrop;

public enum InsertType {
    None, Before, After, AsChild
}

// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ButtonPredefines): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public enum ButtonPredefines {
    Glyph, Ellipsis, Combo, Delete, Close, Plus, Minus, Search, Clear, OK, Undo, Redo, DropDown, Down, Up, Left, Right, SpinUp, SpinDown, SpinLeft, SpinRight, Separator
}

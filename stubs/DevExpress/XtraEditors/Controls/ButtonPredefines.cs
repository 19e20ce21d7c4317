// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ButtonPredefines): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public enum ButtonPredefines {
    Glyph, Ellipsis, Combo, Delete, Close, Plus, Minus, Search, OK, Undo, Redo, DropDown, Up, Left, Right
}

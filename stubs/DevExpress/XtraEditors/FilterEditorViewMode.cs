// Stand-in for DevExpress (DevExpress.XtraEditors.FilterEditorViewMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public enum FilterEditorViewMode { Visual, Text, VisualAndText, TextAndVisual }

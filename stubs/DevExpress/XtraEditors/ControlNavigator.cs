// Stand-in for DevExpress (DevExpress.XtraEditors.ControlNavigator): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>The record navigator that a grid can show below its rows; the stand-in shows none.</summary>
public class ControlNavigator : Control {
}

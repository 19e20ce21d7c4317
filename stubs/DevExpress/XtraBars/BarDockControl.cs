// Stand-in for DevExpress (DevExpress.XtraBars.BarDockControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraBars.Controls;

namespace DevExpress.XtraBars;

/// <summary>The area on a form's edge where bars dock.</summary>
public class BarDockControl : CustomControl {
}

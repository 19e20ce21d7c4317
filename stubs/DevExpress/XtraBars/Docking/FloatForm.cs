// Stand-in for DevExpress (DevExpress.XtraBars.Docking.FloatForm): plain Windows Forms, no look and feel of its own.
// The form a floating dock panel sits in; the stand-in's DockPanel never floats, so no FloatForm is made.

namespace DevExpress.XtraBars.Docking;

public class FloatForm : Form { }

// Stand-in for DevExpress (DevExpress.XtraBars.BarAndDockingController): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarAndDockingController : Component {
}

// Stand-in for DevExpress (DevExpress.XtraBars.CreateToolbarEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class CreateToolbarEventArgs : EventArgs {
    public CreateToolbarEventArgs(Bar bar) { Bar = bar; }
    public Bar Bar { get; }
}

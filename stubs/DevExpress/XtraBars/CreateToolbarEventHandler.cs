// Stand-in for DevExpress (DevExpress.XtraBars.CreateToolbarEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public delegate void CreateToolbarEventHandler(object sender, CreateToolbarEventArgs e);

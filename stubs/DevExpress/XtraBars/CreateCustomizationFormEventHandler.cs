// Stand-in for DevExpress (DevExpress.XtraBars.CreateCustomizationFormEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public delegate void CreateCustomizationFormEventHandler(object sender, CreateCustomizationFormEventArgs e);

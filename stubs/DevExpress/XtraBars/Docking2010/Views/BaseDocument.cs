// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.BaseDocument): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

public class BaseDocument {
    public Form Form { get; set; }
    public Image Image { get; set; }
    public string Caption { get => Form?.Text; set { if (Form != null) Form.Text = value; } }
    public Control Control => Form;
    /// <summary>Whether the document's form is a window of its own, out of the MDI parent.</summary>
    public bool IsFloating => Form != null && Form.MdiParent == null;
    public bool IsSelected => Form != null && Form.MdiParent?.ActiveMdiChild == Form;
}

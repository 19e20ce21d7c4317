// Stand-in for DevExpress (DevExpress.XtraEditors.StyleController): plain Windows Forms, no look and feel of its own.
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors;

public class StyleController : Component, IStyleController, ISupportInitialize {
    public StyleController() { }
    public StyleController(IContainer container) { container?.Add(this); }
    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    public void BeginInit() { }
    public void EndInit() { }
}

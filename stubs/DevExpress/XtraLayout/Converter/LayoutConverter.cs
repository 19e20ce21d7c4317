// Stand-in for DevExpress (DevExpress.XtraLayout.Converter.LayoutConverter): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.Converter;

/// <summary>A design-time helper that turned a form's controls into a layout; it does nothing at run time.</summary>
public class LayoutConverter : Component {
    public LayoutConverter() { }
    public LayoutConverter(IContainer container) { container.Add(this); }
}

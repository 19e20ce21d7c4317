// Stand-in for DevExpress (DevExpress.LookAndFeel.LookAndFeelStyle): plain Windows Forms, no look and feel of its own.
using DevExpress.Skins;

namespace DevExpress.LookAndFeel;

public enum LookAndFeelStyle {
    Flat, Style3D
}

using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The paint style of the main window's bars and dock panels, under which the tabs of docked
    /// panels take the full width. The window registers it with its docking controller and selects
    /// it by name; the drawing itself is left to the controls.
    /// </summary>
    public class DockPanelFullTabPaintStyle : BarManagerPaintStyle
    {
        public DockPanelFullTabPaintStyle(BarManagerPaintStyleCollection collection)
            : base(collection)
        {
        }

        public override string Name => nameof(DockPanelFullTabPaintStyle);
    }
}

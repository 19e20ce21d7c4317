using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The grid of a table view with a bar above it, which holds the saved views of the grid.
    /// </summary>
    public class DefaultGridControlWithBar : DefaultGridControl
    {
        private readonly BarManager barManager;

        public DefaultGridControlWithBar() : this(null)
        {
        }

        public DefaultGridControlWithBar(string schreibschutzTabellenName) : base(schreibschutzTabellenName)
        {
            Name = "DefaultGridControlWithBar";
            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }
    }
}

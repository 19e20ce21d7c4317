// Stand-in for DevExpress (DevExpress.Utils.Drawing.GraphicsCache): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Drawing;

public class GraphicsCache : IDisposable {
    public GraphicsCache(Graphics graphics) { Graphics = graphics; }
    public Graphics Graphics { get; }
    readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
    public Brush GetSolidBrush(Color color) => brushes.TryGetValue(color, out var b) ? b : brushes[color] = new SolidBrush(color);
    public void Dispose() { foreach (var b in brushes.Values) b.Dispose(); brushes.Clear(); }
}

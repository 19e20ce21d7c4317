// Stand-in for DevExpress (DevExpress.XtraBars.BarManagerCategory): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraBars;

/// <summary>A named group of bar items; serializable, as designer resources hold it.</summary>
[Serializable]
public class BarManagerCategory {
    public BarManagerCategory(string name) { Name = name; }
    public string Name { get; set; }
    /// <summary>The category of items that were put in none.</summary>
    public static BarManagerCategory DefaultCategory { get; } = new BarManagerCategory("");
}

// Stand-in for DevExpress (DevExpress.XtraEditors.Mask.MaskSettings): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Mask;

/// <summary>Named settings of an editor's input mask.</summary>
public class MaskSettings {
    readonly Dictionary<string, object> values = new Dictionary<string, object>();
    public void Set(string name, object value) => values[name] = value;
    public object Get(string name) => values.TryGetValue(name, out var v) ? v : null;
}

// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.SerializeHelper): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Serializing.Helpers;

public class SerializeHelper {
    public SerializeHelper(object rootObject) { }
    /// <summary>Whether a setting of this name is written.</summary>
    public virtual bool ShouldSerialize(string name) => true;
}

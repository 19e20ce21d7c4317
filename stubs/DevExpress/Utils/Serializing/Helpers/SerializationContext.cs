// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.SerializationContext): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Serializing.Helpers;

public class SerializationContext {
    /// <summary>Whether a stored setting of this name is read back.</summary>
    public virtual bool ShouldSerialize(string name) => true;
}

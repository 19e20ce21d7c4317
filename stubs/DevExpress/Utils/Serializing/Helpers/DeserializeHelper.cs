// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.DeserializeHelper): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Serializing.Helpers;

public class DeserializeHelper {
    public DeserializeHelper(object rootObject, bool resetProperties, SerializationContext context) { Context = context; }
    public SerializationContext Context { get; }
}

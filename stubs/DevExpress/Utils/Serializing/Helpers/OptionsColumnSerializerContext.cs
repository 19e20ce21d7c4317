// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.OptionsColumnSerializerContext): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Serializing.Helpers;

public class OptionsColumnSerializerContext : SerializationContext {
    readonly Func<string, bool> shouldSerialize;
    public OptionsColumnSerializerContext(Func<string, bool> shouldSerialize) { this.shouldSerialize = shouldSerialize; }
    public override bool ShouldSerialize(string name) => shouldSerialize(name);
}

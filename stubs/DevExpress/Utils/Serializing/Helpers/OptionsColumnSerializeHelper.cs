// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.OptionsColumnSerializeHelper): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Serializing.Helpers;

public class OptionsColumnSerializeHelper : SerializeHelper {
    readonly Func<string, bool> shouldSerialize;
    public OptionsColumnSerializeHelper(object rootObject, Func<string, bool> shouldSerialize) : base(rootObject) { this.shouldSerialize = shouldSerialize; }
    public override bool ShouldSerialize(string name) => shouldSerialize(name);
}

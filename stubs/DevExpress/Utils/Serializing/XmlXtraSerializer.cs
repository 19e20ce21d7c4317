// Stand-in for DevExpress (DevExpress.Utils.Serializing.XmlXtraSerializer): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Utils.Serializing;

public class XmlXtraSerializer {
    /// <summary>Writes the layout of a view: the settings of its columns that the helper lets through.</summary>
    public void SerializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options) { var helper = CreateSerializeHelper(obj, true); LayoutSerializer.Save(LayoutSerializer.PartsOf(obj), options?.LayoutVersion, stream, helper.ShouldSerialize); }
    public void DeserializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options) { var helper = CreateDeserializeHelper(obj, true); LayoutSerializer.Restore(LayoutSerializer.PartsOf(obj), stream, v => true, helper.Context == null ? null : (Func<string, bool>)helper.Context.ShouldSerialize); }
    protected virtual SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj) => new SerializeHelper(useRootObj ? rootObj : null);
    protected virtual DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj) => new DeserializeHelper(useRootObj ? rootObj : null, true, null);
}

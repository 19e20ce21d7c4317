// Stand-in for DevExpress (DevExpress.Utils.Serializing.LayoutSerializer): plain Windows Forms, no look and feel of its own.
using System.IO;
using System.Xml.Linq;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Utils.Serializing;

internal static class LayoutSerializer {
    static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(Size) || t == typeof(Point);
    /// <summary>Simple settings of an object and of its Options objects, by name ("Width", "OptionsColumn.Printable").</summary>
    static IEnumerable<(string Name, PropertyDescriptor Property, object Owner)> Settings(object o, string prefix = "") {
        foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(o)) {
            if (!p.IsBrowsable || p.Name == "Name") continue;
            if (!p.IsReadOnly && IsSimple(p.PropertyType)) yield return (prefix + p.Name, p, o);
            else if (prefix == "" && p.Name.StartsWith("Options") && p.GetValue(o) is object options) foreach (var s in Settings(options, p.Name + ".")) yield return s;
        }
    }
    static string Last(string name) => name.Substring(name.LastIndexOf('.') + 1);
    /// <summary>The named parts (columns, items) whose settings a layout of the object holds.</summary>
    public static IEnumerable<KeyValuePair<string, object>> PartsOf(object obj) => obj is BaseView view ? view.LayoutParts : new KeyValuePair<string, object>[0];
    /// <summary>The items that have a name, as parts of a layout.</summary>
    public static IEnumerable<KeyValuePair<string, object>> Named<T>(IEnumerable<T> items, Func<T, string> name) => items.Where(i => !string.IsNullOrEmpty(name(i))).Select(i => new KeyValuePair<string, object>(name(i), i));
    /// <summary>Asks the BeforeLoadLayout handlers whether a stored layout of the version is read.</summary>
    public static bool Allow(object sender, LayoutAllowEventHandler handler, string version) { var e = new LayoutAllowEventArgs(version); handler?.Invoke(sender, e); return e.Allow; }
    /// <summary>Whether a setting is stored: settings of the parts themselves always, their options as include lets through.</summary>
    static bool Stored(string name, Func<string, bool> include) => !name.Contains(".") || include?.Invoke(Last(name)) != false;
    /// <summary>Stores the settings of the named parts as XML; include filters their options by name.</summary>
    public static void Save(IEnumerable<KeyValuePair<string, object>> parts, string version, Stream stream, Func<string, bool> include = null) {
        var root = new XElement("Layout", new XAttribute("Version", version ?? ""));
        foreach (var part in parts) {
            var e = new XElement("Item", new XAttribute("Key", part.Key));
            foreach (var s in Settings(part.Value)) if (Stored(s.Name, include)) e.Add(new XElement("Setting", new XAttribute("Name", s.Name), s.Property.Converter.ConvertToInvariantString(s.Property.GetValue(s.Owner))));
            root.Add(e);
        }
        root.Save(stream);
    }
    /// <summary>Reads stored settings back into the parts of the same keys; returns the stored version, or null when allow refuses it.</summary>
    public static string Restore(IEnumerable<KeyValuePair<string, object>> parts, Stream stream, Func<string, bool> allow, Func<string, bool> include = null) {
        var root = XElement.Load(stream);
        var version = (string)root.Attribute("Version") ?? "";
        if (!allow(version)) return null;
        var targets = parts.GroupBy(p => p.Key).ToDictionary(g => g.Key, g => g.First().Value);
        foreach (var e in root.Elements("Item")) {
            if (!targets.TryGetValue((string)e.Attribute("Key"), out var target)) continue;
            var stored = e.Elements("Setting").ToDictionary(x => (string)x.Attribute("Name"), x => x.Value);
            foreach (var s in Settings(target)) if (stored.TryGetValue(s.Name, out var value) && Stored(s.Name, include)) s.Property.SetValue(s.Owner, s.Property.Converter.ConvertFromInvariantString(value));
        }
        return version;
    }
}

using System;
using System.Linq;
using System.Reflection;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Finds the screen for the name of a dialog: the control class named GB plus the name, in the
    /// program or in a loaded plug-in.
    /// </summary>
    internal static class UiFinder
    {
        private const string ControlsNamespace = "VELVORA.GEObüro.Windows.Forms.Controls.";

        /// <summary>
        /// The dialog name of a screen name: the namespace and a "GB" prefix are dropped, so
        /// "VELVORA.GEObüro.Windows.Forms.Controls.GBAuftrag" and "GBAuftrag" both give "Auftrag",
        /// while "Auftrag" stays as it is.
        /// </summary>
        public static string GetTypeName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            if (name.StartsWith(ControlsNamespace))
                name = name.Substring(ControlsNamespace.Length);

            if (name.Length > 2 && name.StartsWith("GB") && char.IsUpper(name[2]))
                name = name.Substring(2);

            return name;
        }

        /// <summary>
        /// The control class GB plus the dialog name, or null when there is none.
        /// </summary>
        public static Type FindUiType(string name, bool ignoreCase = false)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var typeName = ControlsNamespace + "GB" + GetTypeName(name);

            return new[] { typeof(UiFinder).Assembly }
                .Concat(VELVORA.GEObüro.IO.PlugInLoader.LoadedAssembly ?? Enumerable.Empty<Assembly>())
                .SelectMany(GetTypes)
                .FirstOrDefault(t => typeof(GBControl).IsAssignableFrom(t) && string.Equals(t.FullName, typeName, comparison));
        }

        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}

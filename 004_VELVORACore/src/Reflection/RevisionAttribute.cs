using System;
using System.Reflection;

namespace VELVORA.Core.Reflection
{
    /// <summary>
    /// The source revision an assembly was built from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class RevisionAttribute : Attribute
    {
        public RevisionAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }

        /// <summary>
        /// The revision of the given assembly file, or of the program when no file is given.
        /// </summary>
        public static string GetRevisionFrom(string fileName = null) =>
            ((RevisionAttribute)GetCustomAttribute(fileName == null ? Assembly.GetEntryAssembly() : Assembly.LoadFrom(fileName), typeof(RevisionAttribute)))?.Value;
    }
}

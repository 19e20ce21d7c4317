using System;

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
    }
}

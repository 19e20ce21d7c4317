using System;

namespace VELVORA.GEObüro.Xml
{
    /// <summary>
    /// Names a report data class or one of its properties in the report XML: the class becomes an
    /// element of that name, each marked property a child element holding its value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class ReportElementAttribute : Attribute
    {
        public string Name { get; }

        public ReportElementAttribute(string name)
        {
            Name = name;
        }
    }
}

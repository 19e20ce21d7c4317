using System;

namespace VELVORA.GEObüro.Xml
{
    /// <summary>
    /// Names a report data class or one of its properties in the report XML (see XmlGenerator): the
    /// class becomes an element of that name, a property's element carries it as its "Name".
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

using System;

namespace VELVORA.GEObüro.Xml
{
    /// <summary>
    /// Keeps a property of a report data class out of the report XML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ReportIgnoreAttribute : Attribute
    {
    }
}

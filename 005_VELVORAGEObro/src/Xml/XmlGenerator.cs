using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Xml
{
    /// <summary>
    /// Writes report data objects as the XML that XmlNavigator walks in a template. Each object
    /// becomes an element named by its class's ReportElement (else its type name); each public
    /// property, unless marked ReportIgnore or XmlIgnore, a child element named by the property,
    /// with a "Name" attribute holding the ReportElement text (else the property name). A simple
    /// value is the element's text with its type name in a "type" attribute (read by
    /// AusgabeConverter); a list gets one child per item, any other object its own properties.
    /// </summary>
    public class XmlGenerator
    {
        private readonly string rootName;
        private readonly object[] daten;

        public XmlGenerator(string rootName, object[] daten)
        {
            this.rootName = rootName;
            this.daten = daten;
        }

        public string ToXml()
        {
            var root = new XElement(ToName(rootName));
            foreach (object datum in daten)
                root.Add(CreateElement(ToName(GetReportName(datum.GetType())), GetReportName(datum.GetType()), datum, datum.GetType(), new Stack<object>()));

            return root.ToString();
        }

        private XElement CreateElement(string elementName, string name, object wert, Type typ, Stack<object> pfad)
        {
            var element = new XElement(elementName, new XAttribute("Name", name));
            Type werttyp = wert?.GetType() ?? Nullable.GetUnderlyingType(typ) ?? typ;

            if (IsEinfacherWert(werttyp))
            {
                element.Add(new XAttribute("type", werttyp.Name));
                if (wert != null)
                    element.Value = ToText(wert);
            }
            // An object already being written further up (a back reference) is not written again.
            else if (wert != null && !pfad.Any(o => ReferenceEquals(o, wert)))
            {
                pfad.Push(wert);
                if (wert is IEnumerable liste)
                {
                    foreach (object item in liste)
                        if (item != null)
                            element.Add(CreateElement(ToName(GetReportName(item.GetType())), GetReportName(item.GetType()), item, item.GetType(), pfad));
                }
                else
                {
                    foreach (PropertyInfo property in GetReportProperties(werttyp))
                        element.Add(CreateElement(ToName(property.Name), GetReportName(property), property.GetValue(wert, null), property.PropertyType, pfad));
                }
                pfad.Pop();
            }

            return element;
        }

        private static IEnumerable<PropertyInfo> GetReportProperties(Type typ)
        {
            return typ.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                      .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                      .Where(p => !p.IsDefined(typeof(ReportIgnoreAttribute), true) && !p.IsDefined(typeof(XmlIgnoreAttribute), true));
        }

        private static bool IsEinfacherWert(Type typ)
        {
            return typ.IsPrimitive || typ.IsEnum || typ == typeof(string) || typ == typeof(decimal) || typ == typeof(DateTime)
                || typ == typeof(TimeSpan) || typ == typeof(Guid);
        }

        /// <summary>
        /// Booleans and decimals in XML form, which AusgabeConverter parses; every other value as
        /// the template prints it.
        /// </summary>
        private static string ToText(object wert)
        {
            switch (wert)
            {
                case bool b:
                    return XmlConvert.ToString(b);
                case decimal d:
                    return XmlConvert.ToString(d);
                default:
                    return Convert.ToString(wert, CultureInfo.CurrentCulture);
            }
        }

        private static string GetReportName(MemberInfo member)
        {
            var attribute = (ReportElementAttribute)Attribute.GetCustomAttribute(member, typeof(ReportElementAttribute), true);
            return attribute?.Name ?? member.Name;
        }

        private static string ToName(string name)
        {
            return XmlConvert.EncodeLocalName(name);
        }
    }
}

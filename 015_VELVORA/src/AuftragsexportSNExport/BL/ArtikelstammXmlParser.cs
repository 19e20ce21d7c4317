/*
 * Reads XML text stored in the XmlDaten column of each DataTable row and turns it into objects.
 * Parse collects every element below each row's root whose local name matches, maps it with the
 * caller's function together with its row, and drops null results. FindRootElements instead lazily
 * yields the rows whose root element itself has the name. Both skip rows whose XmlDaten is null,
 * DBNull or blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSNExport.BL
{
    public class ArtikelstammXmlParser
    {
        private const string XmlDatenColumnName = "XmlDaten";

        public IEnumerable<T> Parse<T>(DataTable dataTable, string rootElementName, Func<XElement, DataRow, T> map)
            where T : class
        {
            var result = new List<T>();

            foreach (DataRow row in dataTable.Rows)
            {
                ParseRowElements(result, row, rootElementName, map);
            }

            return result;
        }

        private void ParseRowElements<T>(List<T> result, DataRow row, string rootElementName, Func<XElement, DataRow, T> map)
            where T : class
        {
            var root = GetRootElement(row);
            if (root == null) return;
            CollectMatchingDescendants(result, root, rootElementName, row, map);
        }

        private void CollectMatchingDescendants<T>(List<T> result, XElement root, string rootElementName, DataRow row, Func<XElement, DataRow, T> map)
            where T : class
        {
            // Descendants excludes the root itself, so a root with the requested name is not
            // mapped here; names compare by local name, ignoring namespaces.
            foreach (var option in root.Descendants())
            {
                if (option.Name.LocalName != rootElementName) continue;

                var record = map(option, row);
                if (record != null) result.Add(record);
            }
        }

        public IEnumerable<(XElement Root, DataRow Row)> FindRootElements(DataTable dataTable, string rootElementName)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                var root = GetRootElement(row);
                if (root == null || root.Name.LocalName != rootElementName) continue;
                yield return (root, row);
            }
        }

        /// <summary>
        /// The DataRow indexer throws ArgumentException when the table has no XmlDaten column.
        /// </summary>
        private object GetXmlDatenFrom(DataRow row) => row[XmlDatenColumnName];

        private XElement GetRootElement(DataRow row)
        {
            XElement result = null;
            var xmlData = GetXmlDatenFrom(row);

            // XDocument.Parse throws on malformed XML, which aborts the whole Parse call or
            // enumeration.
            if (IsValidXmlValue(xmlData)) result = ParseXml(xmlData.ToString());

            return result;
        }

        private bool IsValidXmlValue(object value)
            => value != null
               && value != System.DBNull.Value
               && !string.IsNullOrWhiteSpace(value.ToString());

        private XElement ParseXml(string xml) => XDocument.Parse(xml).Root;
    }
}

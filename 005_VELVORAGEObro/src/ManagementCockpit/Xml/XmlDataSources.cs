/*
 * Turns management descriptions into dashboard DataSource XML elements. Each element refers to the
 * shared connection by name and carries the description's SQL after it passes through the select
 * converter. The name list lets XmlDashboardKonfiguration tell default sources from custom ones.
 */
using VELVORA.GEObüro.ManagementCockpit.Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Xml
{
	public class XmlDataSources
	{
		private readonly IEnumerable<IManagementDescription> items;
		private readonly ISelectConverter selectConverter;
		public XmlConnections Connections { get; private set; }
		public XmlDataSources(IEnumerable<IManagementDescription> items, XmlConnections connections, ISelectConverter selectConverter)
		{
			this.selectConverter = selectConverter;
			Connections = connections;
			this.items = items;
		}

		/// <summary>
		/// Gibt alle Kennungen der vorhanden Descriptions - zurück.
		/// </summary>
		public IList GetDataSourceNames()
		{
			// Copied into an array so that repeated Contains calls do not re-run the Select over
			// the descriptions.
			var names = this.items.Select(item => item.Name);
			return names.ToArray();
		}

		/// <summary>
		/// Erzeugt aus den Manangement-Items - DataSource XML-Konfigurationen.
		/// </summary>
		public IEnumerable<XElement> GetElements()
		{
			// The query is lazy: each enumeration creates new elements and calls GetSelect again.
			// Descriptions sharing a Name produce duplicate DataSource elements.
			var elements = this.items.Select(item => new XElement("DataSource",
				new XAttribute("Name", item.Name),
				new XElement("DataProvider", new XAttribute("DataConnection", Connections.ConnectionName),
				new XAttribute("SupportSql", "true"),
				new XAttribute("Sql", selectConverter.GetSelect(item.SqlSource)))));

			return elements;
		}

		/// <summary>
		/// Erzeugt DataSource XML-Konfigurationen entsprechend den angegebenen Namen.
		/// </summary>
		public IEnumerable<XElement> GetElementsBy(IEnumerable<string> dataSourceNames)
		{
			// Filters the full generated set rather than looking up names, so GetSelect still runs
			// once for every description.
			return GetElements().Where(item => dataSourceNames.Contains(item.Attribute("Name").Value));
		}
	}
}

/*
 * Holds a dashboard XML document and produces output copies of it. Load parses the text, or an
 * empty skeleton, and migrates old SqlDataSource nodes. Each getter deep-copies SourceDocument and
 * strips the connections and the default data sources. GetRawDocument returns that stripped copy,
 * GetCompleteDocument adds the connection and all defaults, and GetDocument adds the connection
 * and only the defaults that items reference. Load has to run before any getter, because a new
 * SourceDocument has no Dashboard root.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Xml
{
	public class XmlDashboardKonfiguration
	{
		private readonly XmlConnections connection;
		private readonly XmlDataSources defaultDataSources;

		public XDocument SourceDocument { get; private set; }

		public XmlDashboardKonfiguration(XmlConnections connections, XmlDataSources dataSources)
		{
			this.SourceDocument = new XDocument();
			this.connection = connections;
			this.defaultDataSources = dataSources;
		}

		public void Load(string xml)
		{
			if (string.IsNullOrEmpty(xml))
			{
				// Null or empty input becomes a skeleton with empty DataConnections and
				// DataSources, so the later steps find the nodes they expect.
				xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Dashboard>
	<DataConnections>
	</DataConnections>
	<DataSources>
	</DataSources>
</Dashboard>";
			}
			SourceDocument = XDocument.Parse(xml);
			Migrate();
		}

		private void Migrate()
		{
			// Requires a Dashboard root; every SqlDataSource node must carry a ComponentName
			// attribute, whose value becomes the new Name attribute.
			var dataSources = SourceDocument.Element("Dashboard").Element("DataSources");
			if (dataSources != null)
			{
				var dataSourceNode = dataSources.Elements("SqlDataSource");
				if (dataSourceNode != null)
				{
					foreach (var sqlDataSourceNode in dataSourceNode)
					{
						sqlDataSourceNode.Name = "DataSource";
						var componentName = sqlDataSourceNode.Attribute("ComponentName");
						sqlDataSourceNode.SetAttributeValue("Name", componentName.Value);
					}
				}
			}
		}
		private XDocument CreateDocument()
		{
			// The copy constructor deep-copies SourceDocument, so the clearing and adding done by
			// the getters never change the loaded document.
			var xmlDoc = new XDocument(this.SourceDocument) { Declaration = new XDeclaration("1.0", "utf-8", "yes") };
			ClearDocument(xmlDoc);
			return xmlDoc;
		}

		public XDocument GetRawDocument()
		{
			return CreateDocument();
		}

		///	<summary>
		///	Entfernt vorhandene Konfiguration aus dem angegebenen Dokument.
		///	Alle Default-DataSources werden hier gelöscht.
		///	Die anderen beim Load integrierte XML-Dateien und dessen Default-DataSources bleiben bestehen.
		///	</summary>
		private void ClearDocument(XDocument document)
		{
			var dashboard = document.Element("Dashboard");
			// All stored connections are dropped, so output documents carry only the connection
			// from XmlConnections.
			dashboard.Elements("DataConnections").Remove();

			var dataSourceNames = defaultDataSources.GetDataSourceNames();
			var dataSource = dashboard.Element("DataSources");
			if (dataSource == null)
			{
				dataSource = new XElement("DataSources");
				dashboard.Add(dataSource);
			}
			else
			{
				// Stored data sources named like a default description are removed so that freshly
				// generated SQL replaces them, and sources with other names stay. Every DataSource
				// here must have a Name attribute.
				dataSource.Elements("DataSource").Where(x => dataSourceNames.Contains(x.Attribute("Name").Value)).Remove();
			}
		}

		/// <summary>
		/// Alle zur Verfügung stehenden Default-DataSources werden eingebunden. 
		/// </summary>
		public XDocument GetCompleteDocument()
		{
			var document = CreateDocument();
			var dashboard = document.Element("Dashboard");
			// AddFirst places DataConnections as the first child of Dashboard.
			dashboard.AddFirst(connection.GetElement());

			var dataSource = dashboard.Element("DataSources");
			dataSource.Add(this.defaultDataSources.GetElements());
			return document;
		}
		/// <summary>
		/// Alle nötigen DataSources (worauf sich Items bezieht - Items->Attribute=DataSource) werden eingebunden.
		/// </summary>
		public XDocument GetDocument()
		{
			var document = CreateDocument();
			var dashboard = document.Element("Dashboard");
			dashboard.AddFirst(connection.GetElement());

			var items = dashboard.Elements("Items");
			var count = items.Count();
			if (count > 0)
			{
				// Only the first Items element is read. Names that match no default add nothing,
				// and a name referenced by several items still yields one DataSource, because the
				// filter runs over the defaults and not over the names.
				var itemDataSourceNames = dashboard.Element("Items").Elements().Where(item => item.Attribute("DataSource") != null).Select(item => item.Attribute("DataSource").Value);

				var dataSources = defaultDataSources.GetElementsBy(itemDataSourceNames);
				dashboard.Element("DataSources").Add(dataSources);
			}
			return document;
		}
	}
}

// Stand-in for DevExpress (DevExpress.DashboardCommon.Dashboard): plain Windows Forms, no look and feel of its own.
using System.IO;
using System.Xml.Linq;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardCommon;

/// <summary>
/// A dashboard layout as XML. The stand-in keeps the document as it was loaded, and the names and
/// queries of its SQL data sources.
/// </summary>
public class Dashboard : IDisposable {
    XElement document = new XElement("Dashboard");
    public string Title { get; set; }
    public DataSourceCollection DataSources { get; } = new DataSourceCollection();
    public void LoadFromXml(Stream stream) {
        try { document = XElement.Load(stream); } catch (System.Xml.XmlException) { return; }
        Title = (string)document.Element("Title")?.Attribute("Text");
        DataSources.Clear();
        foreach (var element in document.Descendants("SqlDataSource")) {
            var dataSource = new DashboardSqlDataSource((string)element.Attribute("Name"), null) { ComponentName = (string)element.Attribute("ComponentName") };
            foreach (var query in element.Elements("Query")) dataSource.Queries.Add(new CustomSqlQuery((string)query.Attribute("Name"), (string)query.Element("Sql")));
            DataSources.Add(dataSource);
        }
    }
    public void SaveToXml(Stream stream) {
        var dataSources = new XElement("DataSources", DataSources.Select(d => new XElement("SqlDataSource", new XAttribute("Name", d.Name ?? ""), new XAttribute("ComponentName", d.ComponentName ?? ""),
            d.Queries.OfType<CustomSqlQuery>().Select(q => new XElement("Query", new XAttribute("Type", "CustomSqlQuery"), new XAttribute("Name", q.Name ?? ""), new XElement("Sql", q.Sql ?? ""))))));
        var copy = new XElement(document);
        copy.Element("DataSources")?.Remove();
        if (Title != null) { copy.Element("Title")?.Remove(); copy.AddFirst(new XElement("Title", new XAttribute("Text", Title))); }
        copy.Add(dataSources);
        using var writer = new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, true);
        writer.Write(copy.ToString());
    }
    public void Dispose() { }
}

using System;
using System.Data.OleDb;
using System.Xml.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Xml
{
	/// <summary>
	/// Builds the DataConnections element of the dashboard XML from an OleDb connection string.
	/// </summary>
	public class XmlConnections
	{
		private readonly string connectionsString;

		public string ConnectionName { get; private set; }

		public XmlConnections(string connectionsString, string connectionName)
		{
			this.ConnectionName = connectionName;
			this.connectionsString = CreateXpoConnectionString(connectionsString);
		}

		/// <summary>
		/// Only Data Source, User ID, Password and Initial Catalog are carried into the SQL Server
		/// XPO string. Any other OleDb keywords are dropped.
		/// </summary>
		private string CreateXpoConnectionString(string oleDbConnectionString)
		{
			var builder = new OleDbConnectionStringBuilder(oleDbConnectionString);
			var connectionString = String.Format("XpoProvider=MSSqlServer;Data Source={0};User ID={1};Password={2};Initial Catalog={3};Persist Security Info=true"
													, builder["Data Source"], builder["User ID"], builder["Password"], builder["Initial Catalog"]);
			return connectionString;
		}

		public XElement GetElement()
		{
			var connectionsElement = new XElement("DataConnections", new XElement("DataConnection",
					new XAttribute("Name", ConnectionName),
					new XAttribute("ConnectionString", connectionsString)));
			return connectionsElement;
		}
	}
}

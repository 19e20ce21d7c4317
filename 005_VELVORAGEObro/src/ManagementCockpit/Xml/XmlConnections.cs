/*
 * Turns an OleDb connection string into an XPO-style SQL Server connection string once, at
 * construction, and emits it together with the connection name as a DataConnections element for
 * dashboard XML.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Xml.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Xml
{
	public class XmlConnections
	{
		private readonly string connectionsString;

		public string ConnectionName { get; private set; }

		/// <summary>
		/// Conversion happens here, so a malformed OleDb string fails when the object is created,
		/// not when GetElement is called.
		/// </summary>
		public XmlConnections(string connectionsString, string connectionName)
		{
			this.ConnectionName = connectionName;
			this.connectionsString = CreateXpoConnectionString(connectionsString);
		}

		/// <summary>
		/// Only Data Source, Integrated Security, User ID, Password and Initial Catalog are carried into the SQL Server
		/// XPO string. Any other OleDb keywords are dropped.
		/// </summary>
		private string CreateXpoConnectionString(string oleDbConnectionString)
		{
			var builder = new OleDbConnectionStringBuilder(oleDbConnectionString);
			var xpoBuilder = new DbConnectionStringBuilder();
			xpoBuilder["XpoProvider"] = "MSSqlServer";
			xpoBuilder["Data Source"] = builder["Data Source"];
			// Keys that are absent from the source are skipped rather than written empty. For
			// example, a string using Integrated Security and no User ID or Password carries only
			// Data Source, Integrated Security and Initial Catalog, plus the two fixed keys.
			foreach (var key in new[] { "Integrated Security", "User ID", "Password", "Initial Catalog" })
			{
				if (builder.TryGetValue(key, out var value))
					xpoBuilder[key] = value;
			}
			// In ADO.NET this keeps credentials readable in the connection string after a
			// connection is opened.
			xpoBuilder["Persist Security Info"] = "true";
			var connectionString = xpoBuilder.ConnectionString;
			return connectionString;
		}

		/// <summary>
		/// Builds a new element tree on each call, so callers can add it into different documents.
		/// </summary>
		public XElement GetElement()
		{
			var connectionsElement = new XElement("DataConnections", new XElement("DataConnection",
					new XAttribute("Name", ConnectionName),
					new XAttribute("ConnectionString", connectionsString)));
			return connectionsElement;
		}
	}
}

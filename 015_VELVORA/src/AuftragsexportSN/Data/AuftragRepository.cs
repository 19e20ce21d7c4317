/*
 * Reads a single order by writing its Id into the shared AuftragQuery, running the SQL and copying
 * every column of the first row into an Auftrag by column name.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.AuftragsexportSN.Data
{
	class AuftragRepository 
	{
		private readonly IDbConnector connector;
		private readonly AuftragQuery query;
		/// <summary>
		/// This static field is overwritten by every constructor, so the last constructed instance
		/// decides its value. It falls back to "Zulassungsnummer" when the parameter leaves it
		/// null.
		/// </summary>
		public static string ZusätzlichesMitarbeiterfeldZulassungsnummer;

		#region ctor

		public AuftragRepository(IDbConnector connector, AuftragQuery query, Parameter parameter)
		{
			ZusätzlichesMitarbeiterfeldZulassungsnummer = parameter.ZusätzlichesMitarbeiterfeldZulassungsnummer ?? "Zulassungsnummer";
			this.connector = connector;
			this.query = query;
		}

		#endregion

		/// <summary>
		/// Liefert den Auftrag in der Datenbank mit der übergebenen Id.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public IAuftrag GetAuftrag(int id)
		{
			// Mutates the injected query, so its Select must be read only after this assignment.
			// Any other user of the same query object sees the new Id.
			query.AuftragId = id;

			using (OleDbCommand command = connector.CreateCommand(query.Select))
			using (OleDbDataReader reader = command.ExecuteReader())
			{
				// Returns null when the order does not exist; rows after the first are never read.
				if (!reader.Read())
				{
					return null;
				}

				Auftrag auftrag = new Auftrag();

				int numberOfColumn = reader.FieldCount;
				for (int i = 0; i < numberOfColumn; i++)
				{
					string column = reader.GetName(i);
					object value = reader.GetValue(i);
					auftrag.Set(column, value);
				}
				return auftrag;
			}
		}
	}
}

/*
 * Reads one Auftrag by id and copies every returned column into it by name. It also publishes a
 * configured field name through a static member.
 */
using System.Data.OleDb;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
	class AuftragRepository
	{
		private readonly IDbConnector connector;
		private readonly AuftragQuery query;

		public AuftragRepository(IDbConnector connector, AuftragQuery query, Parameter parameter)
		{
			// This static field is shared by every instance, so the most recently constructed
			// repository decides its value. It falls back to "Zulassungsnummer" when the parameter
			// is null.
			ZusätzlichesMitarbeiterfeldZulassungsnummer =
				parameter.ZusätzlichesMitarbeiterfeldZulassungsnummer ?? "Zulassungsnummer";
			this.connector = connector;
			this.query = query;
		}

		public static string ZusätzlichesMitarbeiterfeldZulassungsnummer;

		public IAuftrag GetAuftrag(int id)
		{
			// The id is set on the shared query object before its Select text is used. Only the
			// first returned row is read, and null is returned when there are none.
			query.AuftragId = id;
			using (var command = connector.CreateCommand(query.Select))
				using (var reader = command.ExecuteReader())
					if (reader.Read())
						return CreateAuftragFromReader(reader);
			return null;
		}

		private static IAuftrag CreateAuftragFromReader(OleDbDataReader reader)
		{
			var item = new Auftrag();
			for (int i = 0, n = reader.FieldCount; i < n; i++)
			{
				var columnName = reader.GetName(i);
				var value = reader.GetValue(i);
				// Each column is handed to Auftrag.Set under its result-set name, DBNull values
				// included.
				item.Set(columnName, value);
			}
			return item;
		}
	}
}

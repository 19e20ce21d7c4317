/*
 * Resolves the PROJEKT placeholder to the name of the project the current order belongs to. The
 * order filter is part of the join condition, so an order without a project yields no row and an
 * empty result.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class Projekt : Kommando
	{
		private readonly IDbConnector connector;

		public Projekt(IDbConnector connector) : base("PROJEKT")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			string result = base.GetWerte();

			string command = string.Format(@"
select GBProjekt.name
from GBProjekt
inner join GBAuftrag on GBAuftrag.#projekt = GBProjekt.ID and GBAuftrag.ID={0}
", AuftragsID);

			string spaltenName = "name";

			using (OleDbConnection con = connector.CreateConnection())
			using (OleDbCommand cmd = connector.CreateCommand(command, con))
			using (OleDbDataReader reader = cmd.ExecuteReader())
			{
				if (reader.Read())
				{
					object value = reader[spaltenName];
					// A DBNull name passes this check and adds an empty string.
					if (value != null)
						result += value.ToString();
				}
			}
			return result;
		}
	}
}

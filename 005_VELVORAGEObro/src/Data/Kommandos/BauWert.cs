/*
 * Resolves the BAUWERT placeholder to the Gebäudewert column of the current order, appended as
 * text to the empty base value. If no order matches, the result stays empty.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class BauWert : Kommando
	{
		private readonly IDbConnector connector;

		public BauWert(IDbConnector connector) : base("BAUWERT")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			string result = base.GetWerte();

			string command = string.Format(@"
select Gebäudewert
from GBAuftrag
where GBAuftrag.ID={0}
", AuftragsID);

			string spaltenNam = @"Gebäudewert";

			using(OleDbConnection con = connector.CreateConnection())
			using (OleDbCommand cmd = connector.CreateCommand(command, con))
			using(OleDbDataReader reader = cmd.ExecuteReader())
			{
				if (reader.Read())
				{
					object auftragsartName = reader[spaltenNam];
					// A DBNull value passes this check and contributes an empty string.
					if(auftragsartName != null)
						result += auftragsartName.ToString();
				}
			}
			return result;
		}
	}
}

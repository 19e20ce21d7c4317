/*
 * Resolves the GRUNDWERT placeholder to the Bodenwert column of the current order, appended as
 * text to the empty base value. If no order matches, the result stays empty.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class GrundWert : Kommando
	{
		private readonly IDbConnector connector;

		public GrundWert(IDbConnector connector) : base("GRUNDWERT")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			string result = base.GetWerte();

			string command = string.Format(@"
select Bodenwert
from GBAuftrag
where GBAuftrag.ID={0}
", AuftragsID);

			string spaltenNam = "Bodenwert";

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

/*
 * Resolves the AUFART placeholder to the order type of the current order, read through a join from
 * GBAuftrag to GBAuftragsart. A first parameter of "k", in any case, selects the short name;
 * anything else, or no parameter, selects the full name. The text is appended to the empty base
 * value.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class Aufart : Kommando
	{
		private readonly IDbConnector connector;

		public Aufart(IDbConnector connector) : base("AUFART")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			string result = base.GetWerte();

			string command = string.Format(@"
select GBAuftragsart.Kurzname, GBAuftragsart.Name
FROM GBAuftrag
INNER JOIN GBAuftragsart ON GBAuftrag.[#Auftragsart] = GBAuftragsart.ID
where GBAuftrag.ID={0}", AuftragsID);

			string spaltenNam = "name";
			if(this.Parameter.Length != 0 && this.Parameter[0].ToLower() == "k")
				spaltenNam = "kurzname";

			using(OleDbConnection con = connector.CreateConnection())
			using (OleDbCommand cmd = connector.CreateCommand(command, con))
			using(OleDbDataReader reader = cmd.ExecuteReader())
			{
				if (reader.Read())
				{
					object auftragsartName = reader[spaltenNam];
					// A DBNull value is not null, so it passes this check and adds an empty
					// string.
					if(auftragsartName != null)
						result += auftragsartName.ToString();
				}
			}
			return result;
		}
	}
}

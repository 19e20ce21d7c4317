/*
 * Resolves the GEMARKUNG placeholder to one field of a Gemarkung row linked to the order. The
 * first parameter is either an option number (0 or 4 for name, 1 for flur, 2 for flurstück, 3 for
 * schlüssel) or a column name used as is. The optional second parameter picks the n-th linked row,
 * counting from 1. Without it, the first row is used.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class Gemarkung : Kommando
	{
		private readonly IDbConnector connector;

		public Gemarkung(IDbConnector connector) : base("GEMARKUNG")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			string result = base.GetWerte();
			string spaltenNam = null;
			int option = 0;
			// With no parameters, option stays 0, the name. A non-numeric first parameter sets
			// option -1, which matches no case, so the given column name is kept.
			if(this.Parameter.Length != 0 && !Int32.TryParse(this.Parameter[0], out option))
			{
				option = -1;
				spaltenNam = this.Parameter[0];
			}
			int nummer = this.Parameter.Length > 1 ? Convert.ToInt32(this.Parameter[1]) : -1;
			bool limitToAuftrag = false;
			switch(option)
			{
				case 0: case 4:
					spaltenNam = "name";
					break;
				case 1:
					spaltenNam = "flur";
					limitToAuftrag = true;
					break;
				case 2:
					spaltenNam = "flurstück";
					limitToAuftrag = true;
					break;
				case 3:
					spaltenNam = "schlüssel";
					break;
			}
			
			// The chosen column is selected once more under its own bracketed name, so
			// reader[spaltenNam] also works for columns outside the four fixed ones.
			string command = string.Format(@"
select GBGemarkung.name, GBGemarkung.schlüssel , GBAuftragGemarkung.flur, GBAuftragGemarkung.flurstück, [{0}]
from GBAuftragGemarkung 
join GBGemarkung ON GBAuftragGemarkung.#Gemarkung=GBGemarkung.ID 
where GBAuftragGemarkung.#auftrag={1}
", spaltenNam?.Replace("]", "]]"), AuftragsID);
			using(OleDbConnection con = connector.CreateConnection())
			using(OleDbCommand cmd = connector.CreateCommand(command, con))
			using(OleDbDataReader reader = cmd.ExecuteReader())
			{
				int count = 0;
				while(reader.Read())
				{
					count++;
					// Example: nummer 2 skips the first row and returns the second. -1 takes the
					// first row. The loop stops after one match.
					if(nummer < 0 || nummer == count)
					{
						object value = reader[spaltenNam];
						if(result.Length > 0)
						{
							result += "\\n";
						}
						else if(limitToAuftrag)
						{
							// Flur and Flurstück values are prefixed with an apostrophe.
							result = "'";
						}
						result += value.ToString();
						break;
					}
				}
			}
			return result;
		}
	}
}

/*
 * Resolves the BEMERKAUSGABE placeholder. It collects every remark of the order that starts with
 * the first parameter, strips that prefix and joins the remainders with '; '. Without a non-empty
 * first parameter the result is empty.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class BemerkAusgabe : Kommando
	{
		private readonly IDbConnector connector;

		public BemerkAusgabe(IDbConnector connector) : base("BEMERKAUSGABE")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			string result = base.GetWerte();
			if(this.Parameter.Length != 0 && this.Parameter[0].Length > 0)
			{
				// The prefix is escaped with '!' to match the query's escape clause.
				string parameter = VELVORA.Core.Data.DataBase.EscapeLikeString(Parameter[0], "!");
				string command = string.Format(@"
select Bemerkung
from GBBemerkung
where #Auftrag={0} and Bemerkung like '{1}%' escape '!'
", AuftragsID, parameter);
				using(OleDbConnection con = connector.CreateConnection())
				using(OleDbCommand cmd = connector.CreateCommand(command, con))
				using(OleDbDataReader reader = cmd.ExecuteReader())
				{
					while(reader.Read())
					{
						string bemerkung = reader[0].ToString();
						if(result.Length > 0) { result += "; "; }
						// The unescaped prefix length is cut off. Example: prefix 'Info:' and
						// remark 'Info: Zaun' give ' Zaun'; the remainder is not trimmed.
						result += bemerkung.Substring(Parameter[0].Length);
					}
				}
			}
			return result;
		}
	}
}

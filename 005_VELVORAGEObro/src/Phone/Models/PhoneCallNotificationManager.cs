/*
 * Reads data for the call notification commands by address: the newest order linked to an address
 * and the newest non-empty communication value of type 3.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Phone.Models
{
	public class PhoneCallNotificationManager
	{
		private readonly IDbConnector connector;

		public PhoneCallNotificationManager(IDbConnector connector)
		{
			this.connector = connector;
		}

		public int? GetMostRecentAuftragId(int adressId)
		{
			// ExecuteScalar takes the first column of the first row, so descending ID order yields
			// the highest linked order ID. If no row matches, the result is null.
			var resultTable = connector.CreateCommand(
				string.Format(@"select ID
												from GBAuftrag
												join GBAuftragAdresse 
													on GBAuftragAdresse.#Auftrag = GBAuftrag.ID
													AND GBAuftragAdresse.#Adresse = {0}
												order by ID desc", adressId))
			.ExecuteScalar() as int?;
			return resultTable;
		}

		public string GetMostRecentMail(int adressId)
		{
			// Wert <> '' skips empty entries, descending ID picks the latest one, and no match
			// gives null.
			var resultTable = connector.CreateCommand(
				string.Format(@"
				select Wert
				from GBAdresseKommunikation
				where Typ = 3 and Wert <> '' and #Adresse = {0}
				order by ID desc
			", adressId))
			.ExecuteScalar() as string;
			return resultTable;
		}
	}
}

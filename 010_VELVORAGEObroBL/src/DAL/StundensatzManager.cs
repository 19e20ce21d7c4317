/*
 * Looks up Stundensatz IDs for addresses and orders, falling back to the default Stundensatz when
 * none is set, and rewrites GBAuftrag rows for an address. The address and order lookups yield
 * null when the column is null, and the default query then supplies an ID.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL
{
	public class StundensatzManager
	{
		private readonly IDbConnector connector;

		public StundensatzManager(IDbConnector connector)
		{
			this.connector = connector;
		}

		public int GetDefaultStundensatzId()
		{
			var exeString = @"
				select ID from GBStundensatz where Name = 'Standard'
				union all
				select top(1) ID from GBStundensatz
			";
			return connector.ExecuteScalar<int>(exeString);
		}

		public int? GetAdressOrDefaultStundensatzId(int adressId)
		{
			var stundensatzId = GetStundensatzIdFromAdresse(adressId);
			if (stundensatzId is int)
				return stundensatzId;
			return GetDefaultStundensatzId();
		}

		public int? GetStundensatzIdFromAdresse(int adressId)
		{
			var exeString = string.Format("select #Stundensatz from GBAdresse where GBAdresse.ID = {0} and #Stundensatz is not null", adressId);
			// ExecuteScalar returns null when no row matches, and the cast with as int? keeps that
			// as null.
			return connector.CreateCommand(exeString).ExecuteScalar() as int?;
		}

		public int? GetStundensatzIdFromAuftrag(int auftragId)
		{
			var exeString = string.Format("select #Stundensatz from GBAuftrag where ID = {0} and #Stundensatz is not null", auftragId);
			var stundensatzId = connector.CreateCommand(exeString).ExecuteScalar() as int?;
			if (stundensatzId is int)
				return stundensatzId;
			return GetDefaultStundensatzId();
		}

		public void UpdateStundensätzeFor(int adressId)
		{
			var stundensatzId = GetAdressOrDefaultStundensatzId(adressId);
			// Only orders whose gesperrt_seit is null or still in the future are changed, and they
			// get the address's Stundensatz or the default one.
			var exeString = string.Format("UPDATE GBAuftrag Set #Stundensatz = {0} where #Adresse#Schätzung = {1} and (gesperrt_seit is null OR gesperrt_seit > CURRENT_TIMESTAMP)", stundensatzId, adressId);
			connector.CreateCommand(exeString).ExecuteNonQuery();
		}
	}
}

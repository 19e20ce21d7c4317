/*
 * Reads an Auftragsart's user-data definition and sort settings from GBAuftragsart.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Auftrag.Userdaten
{
	public class AuftragUserdatenRepository
	{
		public string GetAuftragsartDaten(IDbConnector connector, int auftragsArtId)
		{
			var sql = $@"
select _Auftragsdaten
from GBAuftragsart
where _Auftragsdaten is not null AND ID={auftragsArtId}";

			// Only the first row is read. The text is trimmed, and null is returned when no row
			// has a non-null value.
			using (var command = connector.CreateCommand(sql))
			using (var dr = command.ExecuteReader())
				return dr.Read() ? GetTrimmedString(dr, 0) : null;
		}

		public string GetAuftragsartSortierung(IDbConnector connector, int auftragsArtId)
		{
			var sql = $@"
select _AuftragsdatenSortierung
from GBAuftragsart
where _AuftragsdatenSortierung is not null AND ID={auftragsArtId}";

			using (var command = connector.CreateCommand(sql))
			using (var dr = command.ExecuteReader())
				return dr.Read() ? GetTrimmedString(dr, 0) : null;
		}

		private string GetTrimmedString(OleDbDataReader dr, int i) => dr.GetString(i).Trim();
	}
}

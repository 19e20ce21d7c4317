/*
 * Builds selects that return ID and a display Name joined from Nummer and Abschnittname, with NULL
 * parts treated as empty.
 */
namespace VELVORA.GEObüro.Data.Queries;

public class GBAuftrag
{
	const string getNummern = @"select ID, isnull(Nummer, '') + ' ' + isnull(Abschnittname,'') as Name from GBAuftrag";

	public const string BsPortalBw_ProzessId = "ProzessId";

	public static string GetNummernFor(string where)
	{
		return getNummern + " where " + where;
	}

	/// <summary>
	/// Ids [3,7] give "where ID in (3,7)"; an empty array gives "in ()".
	/// </summary>
	public static string GetNummernFor(int[] ids)
	{
		return getNummern + " where ID in ("
			+ string.Join(",", ids) + ")";
	}
}

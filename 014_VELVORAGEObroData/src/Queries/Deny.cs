namespace VELVORA.GEObüro.Data.Queries;

/// <summary>
/// SQL that denies a database user rights on a table (given with its schema, e.g. "dbo.GBRechnung").
/// </summary>
public class Deny
{
	/// <summary>
	/// No reading or changing of the table at all.
	/// </summary>
	public static string All(string userName, string tableName)
	{
		return $"DENY SELECT, INSERT, UPDATE, DELETE ON {tableName} TO [{userName}];";
	}
}

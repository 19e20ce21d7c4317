namespace VELVORA.GEObüro.Data.Queries;

/// <summary>
/// SQL that grants a database user rights on a table (given with its schema, e.g. "dbo.GBAuftrag").
/// </summary>
public class Grant
{
	public static string Update(string userName, string tableName)
	{
		return $"GRANT UPDATE ON {tableName} TO [{userName}];";
	}
}

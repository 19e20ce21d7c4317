/*
 * Builds T-SQL text for a server login with a database user of the same name, and for that user's
 * role membership. The text is only returned, never run here. Create and Drop test for existence
 * first, so a repeated call does nothing, and Drop removes the user before its login.
 */
namespace VELVORA.GEObüro.Data.Queries;

/// <summary>
/// SQL for a server login with a database user of the same name, and its database roles.
/// </summary>
public class User
{
	public static string Create(string userName, string password)
	{
		return $@"
IF SUSER_ID('{Literal(userName)}') IS NULL
	CREATE LOGIN [{userName}] WITH PASSWORD = '{Literal(password)}';
IF USER_ID('{Literal(userName)}') IS NULL
	CREATE USER [{userName}] FOR LOGIN [{userName}];
";
	}

	public static string Drop(string userName)
	{
		return $@"
IF USER_ID('{Literal(userName)}') IS NOT NULL
	DROP USER [{userName}];
IF SUSER_ID('{Literal(userName)}') IS NOT NULL
	DROP LOGIN [{userName}];
";
	}

	public static string AddToRoleMember(string userName, string roleName)
	{
		return $"EXEC sp_addrolemember '{Literal(roleName)}', '{Literal(userName)}';";
	}

	public static string DropFromRoleMember(string userName, string roleName)
	{
		return $"IF IS_ROLEMEMBER('{Literal(roleName)}', '{Literal(userName)}') = 1 EXEC sp_droprolemember '{Literal(roleName)}', '{Literal(userName)}';";
	}

	/// <summary>
	/// Doubles each single quote so the text fits inside a '...' literal, e.g. it's becomes it''s.
	/// </summary>
	internal static string Literal(string text)
	{
		return text.Replace("'", "''");
	}
}

/*
 * Builds the string reported to SQL Server as application name, in the form entry assembly, '#',
 * computer id, '_', computer name, plus for per-user licenses another '#' and the user id, and
 * provides T-SQL fragments that split that string again from sys.sysprocesses. Example: assembly
 * GEObüro, id A1, computer PC7, user 5 gives GEObüro#A1_PC7#5.
 */
using System.Reflection;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.Data;

public class DbApplicationName
{
    /// <summary>
    /// T-SQL substring from position 0 yields the text before the first '#' (GEObüro in the
    /// example); client is everything after it (A1_PC7#5), clientName everything after the first
    /// '_' (PC7#5), userId everything after the second '#' (5).
    /// </summary>
    public const string appName = "substring(program_name, 0, CHARINDEX('#',program_name))";
    public const string client = "substring(program_name, CHARINDEX('#',program_name)+1,255)";
    public const string clientName = "substring(program_name, CHARINDEX('_',program_name)+1,255)";
    public const string userId = "substring(program_name, CHARINDEX('#',program_name, CHARINDEX('#',program_name)+1)+1,255)";

    /// <summary>
    /// Sessions of the current database whose program name contains '#', excluding names matching
    /// '%#%#-%' or starting with PrintManager; TRIM removes the trailing padding so the substrings
    /// above end cleanly.
    /// </summary>
    public const string from = @"
FROM
	(
		SELECT
			Status, 
			dbid,
			loginame,
			hostname,
			/* Hinter dem program_name kommen einige Leerzeichen */
			TRIM(program_name) as program_name
		FROM sys.sysprocesses
		WHERE
			dbid=db_id()
		AND
			Program_Name like '%#%'
		AND
			Program_Name not like '%#%#-%'
		AND
			Program_Name NOT like 'PrintManager%'
	) z
";
    private IGEObüroParameter parameter;

    public DbApplicationName(ILizenzManager? lizenzManager, ISystemInfo systemInfo, IGEObüroParameter parameter)
    {
        // Without a license manager, ComputerId is empty and per-user mode is off, so the name
        // looks like GEObüro#_PC7.
        if (lizenzManager != null)
        {
            IsBenutzerLizenz = lizenzManager.IsBenutzerLizenz;
            ComputerId = lizenzManager.ComputerId;
        }
        else
        {
            IsBenutzerLizenz = false;
            ComputerId = string.Empty;
        }

        ComputerName = systemInfo.GetClientName();
        this.parameter = parameter;
    }

    public string ComputerId { get; }
    public string ComputerName { get; }
    public bool IsBenutzerLizenz { get; }

    public string GetProductName()
    {
        string assemblyName = GetAssemblyName();
        string clientName = GetClientName();
        return GetApplicationName(assemblyName, clientName);
    }

    private string GetAssemblyName()
    {
        // Falls back to GEObüro when there is no entry assembly.
        return Assembly.GetEntryAssembly()?.GetName().Name ?? "GEObüro";
    }

    public string GetClientName(int? benutzerId = null)
    {
        var clientName = ComputerId + "_" + ComputerName;

        if (IsBenutzerLizenz)
        {
            // benutzerId, when given, replaces the current user id from the parameters.
            clientName += $"#{benutzerId ?? parameter.UserID}";
        }

        return clientName;
    }

    private string GetApplicationName(string assemblyName, string clientName)
    {
        var productName = assemblyName + "#" + clientName;

        // Cut to 128 characters, so on long names the trailing user id is lost first.
        if (productName.Length > 128)
        {
            productName = productName.Substring(0, 128);
        }

        return productName;
    }
}

/*
 * Builds and adjusts the OLE DB connection string for the SQL Server database: with no connection
 * string it creates one for a server named after the office short name on the Azure domain,
 * otherwise it starts from the given string. The constructor then moves timeout keys into
 * CommandTimeout, forces the MSOLEDBSQL19 provider and MARS, and for single-seat licenses points
 * the data source at the local machine. ConnectionString recomputes the application name on each
 * read, and the CreateGEObüroUser methods derive SQL-login strings with a user id and one of
 * several passwords.
 */
using VELVORA.Core;
using VELVORA.GEObüro.Contracts.IO;
using NLog;
using System;
using System.Data.OleDb;
using System.IO;

namespace VELVORA.GEObüro.Data;

public class GbConnectionStringBuilder
{
    public const string AzureDomain = ".database.windows.net";
    private const string STR_UseEncryptionForData = "Use Encryption for Data";
    public static readonly string InstallPasswort = "<INSTALL_PASSWORD>";
    /// <summary>
    /// Static settings read when a connection string is created here; they affect every later
    /// instance, so set them before construction. MaxPoolSize and ConnectionLifetime only reach
    /// strings built by CreateConnectionString.
    /// </summary>
    public static string UseDatabaseName = null;
    private static Logger Logger = LogManager.GetCurrentClassLogger();
    public static int MaxPoolSize = 10;
    public static int ConnectionLifetime = 60;

    private readonly BüroKurznamePasswort bürokurzname;
    private bool? isSqlnCliInstalledCached;
    private string pw;
    private bool isVelvoraAzureConnection;

    private OleDbConnectionStringBuilder connectionStringBuilders;
    private readonly DbApplicationName dbApplicationName;

    /// <summary>
    /// The file check runs once per instance; later reads return the cached answer.
    /// </summary>
    public bool IsOleDbProviderInstalled => isSqlnCliInstalledCached ??= File.Exists(Path.Combine(Environment.SystemDirectory, "msoledbsql19.dll"));

    public string PW {
        // An empty password falls back to InstallPasswort; a non-empty one is stored wrapped in a
        // fixed prefix and suffix, so PW never returns the raw license value.
        get => string.IsNullOrEmpty(pw) ? InstallPasswort : pw;
        private set {
            pw = value;

            if (!string.IsNullOrEmpty(pw))
            {
                pw = "#RT" + pw + "uo?";
            }
        }
    }

    public string ConnectionString {
        get {
            // Set on every read so the application name follows the current user id from the
            // parameters.
            connectionStringBuilders["Application Name"] = dbApplicationName.GetProductName();
            return connectionStringBuilders.ConnectionString;
        }
    }

    public bool IsVelvoraAzureConnectionActive => isVelvoraAzureConnection;

    private string userId = "GEObüro";
   
    public GbConnectionStringBuilder(ILizenzManager? lizenzManager, BüroKurznamePasswort bürokurzname, DbApplicationName dbApplicationName,  string connectionString = null)
    {
        this.dbApplicationName = dbApplicationName;
        this.bürokurzname = bürokurzname;

        // A missing license manager leaves the password empty, so PW falls back to
        // InstallPasswort.
        PW = lizenzManager?.Pwd;

        // Only null counts as missing; an empty string is passed on to the builder as it is.
        if (!ExistConnectionString(connectionString))
        {
            connectionString = CreateAzureConnection();
        }

        // A string containing this office's server name switches the SQL login from GEObüro to the
        // office short name.
        isVelvoraAzureConnection = IsVelvoraAzureConnection(connectionString);

        if (isVelvoraAzureConnection)
        {
            userId = bürokurzname.Name;
        }

        connectionStringBuilders = new OleDbConnectionStringBuilder(connectionString);

        // All three timeout keywords are removed from the string; when several are present, the
        // last present one in this order (Command Timeout) ends up in CommandTimeout.
        ExtractTimeout(connectionStringBuilders, "Connect Timeout");
        ExtractTimeout(connectionStringBuilders, "Connection Timeout");
        ExtractTimeout(connectionStringBuilders, "Command Timeout");

        connectionStringBuilders.Provider = "MSOLEDBSQL19.1";
        connectionStringBuilders["DataTypeCompatibility"] = 0;
        connectionStringBuilders["MARS Connection"] = true;

        // Encryption is turned off only when the incoming string does not mention it; strings from
        // CreateConnectionString always set it.
        if (!connectionStringBuilders.ContainsKey(STR_UseEncryptionForData))
        {
            connectionStringBuilders[STR_UseEncryptionForData] = false;
        }

        if (lizenzManager?.BSSINGLE == true)
        {
            // Single-seat licenses use the local server and keep only the instance name, e.g.
            // SRV01\SQLEXPRESS becomes .\SQLEXPRESS and SRV01 becomes ".".
            connectionStringBuilders.DataSource = GetDataSourceForSingle(connectionStringBuilders.DataSource);
        }

        LogWriter.Trace(Logger, this, "ConnectionString=" + GetConnectionStringForLog());
    }

    private string GetConnectionStringForLog()
    {
        // Only the password is removed before logging; the rest of the current string, application
        // name included, is logged.
        var builder = new OleDbConnectionStringBuilder(ConnectionString);
        builder.Remove("Password");
        return builder.ConnectionString;
    }

    public string GetConnectionStringFor(string connectionString, string databaseName)
    {
        OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(connectionString);
        builder["Initial Catalog"] = databaseName;

        return builder.ConnectionString;
    }

    public string GetPassword(string connectionString)
    {
        OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(connectionString);
        return (string)builder["Password"];
    }

    public string GetUserId(string connectionString)
    {
        OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(connectionString);
        return (string)builder["User ID"];
    }

    private bool IsVelvoraAzureConnection(string connectionString)
    {
        // Case-insensitive substring test against "VELVORA-" plus the short name plus AzureDomain.
        return connectionString.IndexOf(ServerName, StringComparison.OrdinalIgnoreCase) > -1;
    }
                
    public static bool IsAzureConnection(string connectionString)
    {
        return connectionString.IndexOf(AzureDomain, StringComparison.OrdinalIgnoreCase) > -1;
    }

    private string CreateAzureConnection()
    {
        return CreateConnectionString(GetDatabaseName(), ServerName);
    }

    private string GetDatabaseName()
    {
        if (!string.IsNullOrWhiteSpace(UseDatabaseName))
        {
            return UseDatabaseName;
        }

        return bürokurzname.Name;
    }

    public static string CreateConnectionString(string database, string server)
    {
        // Azure servers get mandatory encryption with certificate validation, other servers
        // optional encryption and a trusted server certificate; a null server counts as non-Azure.
        var isAzureServer = server != null && IsAzureConnection(server);
        var useEncryption = isAzureServer ? "Mandatory" : "Optional";
        var trustServerCertificate = isAzureServer ? "False" : "True";

        return $"Persist Security Info=True;Initial Catalog={database};Data Source={server}; Use Encryption for Data={useEncryption};MARS Connection=True;Trust Server Certificate={trustServerCertificate};Max Pool Size={MaxPoolSize};Connection Lifetime={ConnectionLifetime}";
    }

    private bool ExistConnectionString(string connectionString)
    {
        return connectionString != null;
    }

    /// <summary>
    /// Always ends in AzureDomain, so IsAzureConnection is true for it and CreateAzureConnection
    /// gets mandatory encryption.
    /// </summary>
    private string ServerName => "VELVORA-" + bürokurzname.Name + AzureDomain;

    private void ExtractTimeout(OleDbConnectionStringBuilder connectionStringBuilders, string name)
    {
        if (connectionStringBuilders.ContainsKey(name))
        {
            // Convert.ToInt32 throws on a non-numeric timeout value.
            CommandTimeout = Convert.ToInt32(connectionStringBuilders[name]);
            connectionStringBuilders.Remove(name);
        }
    }

    public string CreateGEObüroUserOldPwString()
    {
        return CreateGEObüroUserString(bürokurzname.GetPassword());
    }

    public string CreateGEObüroUserInstallString()
    {
        return CreateGEObüroUserString(InstallPasswort);
    }

    public string CreateGEObüroUserString()
    {
        return CreateGEObüroUserString(PW);
    }

    public static bool ExistPasswordInConnectionString(string connectionString)
    {
        OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(connectionString);
        return builder.ContainsKey("Password");
    }

    private string GetDataSourceForSingle(string server)
    {
        string dbInstance = GetDBInstance(server);
        // The instance name is taken before server is replaced by the local host ".".
        server = ".";

        if (dbInstance != null)
        {
            server += "\\" + dbInstance;
        }

        return server;
    }

    public int? CommandTimeout { get; set; }
    public string UserId => userId;

    /// <summary>
    /// Starts from the full current string, forces Persist Security Info, sets this instance's
    /// login and removes Integrated Security so SQL authentication is used.
    /// </summary>
    public string CreateGEObüroUserString(string passwort)
    {
        var builder = new OleDbConnectionStringBuilder(ConnectionString);
        builder.PersistSecurityInfo = true;
        builder["User ID"] = userId;
        builder["Password"] = passwort;
        builder.Remove("Integrated Security");
        return builder.ConnectionString;
    }

    private string GetDBInstance(string server)
    {
        int pos = server.IndexOf("\\");

        // No backslash, or one at the very start, means no named instance.
        if (pos <= 0)
        {
            return null;
        }

        return server.Substring(pos + 1);
    }
}

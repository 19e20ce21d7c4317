/*
 * Turns a given or generated connection string into the OLE DB connection string the application
 * uses, and derives variants that carry SQL login credentials. If no string is given, the
 * constructor generates an Azure connection for the office short name and checks whether the
 * string targets that office's own Azure server. It then moves timeout keys into CommandTimeout
 * and sets provider, application name and encryption. Under single-user licensing it also points
 * the data source at the local machine. The result is fixed in ConnectionString; the
 * CreateGEObüroUser methods add User ID and Password to it.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using System;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using NLog;
using System.Linq;
using System.Runtime.CompilerServices;
using VELVORA.Core;

namespace VELVORA.GEObüro.Data;

public class GbConnectionStringBuilder
{
    private const string STR_UseEncryptionForData = "Use Encryption for Data";
    private readonly BüroKurznamePasswort _bürokurzname;
    private bool? _isSqlnCliInstalledCached;
    
    private string _pw;
    private bool _isVelvoraAzureConnection;
    private readonly string _computerId;
    private readonly string _computerName;
    /// <summary>
    /// Checks once for the provider DLL in the system directory and caches the result for later
    /// calls.
    /// </summary>
    public bool IsOleDbProviderInstalled => _isSqlnCliInstalledCached ?? (bool)(_isSqlnCliInstalledCached = File.Exists(Path.Combine(Environment.SystemDirectory, "msoledbsql19.dll")));

    /// <summary>
    /// Get falls back to InstallPasswort when no license password was set; set wraps a non-empty
    /// value in a fixed prefix and suffix.
    /// </summary>
    public string PW
    {
        get
        {
            if (string.IsNullOrEmpty(_pw))
                return InstallPasswort;
            return _pw;
        }
        private set
        {
            _pw = value;
            if (!string.IsNullOrEmpty(_pw))
                _pw = "<PW_PREFIX>" + _pw + "<PW_SUFFIX>";
        }
    }
    public string ConnectionString { get; }
    public bool IsVelvoraAzureConnectionActive => _isVelvoraAzureConnection;

    private string userId = "GEObüro";

    public static readonly string InstallPasswort = "<INSTALL_PASSWORD>";
    public static string UseDatabaseName = null;
    private static Logger Logger = LogManager.GetCurrentClassLogger();
    public static int MaxPoolSize = 10;
    public static int ConnectionLifetime = 6;

    public int? CommandTimeout { get; set; }

    public GbConnectionStringBuilder(ILizenzManager lizenzManager, BüroKurznamePasswort bürokurzname, ISystemInfo systemInfo, string connectionString = null)
    {
        _bürokurzname = bürokurzname;
        PW = lizenzManager?.Pwd;
        _computerId = lizenzManager?.ComputerId ?? string.Empty;
        _computerName = systemInfo.GetClientName();

        // Only null counts as missing; an empty string is passed on as given.
        if (!ExistConnectionString(connectionString))
        {
            connectionString = CreateAzureConnection();
        }

        _isVelvoraAzureConnection = IsVelvoraAzureConnection(connectionString);

        if (_isVelvoraAzureConnection)
        {
            // On the office's own Azure server, the login name is the office short name instead of
            // the default user.
            this.userId = bürokurzname.Name;
        }

        OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(connectionString);
        // Each timeout key found is copied to CommandTimeout and removed. If several are present,
        // the last one checked wins, so "Command Timeout" overrides both connect timeouts.
        ExtractTimeout(builder, "Connect Timeout");
        ExtractTimeout(builder, "Connection Timeout");
        ExtractTimeout(builder, "Command Timeout");

        builder["Application Name"] = GetProductName();
        builder.Provider = "MSOLEDBSQL19.1";
        builder["DataTypeCompatibility"] = 0;
        builder["MARS Connection"] = true;
        // The office's Azure server gets mandatory encryption with certificate validation. Other
        // connections keep an explicit encryption setting, or have it switched off if none is set.
        if (_isVelvoraAzureConnection)
        {
            builder[STR_UseEncryptionForData] = "Mandatory";
            builder["Trust Server Certificate"] = false;
        }
        else if (!builder.ContainsKey(STR_UseEncryptionForData))
            builder[STR_UseEncryptionForData] = false;

        connectionString = builder.ConnectionString;
        // Under single-user licensing, the server part is replaced by the local machine while any
        // instance name is kept.
        if (lizenzManager != null && lizenzManager.BSSINGLE)
        {
            builder.DataSource = GetDataSourceForSingle(builder.DataSource);
            connectionString = builder.ConnectionString;
        }

        ConnectionString = connectionString;
        // The Password and Pwd keys are removed from a copy before logging.
        var logBuilder = new OleDbConnectionStringBuilder(ConnectionString);
        logBuilder.Remove("Password");
        logBuilder.Remove("Pwd");
        LogWriter.Trace(Logger, this, "ConnectionString=" + logBuilder.ConnectionString);
    }

    public string GetConnectionStringFor(string connectionString, string databaseName) => 
        new OleDbConnectionStringBuilder(connectionString) { ["Initial Catalog"] = databaseName }.ConnectionString;

    public string GetPassword(string connectionString) => (string)new OleDbConnectionStringBuilder(connectionString)["Password"];

    public string GetUserId(string connectionString) => (string)new OleDbConnectionStringBuilder(connectionString)["User ID"];

    /// <summary>
    /// A case-insensitive substring match against "VELVORA-" plus the office short name plus the
    /// Azure domain.
    /// </summary>
    private bool IsVelvoraAzureConnection(string connectionString) => 
        connectionString.IndexOf(ServerName, StringComparison.OrdinalIgnoreCase) > -1;

    public bool IsAzureConnection(string connectionString) => 
        connectionString.IndexOf(AzureDomain, StringComparison.OrdinalIgnoreCase) > -1;

    private string CreateAzureConnection() => 
        CreateConnectionString(GetDatabaseName(), ServerName);

    private string GetDatabaseName()
    {
        if (!string.IsNullOrWhiteSpace(UseDatabaseName))
            return UseDatabaseName;
        return _bürokurzname.Name;
    }

    /// <summary>
    /// Pool size and lifetime are read from the static fields at call time, so changing them only
    /// affects strings created afterwards.
    /// </summary>
    public static string CreateConnectionString(string database, string server) =>
      $"Persist Security Info=True;Initial Catalog={database};Data Source={server}; Use Encryption for Data=Optional;" +
      $"MARS Connection=True;Trust Server Certificate=True;" +
      $"Max Pool Size={MaxPoolSize};Connection Lifetime={ConnectionLifetime}";

    private bool ExistConnectionString(string connectionString)
    {
        return connectionString != null;
    }

    private string ServerName => "VELVORA-"+_bürokurzname.Name+AzureDomain;

    private string AzureDomain => ".database.windows.net";

    public string GetProductName()
    {
        string assemblyName = GetAssemblyName();
        return GetApplicationName(assemblyName);
    }

    private string GetAssemblyName()
    {
        System.Reflection.Assembly assembly = Assembly.GetEntryAssembly();
        return assembly?.GetName().Name ?? "GEObüro";
    }

    private string GetApplicationName(string assemblyName)
    {
        // Shape is assembly#computerId_computerName, cut to 128 characters; without a license
        // manager the ID part is empty, as in "GEObüro#_PC1".
        string appName = assemblyName + "#" + _computerId + "_" + _computerName;
        if (appName.Length > 128)
            appName = appName.Substring(0, 128);

        return appName;
    }

    private void ExtractTimeout(OleDbConnectionStringBuilder connectionStringBuilders, string name)
    {
        if (connectionStringBuilders.ContainsKey(name))
        {
            CommandTimeout = Convert.ToInt32(connectionStringBuilders[name]);
            connectionStringBuilders.Remove(name);
        }
    }

    public string CreateGEObüroUserOldPwString() => 
        CreateGEObüroUserString(_bürokurzname.GetPassword());

    public string CreateGEObüroUserInstallString() =>
        CreateGEObüroUserString(InstallPasswort);

    public string CreateGEObüroUserString() =>
        CreateGEObüroUserString(PW);

    public static bool ExistPasswordInConnectionString(string connectionString)
    {
        var builder = new OleDbConnectionStringBuilder(connectionString);
        return builder.ContainsKey("Password");
    }

    private string GetDataSourceForSingle(string server)
    {
        // Getting the instance part of the connection string and 
        // appending . to it, because SQL server is running on 
        // the same machine as GEObuero.
        var instance = GetDBInstance(server);
        // For example, "srv01\SQLEXPRESS" becomes ".\SQLEXPRESS", and "srv01" becomes ".".
        server = ".";
        if (instance != null)
        {
            server += "\\" + instance;
        }
        return server;
    }

    public string UserId { get { return this.userId; } }

    public string CreateGEObüroUserString(string passwort)
    {
        // Starts from the final ConnectionString and overwrites any existing credentials.
        // Integrated Security is removed so that the SQL login is used.
        OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(ConnectionString)
        {
            PersistSecurityInfo = true,//wird für # get schema geprüft gebraucht
            ["User ID"] = userId,
            ["Password"] = passwort
        };
        builder.Remove("Integrated Security"); // remove value from azure connection string, if exist
        return builder.ConnectionString;
    }

    private string GetDBInstance(string server)
    {
        // No backslash, or a backslash at position 0, gives null; only a non-empty server part
        // before the backslash returns an instance.
        var idx = server.IndexOf("\\");
        // Avoid the possibility of an exception occurring with invalid server string
        if (idx <= 0)
            return null;
        return server.Substring(idx + 1);
    }
}

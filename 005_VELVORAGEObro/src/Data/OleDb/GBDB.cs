/*
 * Provides the application's shared SQL Server access over OleDb: static members build
 * connections, hold caches and answer server capability checks, while the single Instance
 * implements IDbConnector by forwarding to the DataBase base class. The static constructor
 * installs a callback that routes connection creation through CreateNewConnection, which builds a
 * ConnectionFactory once, from the UDL file or an explicit connection string, and then reuses it.
 * Assigning UDLFile drops the cached UDL object and the factory, so the next connection is built
 * from the new file. The server directory and the full-text and FILESTREAM checks are computed on
 * first access and then cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;


using System.ServiceProcess;
using System.Data;

using VELVORA.GEObüro.IO;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Data;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.Data.OleDb
{
	/// <summary>
	/// ADO.Net class for SQL Server
	/// </summary>
	public class GBDB : DataBase, IDbConnector, IDisposable
	{

		/// <summary>
		/// Select Statement for ODBC/JDBC Access to constraints.
		/// </summary>
		public const string ConstraintView = @"SELECT db_name() AS CONSTRAINT_CATALOG, user_name(c_obj.uid) AS CONSTRAINT_SCHEMA, c_obj.name AS CONSTRAINT_NAME, db_name() AS TABLE_CATALOG, user_name(t_obj.uid) AS TABLE_SCHEMA, t_obj.name AS TABLE_NAME, col.name AS COLUMN_NAME, CASE col.colid WHEN ref.fkey1 THEN 1 WHEN ref.fkey2 THEN 2 WHEN ref.fkey3 THEN 3 WHEN ref.fkey4 THEN 4 WHEN ref.fkey5 THEN 5 WHEN ref.fkey6 THEN 6 WHEN ref.fkey7 THEN 7 WHEN ref.fkey8 THEN 8 WHEN ref.fkey9 THEN 9 WHEN ref.fkey10 THEN 10 WHEN ref.fkey11 THEN 11 WHEN ref.fkey12 THEN 12 WHEN ref.fkey13 THEN 13 WHEN ref.fkey14 THEN 14 WHEN ref.fkey15 THEN 15 WHEN ref.fkey16 THEN 16 END AS ORDINAL_POSITION FROM sysobjects c_obj, sysobjects t_obj, syscolumns col, sysreferences ref WHERE permissions(t_obj.id) != 0 AND c_obj.xtype IN ('F ') AND t_obj.id = c_obj.parent_obj AND t_obj.id = col.id AND col.colid IN (ref.fkey1, ref.fkey2, ref.fkey3, ref.fkey4, ref.fkey5, ref.fkey6, ref.fkey7, ref.fkey8, ref.fkey9, ref.fkey10, ref.fkey11, ref.fkey12, ref.fkey13, ref.fkey14, ref.fkey15, ref.fkey16) AND c_obj.id = ref.constid UNION SELECT db_name() AS CONSTRAINT_CATALOG, user_name(c_obj.uid) AS CONSTRAINT_SCHEMA, i.name AS CONSTRAINT_NAME, db_name() AS TABLE_CATALOG, user_name(t_obj.uid) AS TABLE_SCHEMA, t_obj.name AS TABLE_NAME, col.name AS COLUMN_NAME, v.number AS ORDINAL_POSITION FROM sysobjects c_obj, sysobjects t_obj, syscolumns col, master.dbo.spt_values v, sysindexes i WHERE permissions(t_obj.id) != 0 AND c_obj.xtype IN ('UQ', 'PK') AND t_obj.id = c_obj.parent_obj AND t_obj.xtype = 'U' AND t_obj.id = col.id AND col.name = index_col('[' + user_name(t_obj.uid) + '].[' + t_obj.name + ']', i.indid, v.number) AND t_obj.id = i.id AND c_obj.name = i.name AND v.number > 0 AND v.number <= i.keycnt AND v.type = 'P'";


		private static VELVORA.GEObüro.IO.UdlFile udlFile;
		private static string udlFileName;
		
		#region Static Configuration

		/// <summary>
		/// Takes the physical path of one file of the current database and cuts off the file name:
		/// for D:\Data\x.mdf (13 characters) the last backslash is 6th from the end, so LEFT keeps
		/// 7 characters, giving D:\Data.
		/// </summary>
		const string SelectServerDirectory = @"
SELECT TOP(1)
	LEFT(Physical_Name, LEN(Physical_Name) - CHARINDEX('\', REVERSE(Physical_Name)))
FROM
    sys.master_files mf
INNER JOIN 
    sys.databases db ON db.database_id = mf.database_id
	where db.name = DB_NAME()
";

		private static string serverFileDirectory;
		private static object connectionLock = new object();
		private static ILizenzManager lizenzManager = null;
		/// <summary>
		/// Built on the first CreateFactory call (again after UDLFile is assigned) and reused afterwards, so a connection string
		/// passed to any later call is ignored.
		/// </summary>
		private static ConnectionFactory factory = null;

		public static IDbConnector Instance { get; set; }

		/// <summary>
		/// Returns true if UDL file is exists in current directory
		/// </summary>
		public static bool IsUdlDefined => IO.UdlFile.IsUdlDefined();

		private static IO.UdlFile Udl
		{
			get
			{
				if (udlFile == null)
				{
					// Created lazily with a selector form that gets the splash form through a
					// lambda, and with udlFileName, which may still be null at this point.
					udlFile = new IO.UdlFile(new GEObüro.Forms.UdlSelectorForm(() => GEObüro.Windows.Forms.GEObüroMain.splashForm), udlFileName);
				}

				return udlFile;
			}
			set
			{
				udlFile = value;
			}
		}

		/// <summary>
		/// Determines if the connection was made with a sysadmin account.
		/// </summary>
		public bool IsSysAdmin
		{
			get
			{
				object istMitglied = CreateCommand("select IS_SRVROLEMEMBER('sysadmin')").ExecuteScalar();
				// IS_SRVROLEMEMBER returns 1 for a member; 1.Equals is false for 0, NULL or
				// DBNull, so each of those means not a sysadmin. The query runs again on every
				// access.
				return 1.Equals(istMitglied);
			}
		}

		/// <summary>
		/// Gets the FILESTREAM directory of server where the database is hosted (path based)
		/// </summary>
		public static string ServerFileDirectory
		{
			get
			{
				if (String.IsNullOrEmpty(serverFileDirectory))
				{
					using (var cmd = CreateCommand(SelectServerDirectory))
					{
						// Appends GB_TempFileTransfer to the directory that SelectServerDirectory
						// returns; the result is kept for all later calls.
						serverFileDirectory = Path.Combine(cmd.ExecuteScalar() as string, "GB_TempFileTransfer");
					}
				}
				return serverFileDirectory;
			}
		}

		static GBDB()
		{
			Instance = new GBDB();
			// The callback hands connection creation to CreateNewConnection, and through it to the
			// cached factory.
			ConnectionCallback = () => CreateNewConnection();
		}

		/// <summary>
		/// Closes the current Connection and creates a new active Connection in place.
		/// </summary>
		public static void ResetConnection()
		{
			// Clearing the reference after Dispose keeps the disposed object from being handed out
			// again through Connection.
			Connection?.Dispose();
			DataBase.Connection = null;
		}

		public static bool InitConnectionStringForEf(string connectionString = null)
		{
			// Returns false when there is no license manager, or when neither a connection string
			// nor an existing shared connection can supply one; otherwise it converts the string
			// into an EF connection string carrying the product name and installs it globally for
			// Entity Framework and for DataTableModel.
			if (LizenzManager == null)
				return false;

			if (connectionString == null && Connection == null)
				return false;

			var conStr = connectionString;

			if (connectionString == null)
				conStr = Connection.ConnectionString;

			// When the factory is built here, this call also sets CommandTimeout from the builder.
			CreateFactory(connectionString);

			var builder = new DbApplicationName(LizenzManager, new SystemInfo(), GEObüro.Windows.Forms.GBForm.GEObüroParameter);
			var productName = builder.GetProductName();
			var conStrConverter = new ConnectionStringConverter(conStr, productName);
			var csWrapper = new EFConnectionFactory(conStrConverter.ToEfConnectionString());
			System.Data.Entity.DbConfiguration.SetConfiguration(new EFConfiguration(csWrapper));
			DataTableModel.connectionFactory = csWrapper;

			return true;
		}

		/// <summary>
		/// Close the db connection.
		/// </summary>
		public static void Close()
		{
			Connection?.Dispose();
		}

		public static string UDLFile
        {
			get
            {
				// Without an assigned name, the name is taken from the lazily created UDL object.
				if (String.IsNullOrEmpty(udlFileName))
				{
					udlFileName = Udl.FileName;
				}
				return udlFileName;
			}
			set
            {
				udlFileName = value;
				// must be reopened - could be a new file...
				Udl = null;
				factory = null;
			}
		}

		public static OleDbConnection CreateNewConnection()
		{
			// The lock serializes callers, so two threads cannot both see a null factory and build
			// it twice through this path.
			lock (connectionLock)
			{
				OleDbConnection oCon = null;
				oCon = CreateConnectionFromUdlFile();
				return oCon;
			}
		}

		public static ILizenzManager LizenzManager
		{
			get
			{
				// An explicitly assigned manager takes precedence; otherwise the main form's
				// license manager is used.
				return lizenzManager ?? GEObüro.Windows.Forms.GEObüroMain.LizenzManager;
			}
			set
			{
				lizenzManager = value;
			}
		}

		private static GbConnectionStringBuilder GetConnectionStringBuilder(string connectionString = null)
		{
			// settings comes from UDL File
			var connectionsString = connectionString ?? Udl.GetConnectionStringOrNull();
			var kurznamePasswort = new BüroKurznamePasswort(new BüroKurzname(LizenzManager));
			var applicationName = new DbApplicationName(LizenzManager, new SystemInfo(), GEObüro.Windows.Forms.GBForm.GEObüroParameter);
            var gbConnectionStringBuilder = new GbConnectionStringBuilder(LizenzManager, kurznamePasswort, applicationName, connectionsString);

			return gbConnectionStringBuilder;
		}

		private static OleDbConnection CreateConnectionFromUdlFile()
		{
			return CreateFactory().CreateNewConnection();
		}

		private static ConnectionFactory CreateFactory(string connectionString = null)
		{
			if (factory != null)
			{
				return factory;
			}

			var builder = GetConnectionStringBuilder(connectionString);
			CommandTimeout = builder.CommandTimeout;

			var connectionVerifier = new ConnectionVerifier();
			var culture = GetCulture();
			// Split() with no arguments splits on whitespace, so an English name such as "German
			// (Germany)" gives "German".
			var language = culture.EnglishName.Split( )[0];
			factory = new ConnectionFactory(builder, language, connectionVerifier, Udl.IsMasterUdl);

			return factory;
		}

		public void ResetPasswort()
		{
			var factory = CreateFactory();

			using (OleDbConnection con = factory.CreateNewConnection())
			{
				// Works on its own connection, disposed afterwards: the password is set first,
				// then the user is reset on that same connection.
				factory.SetLizenzPasswordOrNewPassword(con, GbConnectionStringBuilder.InstallPasswort);

				factory.ResetUser(con);
			}
		}

		private static CultureInfo GetCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;

			// Any culture whose name starts with AF, compared in upper case, is replaced by
			// neutral English, so the factory then receives "English".
			if (culture.Name.ToUpper().StartsWith("AF"))
			{
				culture = new CultureInfo("en");
			}
			return culture;
		}

		#endregion Static Configuration

		#region Connection Implementation of DataBase
		/// <summary>
		/// In case of static connection use this method.
		/// </summary>
		public static OleDbConnection Connection => DataBase.Connection;

		OleDbConnection IDbConnector.Connection => GBDB.Connection;
		OleDbTransaction IDbConnector.Transaction => DataBase.Transaction;

		public static OleDbCommand CreateCommand(string sql)
		{
			// Always runs on the shared static connection through the single Instance.
			return Instance.CreateCommand(sql, GBDB.Connection);
		}

		
		#endregion Connection Implementation of DataBase 

		private static Thread execSQLThread;
		private static ExecStatement statement;
		private static object execLock = new object();
		
		public static void ExecSQLCommand(ExecStatement statement)
		{
			lock (execLock)
			{
				// When the main form exists, the statement runs on a new thread named "SQL Query",
				// and a previous statement that is still alive is first told to stop, which only
				// clears its flag. Without the main form, the statement runs synchronously on the
				// caller's thread and the static statement field is left unchanged.
				if (GEObüro.Windows.Forms.GEObüroMain.gbform != null)
				{
					if (GBDB.statement != null && GBDB.statement.IsAlive)
					{
						GBDB.statement.Stop();
					}
					GBDB.statement = statement;
					execSQLThread = new Thread(statement.Start);
					execSQLThread.Name = "SQL Query";
					execSQLThread.Start();
				}
				else
				{
					statement.Start();
				}
			}
		}

		#region: Volltextindex

		private static bool? isFullTextRdy = null;
		private static bool? isFilestreamRdy = null;
		public static bool IsFullTextRdy
		{
			get
			{
				if (isFullTextRdy == null)
				{
					// Requires a major version above 9 (ServerVersion "10.50.1600" gives 10) and
					// at least one full-text index; && skips the query on older servers, and the
					// answer is cached after the first call.
					isFullTextRdy = Convert.ToInt32(Connection.ServerVersion.Split('.')[0]) > 9
						&& (int)Instance.CreateCommand("select count(*) from sys.fulltext_indexes;").ExecuteScalar() > 0;
				}
				return isFullTextRdy.Value;
			}
		}

		public static bool IsFilestreamRdy
		{
			get
			{
				if (isFilestreamRdy == null)
				{
					// True only when the major version is above 9 and exactly two of the named
					// columns exist across GBDokument and GBDokumentInfo; the result is cached in
					// the same way as IsFullTextRdy.
					isFilestreamRdy = Convert.ToInt32(Connection.ServerVersion.Split('.')[0]) > 9
						&& (int)Instance.CreateCommand("select count(*) from information_schema.columns where table_catalog=DB_NAME()" +
						" and (table_name='GBDokument' OR table_name='GBDokumentInfo') and (column_name='_fileguid' or column_name='_FSDaten');")
						.ExecuteScalar() == 2;
				}
				return isFilestreamRdy.Value;
			}
		}

		#endregion

		#region: Array Auflistung

		private static object idListLock = new object();

		/// <summary>
		/// Hilfsfunktion für IN - Anfragen
		/// </summary>
		/// <param name="ids">Array mit ids</param>
		/// <returns>id1,id2,...</returns>
		public static string GetIdAuflistung(int[] ids)
		{
			string idAuflistung;
			lock (idListLock)
			{
				// Null or empty input yields "-1", which keeps an IN (...) clause syntactically
				// valid.
				if (ids == null || ids.Length == 0)
				{
					idAuflistung = "-1";
				}
				else
				{
					StringBuilder builder = new StringBuilder();
					foreach (int id in ids)
					{
						builder.Append(id);
						builder.Append(",");
					}
					// Removes the trailing comma: {3, 7} builds "3,7," and ends as "3,7".
					builder.Length--;
					idAuflistung = builder.ToString();
				}
			}
			return idAuflistung;
		}

#endregion

		#region IDbConnector implementation

		void IDbConnector.BeginTransaction()
		{
			BeginTransaction();
		}
		void IDbConnector.BeginTransaction(IsolationLevel isolationLevel)
		{
			BeginTransaction(isolationLevel);
		}
		void IDbConnector.RollbackTransaction()
		{
			RollbackTransaction();
		}
		void IDbConnector.CommitTransaction()
		{
			CommitTransaction();
		}
		OleDbParameter IDbConnector.CreateParameter(object o, Type type)
		{
			return CreateParameter(o, type);
		}
		OleDbParameter IDbConnector.CreateParameter(object o)
		{
			return CreateParameter(o);
		}
		public OleDbConnection CreateConnection()
		{
			return CreateNewConnection();
		}
		string IDbConnector.UDLFile
		{
			get
			{
				return UDLFile;
			}
			set
			{
				UDLFile = value;
			}
		}

		private static int? commandTimeout = null;
		int? IDbConnector.CommandTimeout => commandTimeout;

		public static int? CommandTimeout
		{
			get
			{
				return commandTimeout;
			}
			set
			{
				// Also pushes the timeout to GEObueroModel, so both data access paths use the same
				// value.
				commandTimeout = value;
				VELVORA.GEObüro.Domain.GEObueroModel.CommandTimeout = commandTimeout;
			}
		}

		List<Action> IDbConnector.AfterCommit => DataBase.AfterCommit;
		#endregion

		#region IDisposable Members

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
		}

		#region: ExecStatement

		/// <summary>
		/// A cooperative stop flag: IsAlive starts true and turns false once Stop is called. The
		/// base Start does nothing but call Stop, so subclasses override Start to do the real work.
		/// </summary>
		public class ExecStatement
		{
			private bool alive = true;

			public bool IsAlive
			{
				get
				{
					return alive;
				}
			}

			public virtual void Start()
			{
				Stop();
			}

			public virtual void Stop()
			{
				alive = false;
			}
		}

		#endregion

		#endregion
	}
}

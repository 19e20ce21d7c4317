/*
 * Abstract migration step that copies files supplied by a subclass from the client into a folder
 * on the database server. It first inserts each file name and byte array into the session temp
 * table #Temp through one shared command. Then, on a separate new connection, it records whether
 * Ole Automation Procedures and xp_cmdshell are in use, switches show advanced options and both
 * features on, and reconfigures. After that, the shared command creates the server folder with
 * xp_cmdshell and writes every #Temp row to a file with ADODB.Stream through the sp_OA procedures.
 * Once the migration transaction has ended, only the features that were off before are switched
 * off again.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
   /// <summary>
   /// Subclasses supply GetFiles and may use GetFileData to read embedded resources. The two flag
   /// fields carry state from ProcessMigration to ProcessMigrationAfterTransaction, so both must
   /// run on the same instance.
   /// </summary>
   internal abstract class TransferFileToDbMigration : MigrationItem
   {
      /// <summary>
      /// The placeholders are positional. OleDb binds parameters by order, so the name parameter
      /// must be added before the data parameter in WriteFilesToTempTable.
      /// </summary>
      private const string InsertIntoTempSql = "INSERT INTO #Temp (DateiName, Daten) VALUES (?,?)";
      private const string ConfigureShowAdvancedOptionsSql = "sp_configure 'show advanced options', 1;";

      /// <summary>
      /// Der SQL Server darf "Ole Automation Procedures" ausführen
      /// Ole Automation Procedures ermöglichten es, SQL Server-DML-Anweisungen Automations-Objekte zu erstellen.
      /// Mit diesen Automatisierungsobjekten kann eine gespeicherte Prozedur auf Objekte außerhalb der Instanz
      /// von SQL Server (einschließlich ggf. anderer Instanzen) verweisen.
      /// Quelle: <see cref="https://technet.microsoft.com/en-us/library/ms191188.aspx"/>
      /// </summary>
      private const string ConfigureOleAutomationProcedureSql = "sp_configure 'Ole Automation Procedures', 1; ";

      /// <summary>
      /// Das SQL darf Shell-Befehle ausführen
      /// Quelle: <see cref="https://social.msdn.microsoft.com/Forums/de-DE/8ef75c7d-4abb-4902-b7b6-71f7f5186c1b/xpcmdshell?forum=sqlde"/>
      /// </summary>
      private const string ConfigureCmdShellSql = "sp_configure 'xp_cmdshell', 1;";

      /// <summary>
      /// RECONFIGURE makes sp_configure changes take effect. show advanced options must be active
      /// before the two advanced features can be set, which is why a RECONFIGURE runs between them.
      /// </summary>
      private const string ReconfigureSql = "RECONFIGURE; ";

      /// <summary>
      /// value_in_use is converted to int, so ExecuteScalar returns a boxed Int32 that IsOff can
      /// compare with 0.
      /// </summary>
      private const string SelectOleAutomationInUseSql = "SELECT CONVERT(int, value_in_use) FROM sys.configurations WHERE name = 'Ole Automation Procedures';";
      private const string SelectCmdShellInUseSql = "SELECT CONVERT(int, value_in_use) FROM sys.configurations WHERE name = 'xp_cmdshell';";
      private const string DeactivateOleAutomationProcedureSql = "sp_configure 'Ole Automation Procedures', 0; ";
      private const string DeactivateCmdShellSql = "sp_configure 'xp_cmdshell', 0;";

      /// <summary>
      /// {0} receives the server directory with its single quotes doubled. It is wrapped in double
      /// quotes for the shell so that paths with spaces stay one argument.
      /// </summary>
      private const string CreateTempDirSql = "EXEC master..xp_cmdshell 'MKDIR \"{0}\"'";
      /// <summary>
      /// Daten is IMAGE NOT NULL, so a file tuple with null data makes its insert fail.
      /// </summary>
      private const string CreateTempTableSql = "CREATE TABLE #Temp ([Dateiname] nvarchar(max), [Daten] IMAGE NOT NULL);";
      private const string DropTempTableSql = "DROP TABLE #Temp;";
      private const string WriteFilesToDiscSql = @"
DECLARE @SQLIMG VARCHAR(MAX),
    @FILEDATA VARBINARY(MAX),
    @FILENAME VARCHAR(MAX),
		@DIRECTORYNAME VARCHAR(MAX),
    @ObjectToken INT,
    @HR INT

SET NOCOUNT ON;
SET @DIRECTORYNAME = '{0}';

DECLARE FILEPATH_CURSOR CURSOR FAST_FORWARD FOR 
        SELECT Dateiname, Daten from #Temp;

OPEN FILEPATH_CURSOR 

FETCH NEXT FROM FILEPATH_CURSOR INTO @FILENAME, @FILEDATA 

WHILE @@FETCH_STATUS = 0
    BEGIN
				SET @FILENAME = @DIRECTORYNAME + '\' + @FILENAME;

        EXEC @HR = sp_OACreate 'ADODB.Stream', @ObjectToken OUTPUT
        IF @HR = 0
        BEGIN
            EXEC @HR = sp_OASetProperty @ObjectToken, 'Type', 1
            IF @HR = 0 EXEC @HR = sp_OAMethod @ObjectToken, 'Open'
            IF @HR = 0 EXEC @HR = sp_OAMethod @ObjectToken, 'Write', NULL, @FILEDATA
            IF @HR = 0 EXEC @HR = sp_OAMethod @ObjectToken, 'SaveToFile', NULL, @FILENAME, 2
            IF @HR = 0 EXEC @HR = sp_OAMethod @ObjectToken, 'Close'
            EXEC sp_OADestroy @ObjectToken
        END

        IF @HR <> 0
        BEGIN
            CLOSE FILEPATH_CURSOR
            DEALLOCATE FILEPATH_CURSOR
            RAISERROR('ADODB.Stream call failed with HRESULT %d.', 16, 1, @HR)
            RETURN
        END

        FETCH NEXT FROM FILEPATH_CURSOR INTO @FILENAME, @FILEDATA 
    END 

CLOSE FILEPATH_CURSOR
DEALLOCATE FILEPATH_CURSOR
";
      /// <summary>
      /// Whether each option was off before this step switched it on; only those are switched off
      /// again after the migration.
      /// </summary>
      private bool oleAutomationWasOff;
      /// <summary>
      /// Both flags stay false until ProcessMigration has read them. If it fails earlier, the
      /// after-transaction step switches nothing off.
      /// </summary>
      private bool cmdShellWasOff;

      public TransferFileToDbMigration(Guid guid, string migrationName)
         : base(guid, migrationName)
      {
      }

      /// <summary>
      /// Konfiguriert den SQL Server und überträgt die Daten, die bereitgestellt werden.
      /// </summary>
      protected override void ProcessMigration()
      {
         // The temp table, the inserts, the folder creation, the disk write and the drop all go
         // through this one command. #Temp is visible only to the session that created it.
         using (OleDbCommand cmd = GBDB.Instance.CreateCommand(""))
         {
            CreateTempTable(cmd);
            WriteFilesToTempTable(cmd);
            
            // Bei allen OleDb Commands muss die neue Connection mitgegeben werden.
            using (OleDbConnection connection = GBDB.CreateNewConnection())
            {
               using (OleDbCommand directCmd = connection.CreateCommand())
               {
                  // The current state is read before anything is switched on, so the flags reflect
                  // the server as it was. Read afterwards, both features would always appear to be
                  // on.
                  oleAutomationWasOff = IsOff(directCmd, SelectOleAutomationInUseSql);
                  cmdShellWasOff = IsOff(directCmd, SelectCmdShellInUseSql);
                  // Order matters here. Advanced options are enabled and applied first, then both
                  // features are set and applied with a second RECONFIGURE.
                  ActivateAdvancedOptions(connection, directCmd);
                  Reconfigure(directCmd);
                  ActivateOleAutomationStoredProcedures(connection, directCmd);
                  ActivateCmdShell(connection, directCmd);
                  Reconfigure(directCmd);
               }
            }

            // Runs after the features are active. sp_configure changes are server-wide, so they
            // still hold on the shared command's connection.
            CreateTempFolder(cmd);
            WriteFilesToFolder(cmd);
            // If an earlier step throws, the drop is skipped and #Temp remains until its session
            // ends.
            DropTempTable(cmd);
         }
      }

      /// <summary>
      /// Runs once the migration transaction has ended, so also after the later steps that still
      /// use xp_cmdshell (the PLZ import removes the copied files with it).
      /// </summary>
      protected override void ProcessMigrationAfterTransaction(bool commit)
      {
         // There is nothing to undo when both features were already on before this step.
         if (!oleAutomationWasOff && !cmdShellWasOff)
            return;

         using (OleDbConnection connection = GBDB.CreateNewConnection())
         {
            using (OleDbCommand directCmd = connection.CreateCommand())
            {
               // Each deactivation is committed in its own transaction, and the single RECONFIGURE
               // afterwards applies both. show advanced options is left as it is.
               if (oleAutomationWasOff)
                  ExecuteInTransaction(connection, directCmd, DeactivateOleAutomationProcedureSql);
               if (cmdShellWasOff)
                  ExecuteInTransaction(connection, directCmd, DeactivateCmdShellSql);
               Reconfigure(directCmd);
            }
         }
      }

      /// <summary>
      /// 0.Equals is true only for a boxed Int32 of 0. A missing row (null) or a value of 1 counts
      /// as not off, and that feature is then left on afterwards.
      /// </summary>
      private static bool IsOff(OleDbCommand directCmd, string sqlStatement)
      {
         directCmd.CommandText = sqlStatement;
         return 0.Equals(directCmd.ExecuteScalar());
      }

      private void Reconfigure(OleDbCommand cmd)
      {
         Execute(cmd, ReconfigureSql);
      }

      private void ActivateCmdShell(OleDbConnection connection, OleDbCommand directCmd)
      {
         ExecuteInTransaction(connection, directCmd, ConfigureCmdShellSql);
      }

      /// <summary>
      /// Starts a transaction on the given connection, attaches it to the command, runs the
      /// statement and commits. If the statement throws, Commit is not reached and the transaction
      /// stays open on the command.
      /// </summary>
      private void ExecuteInTransaction(OleDbConnection connection, OleDbCommand directCmd, string sqlStatement)
      {
         directCmd.Transaction = connection.BeginTransaction();

         directCmd.CommandText = sqlStatement;
         directCmd.ExecuteNonQuery();

         directCmd.Transaction.Commit();

      }

      private void ActivateOleAutomationStoredProcedures(OleDbConnection connection, OleDbCommand directCmd)
      {
         ExecuteInTransaction(connection, directCmd, ConfigureOleAutomationProcedureSql);
      }

      private void ActivateAdvancedOptions(OleDbConnection connection, OleDbCommand directCmd)
      {
         ExecuteInTransaction(connection, directCmd, ConfigureShowAdvancedOptionsSql);
      }

      private void WriteFilesToTempTable(OleDbCommand cmd)
      {
         //Der Timeout für die Commands (insert temp) sollte hochgesetzt werden
         cmd.CommandText = InsertIntoTempSql;
         // In OleDb a timeout of 0 means no limit, so only a finite value below 300 seconds is
         // raised. For example, 30 becomes 300, while 600 and 0 stay as they are.
         int commandTimeout = cmd.CommandTimeout;
         if (commandTimeout != 0 && commandTimeout < 300)
         {
            cmd.CommandTimeout = 300;
         }

         //Parameter adden für Dateiname
         OleDbParameter fileNameParameter = cmd.Parameters.Add(DataBase.CreateParameter(""));

         //Parameter adden für Daten
         OleDbParameter dataParameter = cmd.Parameters.Add(DataBase.CreateParameter(new byte[0]));

         // An empty sequence leaves #Temp empty, and the later cursor then writes nothing.
         foreach (Tuple<string, byte[]> fileTuple in GetFiles())
         {
            fileNameParameter.Value = fileTuple.Item1;
            dataParameter.Value = fileTuple.Item2;
            cmd.ExecuteNonQuery();
         }
         // Restored only after the loop. If an insert throws, the raised timeout stays on the
         // command.
         cmd.CommandTimeout = commandTimeout;
      }

      /// <summary>
      /// Item1 is appended to the server directory after a backslash. Item2 is the file content and
      /// must not be null.
      /// </summary>
      protected abstract IEnumerable<Tuple<string, byte[]>> GetFiles();

      private void CreateTempTable(OleDbCommand cmd)
      {
         Execute(cmd, CreateTempTableSql);
      }

      /// <summary>
      /// Reads an embedded resource from VELVORA.Migration.DLL next to the application. A resource
      /// name that does not exist gives no stream, and CopyTo then fails.
      /// </summary>
      protected internal byte[] GetFileData(string fileName)
      {
         using (MemoryStream stream = new MemoryStream())
         {
            // The DLL is looked up in the application base directory, not in the current working
            // directory.
            var assemblyLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VELVORA.Migration.DLL");
            Assembly assembly = Assembly.LoadFrom(assemblyLocation);

            // The name must be the full manifest resource name and is matched case-sensitively.
            assembly.GetManifestResourceStream(fileName).CopyTo(stream);
            return stream.ToArray();
         }
      }

      private void DropTempTable(OleDbCommand cmd)
      {
         Execute(cmd, DropTempTableSql);
      }

      private void Execute(OleDbCommand cmd, string sqlStatement)
      {
         cmd.CommandText = sqlStatement;
         cmd.ExecuteNonQuery();
      }
      
      private void WriteFilesToFolder(OleDbCommand cmd)
      {
         Execute(cmd, GetWriteFilesToDiscSql());
      }

      private void CreateTempFolder(OleDbCommand cmd)
      {
         Execute(cmd, GetCreateTempDirectory());
      }
      
      private string GetCreateTempDirectory()
      {
         // The directory is read from GBDB on each call and its single quotes are doubled, so a
         // directory name containing an apostrophe keeps the SQL string literal intact.
         return string.Format(CreateTempDirSql, EscapeSqlLiteral(GBDB.ServerFileDirectory));
      }

      private string GetWriteFilesToDiscSql()
      {
         return string.Format(WriteFilesToDiscSql, EscapeSqlLiteral(GBDB.ServerFileDirectory));
      }

      private static string EscapeSqlLiteral(string value)
      {
         // A null directory becomes an empty string, so the SQL receives an empty path.
         return (value ?? string.Empty).Replace("'", "''");
      }
   }
}

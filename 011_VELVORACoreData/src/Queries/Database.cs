/*
 * Static builders of T-SQL text for SQL Server administration: dropping, restoring and backing up
 * databases, recovery model, server properties, storage and filestream checks, and foreign-key
 * listings. Names and paths are interpolated straight into the text, and callers run the strings
 * themselves. Restore's MOVE clauses use a FileNames instance whose logical names can come from
 * the RestoreFilelistFrom result.
 */
using System.IO;

namespace VELVORA.Core.Data.Queries {
    
    
    public class Database {
        
        /// <summary>
        /// Logical names of the data, log and optional filestream files in a backup; Restore uses
        /// them as the MOVE sources.
        /// </summary>
        public class FileNames {
            
            public FileNames(string mdf, string ldf, string fileStream) {
                this.Mdf = mdf;
                this.Ldf = ldf;
                this.FileStream = fileStream;
            }
            
            public string Mdf { get; }
            
            public string Ldf { get; }
            
            public string FileStream { get; }
        }

        public static string Drop(string dbName) {
            // Setting the database offline with ROLLBACK IMMEDIATE ends other sessions and rolls
            // back their work. It is brought back online before DROP so the drop also removes its
            // files on disk.
            return $@"
IF EXISTS(select * from sys.databases where name='{dbName}')
BEGIN
	ALTER DATABASE [{dbName}] SET OFFLINE WITH ROLLBACK IMMEDIATE;
	ALTER DATABASE [{dbName}] SET ONLINE;

	DROP DATABASE [{dbName}];
END;
";
        }
        
        public static string SelectServerEdition => "SELECT CAST(SERVERPROPERTY('Edition') AS nvarchar(256))";
        
        public static string SelectIsFulltextFeatureInstalled => "SELECT SERVERPROPERTY('IsFullTextInstalled')";

        /// <summary>
        /// Sizes are 8-KB pages and type 0 is data files only, so 131072 pages times 8 divided by
        /// 1024 twice gives 1.00 GB.
        /// </summary>
        public static string SelectBelegterDatenbankspeicherInGByte => @"
SELECT 
    CAST(SUM(CAST(size AS bigint)) * 8.0 / 1024 / 1024 AS decimal(10,2)) AS AllocatedGB
FROM sys.database_files
WHERE type = 0";

        /// <summary>
        /// Reports the size, free space and used space of the whole drive that holds the filestream
        /// container bound to GBDokumentInfo._FSDaten, not the size of the container itself.
        /// </summary>
        public static string SelectSpeicherplatzbelegungFilestream => @"
SELECT 
    f.name AS Filestream_Logischer_Name,
    f.physical_name AS Filestream_Pfad,
    vs.volume_mount_point AS Laufwerk,
    CAST(vs.total_bytes / 1024.0 / 1024.0 / 1024.0 AS DECIMAL(10,2)) AS Gesamt_GB,
    CAST(vs.available_bytes / 1024.0 / 1024.0 / 1024.0 AS DECIMAL(10,2)) AS Frei_GB,
    CAST((vs.total_bytes - vs.available_bytes) / 1024.0 / 1024.0 / 1024.0 AS DECIMAL(10,2)) AS Belegt_GB
FROM sys.database_files AS f
CROSS APPLY sys.dm_os_volume_stats(DB_ID(), f.file_id) AS vs
INNER JOIN sys.filegroups AS fg ON f.data_space_id = fg.data_space_id
INNER JOIN sys.tables AS t ON t.filestream_data_space_id = fg.data_space_id
INNER JOIN sys.columns AS c ON c.object_id = t.object_id
WHERE f.type_desc = 'FILESTREAM'
    AND t.name = 'GBDokumentInfo'
    AND c.name = '_FSDaten'
    AND c.is_filestream = 1;
";

        /// <summary>
        /// Returns 1 when either table has the column, else 0. The outer select over the current
        /// database guarantees exactly one row.
        /// </summary>
        public static string SelectExistsColumnFSDaten(string tableName1, string tableName2, string columnName) => $@"
select isnull((select top(1) 1 from sys.columns as c 
where (object_name(c.object_id) = '{tableName1}' or object_name(c.object_id) = '{tableName2}') and c.name = '{columnName}'),0)
from sys.databases as db where name = (select db_name())";

        /// <summary>
        /// Returns is_filestream of the first matching column, or 0 when neither table has the
        /// column.
        /// </summary>
        public static string SelectIsFilestreamBoundToFSDaten(string tableName1, string tableName2, string columnName) => $@"
select isnull((select top(1) c.is_filestream from sys.columns as c 
where (object_name(c.object_id) = '{tableName1}' or object_name(c.object_id) = '{tableName2}') and c.name = '{columnName}'),0)
from sys.databases as db where name = (select db_name())";

        public static string Use(string name) {
            return $"use [{name}]";
        }
        
        public static string GetDataPath() {
            return $@"select InstanceDefaultDataPath = serverproperty('InstanceDefaultDataPath');";
        }
        
        public static string GetBackupPath() {
            return @"select InstanceDefaultBackupPath = serverproperty('InstanceDefaultBackupPath');";
        }
        
        public static string GetLogPath() {
            return @"select InstanceDefaultLogPath = serverproperty('InstanceDefaultLogPath')";
        }
        
        public static string Restore(string dbName, string bakPath, FileNames fileNamesOfDatabase = null, string targetDataPath = null, string targetLogPath = null, string targetFileName = null, bool inklusiveFileStream = true, int file = 1) {

            // Worked example: dbName "Shop" with targetDataPath "D:\Data" and no log path gives
            // MOVE to 'D:\Data\Shop.mdf' and to 'Shop_log.ldf'.
            targetFileName = targetFileName ?? dbName;
            string targetLogFileName = targetFileName + "_log";

            var result = $@"
RESTORE DATABASE [{dbName}]";

            // - Macht hier selbst bei FileStream keinen Unterschied, selbst wenn der Wert auf false steht.
            if(!inklusiveFileStream) result += $" Filegroup = 'PRIMARY'";

            // FILE picks the backup set inside the media file and defaults to the first one.
            result += $" FROM DISK = '{bakPath}' WITH FILE = {file}";

            // Target paths only take effect here; without fileNamesOfDatabase no MOVE clauses are
            // written and the paths are ignored.
            if(fileNamesOfDatabase != null) {
                if(targetDataPath != null) targetFileName = Path.Combine(targetDataPath, targetFileName);
                if(targetLogPath != null) targetLogFileName = Path.Combine(targetLogPath, targetLogFileName);

                result += $@",
MOVE '{fileNamesOfDatabase.Mdf}' TO '{targetFileName}.mdf',
MOVE '{fileNamesOfDatabase.Ldf}' TO '{targetLogFileName}.ldf'";

                // FileStream is in filename from mdf in new sql server versions
                if(inklusiveFileStream && !string.IsNullOrWhiteSpace(fileNamesOfDatabase.FileStream)) {
                    // The filestream target is the data file base plus "FS", without an extension.
                    result += $@",
MOVE '{fileNamesOfDatabase.FileStream}' TO '{targetFileName}FS'";
                }
            }

            return result;
        }
        
        public static string SelectRecoveryModelFrom(string dbName) {
            // The result is FULL, SIMPLE or BULK_LOGGED.
            return $"select DATABASEPROPERTYEX('{dbName}', 'RECOVERY')";
        }

        public static string SetRecoveryModelFor(string dbName, bool full) {
            string recoveryModel = full ? "FULL" : "SIMPLE";
            return $"ALTER DATABASE [{dbName}] SET RECOVERY {recoveryModel}";
        }
        
        public static string Backup(string dbName, string toPath) {
            // Without INIT, the new backup set is appended to any existing file.
            return $"BACKUP DATABASE [{dbName}] TO DISK='{toPath}'";
        }
        
        /// <summary>
        /// Only the PRIMARY filegroup is written, leaving out the filestream filegroup. WITH INIT
        /// overwrites the backup sets already in the file.
        /// </summary>
        public static string BackupWithoutFilestream(string dbName, string toPath) {
            return $@"
BACKUP DATABASE [{dbName}]
FILEGROUP ='PRIMARY'
TO DISK='{toPath}' WITH INIT";
        }
        
        public static string RestoreFilelistFrom(string path, int file = 1) {
            // Lists the logical and physical file names inside the backup, which is the
            // information that FileNames needs.
            return $"RESTORE FILELISTONLY FROM DISK = '{path}' with file = {file}";
        }
        
        public static string SelectName() {
            return "SELECT DB_Name()";
        }

        public static string SelectMachineName() {
            return "SELECT SERVERPROPERTY('MachineName')";
        }

        public static string SelectIsFilestreamActive() {
            // master_files ==> FILESTREAM = type 2 
            // sqlserver.sys.master_files.type_desc == ROWS
            // sqlserver.sys.master_files.type_desc == LOG
            // sqlserver.sys.master_files.type_desc == FILESTREAM
            // sqlserver.sys.master_files.type_desc == FULLTEXT
            return @"
select isnull((select top(1) 1 from sys.master_files as mf where mf.database_id = db.database_id and mf.type =2), 0)
from sys.databases as db where Name = (select DB_Name())";
        }

        public static string DropFulltextFrom(string tableName) {
            // The table name is not bracketed, so a schema prefix such as dbo.Table can be passed.
            return $"drop fulltext index on {tableName}";
        }
        
        public static string SelectTableNamesWith(string columnName) {
            // Uses LIKE, so the name may contain wildcards such as %.
            return $@"
select tab.name
from sys.tables tab
    inner join sys.columns col 
        on col.object_id = tab.object_id
where col.name like '{columnName}'";
        }

        /// <summary>
        /// Filters by the referencing table; GetKeys filters by the referenced table instead. A
        /// null or empty name lists every foreign key.
        /// </summary>
        public static string GetForeignKeys(string fromTable = null) {
            if(!string.IsNullOrEmpty(fromTable)) {
                fromTable = $" AND tab.name='{fromTable}'";
            }

            return GetKeysBy(fromTable);
        }

        private static string GetKeysBy(string fromTable) {
            // The pk_col not-null filter keeps only foreign-key columns despite the outer joins. A
            // composite key gives one row per column, numbered in no. The optional filter begins
            // with " AND".
            return $@"
select tab.name as [table],
    col.column_id,
    col.name as column_name,
    case when fk.object_id is not null then '>-' else null end as rel,
    pk_tab.name as primary_table,
    pk_col.name as pk_column_name,
    fk_cols.constraint_column_id as no,
    fk.name as fk_constraint_name
from sys.tables tab
    inner join sys.columns col 
        on col.object_id = tab.object_id
    left outer join sys.foreign_key_columns fk_cols
        on fk_cols.parent_object_id = tab.object_id
        and fk_cols.parent_column_id = col.column_id
    left outer join sys.foreign_keys fk
        on fk.object_id = fk_cols.constraint_object_id
    left outer join sys.tables pk_tab
        on pk_tab.object_id = fk_cols.referenced_object_id
    left outer join sys.columns pk_col
        on pk_col.column_id = fk_cols.referenced_column_id
        and pk_col.object_id = fk_cols.referenced_object_id
where pk_col.name is not null {fromTable ?? string.Empty}
order by schema_name(tab.schema_id) + '.' + tab.name,
    col.column_id";
        }
        
        public static string GetKeys(string pkTable = null) {
            if(!string.IsNullOrEmpty(pkTable)) {
                pkTable = $" AND pk_tab.name='{pkTable}'";
            }

            return GetKeysBy(pkTable);
        }
    }
}

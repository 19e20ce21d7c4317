/*
 * Keeps track of applied migration steps in table GBMigration and of the database version in
 * GBParameter. Before reading the applied items, it makes sure the nullable RepeatAfterTransaction
 * column exists; it then returns each Guid, tagged when the item is flagged for repeating after a
 * transaction. Items are added by Guid and name and can later be flagged or unflagged, while the
 * static helpers read and advance the stored version.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    public class MigrationItemRepository : IMigrationItemRepository
    {
        private readonly IDbConnector dbConnector;
        private const string nameGBVersion = "GBVersion";
        private const string nameGBVersionALT = "GBVersionALT";

        public MigrationItemRepository(IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        /// <summary>
        /// As an iterator, the column check and the query run only once enumeration starts, and the
        /// reader stays open until enumeration ends or is disposed.
        /// </summary>
        public IEnumerable<string> GetMigratedItems()
        {
            TryCreateRepeatAfterTransactionColumn();

            var query = GetGBMigrationQuery();

            using (var command = dbConnector.CreateCommand(query))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Values are upper-cased, so a flagged item comes back as its Guid in capitals
                    // followed by '_REPEAT'; a NULL flag gives no suffix.
                    yield return reader[0].ToString().ToUpper();
                }
            }
        }

        private string GetGBMigrationQuery()
        {
            return @"
SELECT CAST(Guid AS NVARCHAR(200)) + CASE WHEN RepeatAfterTransaction = 1 THEN '_Repeat' ELSE '' END
FROM GBMigration;
";
        }

        private void TryCreateRepeatAfterTransactionColumn()
        {
            var query = GetCreateRepeatAfterTransactionQuery();

            dbConnector.ExecuteNonQuery(query);
        }

        private static string GetCreateRepeatAfterTransactionQuery()
        {
            // The column is added only when INFORMATION_SCHEMA does not list it, so running this
            // before every read is harmless.
            return $@"
        DECLARE @ColumnExists BIT = 
            CASE WHEN EXISTS (
                SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS 
                WHERE TABLE_NAME = 'GBMigration' 
                AND COLUMN_NAME = 'RepeatAfterTransaction'
            ) THEN 1 ELSE 0 END;

        IF @ColumnExists = 0
					{Table.AddColumn("GBMigration", "RepeatAfterTransaction", "BIT NULL")};
";
        }

        public static string GetDbVersion(IDbConnector dbConnector)
        {
            var query = $"SELECT Wert FROM GBParameter Where Name = 'GBVersion'";

            var version = dbConnector.ExecuteScalar<string>(query);

            // An absent value is returned as an empty string.
            return version ?? string.Empty;
        }

        public static void AktualisiereVersionsnummer(IDbConnector dbConnector, string version)
        {
            // Moves the current 'GBVersion' value to 'GBVersionALT' (update, else insert), then
            // stores the new value the same way; e.g. stored '1.2' and argument '1.3' leave
            // 'GBVersionALT' = '1.2' and 'GBVersion' = '1.3'. If no version is stored, only
            // 'GBVersion' is written.
            string query = @"
DECLARE @version nvarchar(50);

SELECT @version=Wert
FROM GBParameter
WHERE Name = 'GBVersion';

IF @version IS NOT NULL
BEGIN

	UPDATE GBParameter SET Wert=@version WHERE Name='GBVersionALT';

	IF @@ROWCOUNT = 0
		 INSERT INTO GBParameter (Name, Wert) VALUES ('GBVersionALT',@version);

END;
	

UPDATE GBParameter SET Wert=? WHERE Name='GBVersion';

IF @@ROWCOUNT = 0
   INSERT INTO GBParameter (Name, Wert) VALUES ('GBVersion',?);
";
            using (var command = dbConnector.CreateCommand(query))
            {
                // OLE DB binds '?' markers by position, so the version is added once for the
                // UPDATE and once for the INSERT.
                command.Parameters.Add(dbConnector.CreateParameter(version));
                command.Parameters.Add(dbConnector.CreateParameter(version));

                command.ExecuteNonQuery();
            }
        }

        public void MarkForMigrationAfterTransaction(Guid guid, bool mark = true)
        {
            MarkForMigrationAfterTransaction(guid.ToString(), mark);
        }

        public void MarkForMigrationAfterTransaction(string guid, bool mark = true)
        {
            var flag = mark ? "1" : "0";

            // Only the flag is written into the text, as the literal 1 or 0; the Guid is passed as
            // a parameter.
            string query = $@"
UPDATE GBMigration
SET RepeatAfterTransaction = {flag}
WHERE Guid = ?;						
";

            using (var command = dbConnector.CreateCommand(query))
            {
                command.Parameters.Add(dbConnector.CreateParameter(guid));

                command.ExecuteNonQuery();
            }
        }

        public void AddItemToTable(Guid guid, string description)
        {
            // RepeatAfterTransaction is left NULL, so a new item is reported without the repeat
            // suffix.
            using (var command = dbConnector.CreateCommand("INSERT INTO GBMigration(Guid,Name) VALUES(?,?)"))
            {
                command.Parameters.Add(dbConnector.CreateParameter(guid));
                command.Parameters.Add(dbConnector.CreateParameter(description));

                command.ExecuteNonQuery();
            }
        }
    }
}

/*
 * Keeps migration bookkeeping in the database. GetMigratedItems lists the GUIDs recorded in
 * GBMigration. The version methods read and write the GBVersion row of GBParameter, and each write
 * keeps the previous value in GBVersionALT.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class MigrationItemRepository : IMigrationItemRepository
	{
		private readonly IDbConnector dbConnector;

        private const string nameGBVersion = "GBVersion";
        private const string nameGBVersionALT = "GBVersionALT";
		
		/// <summary>
		/// Only GetVersion uses this text, and it swaps "*" for "Wert" to select that single
		/// column.
		/// </summary>
		private readonly string selectVersion = "SELECT * FROM GBParameter Where Name = '" + nameGBVersion + "'";
		
		public MigrationItemRepository(IDbConnector dbConnector)
		{
			this.dbConnector = dbConnector;
		}
		public IEnumerable<string> GetMigratedItems()
		{
			// As an iterator, the command runs only when enumeration starts, and the reader stays
			// open until enumeration ends or is disposed.
			using (var command = dbConnector.CreateCommand("SELECT Guid FROM GBMigration"))
			{
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						yield return reader[0].ToString().ToUpper();
					}
				}
			}
		}

		public string GetVersion()
		{
			var selectsql = selectVersion.Replace("*", "Wert");
			var val = dbConnector.ExecuteScalar<string>(selectsql);

			// A missing GBVersion row gives a null scalar, which is returned as an empty string.
			return val ?? string.Empty;
		}

		public void AktualisiereVersionsnummer(string version)
		{
			// The batch copies an existing GBVersion value into GBVersionALT, updating that row or
			// inserting it when the update hit no row, then upserts GBVersion the same way. Both ?
			// placeholders receive version, one for the UPDATE and one for the fallback INSERT.
			var sqlVersion = @"
DECLARE @version nvarchar(50);

SELECT @version=Wert
FROM GBParameter
WHERE Name = '" + nameGBVersion + @"';

IF @version IS NOT NULL
BEGIN

	UPDATE GBParameter SET Wert=@version WHERE Name='"+ nameGBVersionALT + @"';

	IF @@ROWCOUNT = 0
		 INSERT INTO GBParameter (Name, Wert) VALUES ('"+ nameGBVersionALT + @"',@version);

END;
	

UPDATE GBParameter SET Wert=? WHERE Name='"+ nameGBVersion + @"';

IF @@ROWCOUNT = 0
    INSERT INTO GBParameter (Name, Wert) VALUES ('" + nameGBVersion  + @"',?);
";
			dbConnector.ExecuteNonQuery(sqlVersion, version, version);
		}
	}
}

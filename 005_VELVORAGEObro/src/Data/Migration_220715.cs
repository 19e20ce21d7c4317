/*
 * Registers SQL Server schema changes, each under a fixed GUID string with a factory that turns a
 * Guid into a migration item holding a German description and its SQL statements. Most steps
 * reshape GBLog, GBMessage and GBBenutzer. One step rewrites every column default that uses
 * GETDATE() to a local-time expression, and one hands its Guid straight to SABUMigrationsItem.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_220715 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("7D47DFBB-A5C1-4F83-A530-86FC57FD8E1B", SetGBLogForNLog);
            dictionary.Add("58BC0B55-C520-4E69-8169-84EE5F5F4947", BenutzerInGBMessageIsNullAllowed);
            dictionary.Add("F9E1E68B-C982-4AB9-8FB6-6B972E2729BA", HostInGBMessageIsNullAllowed);
            dictionary.Add("4280E992-A117-4269-A1E4-88E3AFB3FCA8", AddSenderToGBMessage);
            dictionary.Add("73136336-5B35-4AD1-B164-BC1CCF3733D2", AddTextToGBMessage);
            dictionary.Add("1C015C48-3459-4CCC-8F75-4CEBB9D40DE3", AddFeedbackIntervalToGBBenutzer);
            dictionary.Add("C641CCBA-FC63-4775-B81F-03467149CFE4", (guid) => new SABUMigrationsItem(guid));
            dictionary.Add("9CDC6164-7770-4590-9228-76598DCC7498", ReplaceGetDate);
        }

        private MigrationItem ReplaceGetDate(Guid guid)
        {
            // Single quotes are doubled because the expression is spliced into a string literal
            // inside the dynamic SQL, so 'Central European Standard Time' becomes ''Central
            // European Standard Time'' there.
            var replacementText = "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')".Replace("'", "''");
            // A STATIC cursor reads from a snapshot of the catalog query, so dropping and
            // re-adding constraints inside the loop does not disturb the rows being fetched. Each
            // row is a two-statement batch that drops one default constraint and re-adds it under
            // the same name, with GETDATE() replaced. For example, DF_X on dbo.T column C yields
            // DROP CONSTRAINT [DF_X] and then ADD CONSTRAINT [DF_X] DEFAULT ... FOR C. If no
            // default matches, the first FETCH fails and nothing is executed.
            var script = @"
DECLARE C CURSOR LOCAL STATIC FOR
        SELECT AlterDefaultSQL = 'ALTER TABLE [' +sch.name+ '].[' +st.name+ '] DROP CONSTRAINT [' + si.name + '];'
                               + CHAR(10)
                               + 'ALTER TABLE [' +sch.name+ '].[' +st.name+ '] ADD CONSTRAINT [' + si.name + '] DEFAULT '+REPLACE(si.definition, 'GETDATE()', '" + replacementText + @"')+' FOR '+sc.name+';' COLLATE SQL_Latin1_General_CP1_CI_AS
        FROM   sys.tables st
        JOIN   sys.default_constraints si ON si.parent_object_id = st.object_id
        JOIN   sys.columns sc ON sc.default_object_id = si.object_id
        INNER JOIN sys.schemas sch ON sch.schema_id = st.schema_id
        WHERE CHARINDEX('getdate()', si.definition) > 0
        ORDER BY st.name, sc.name

DECLARE @SQL NVARCHAR(MAX)
OPEN C
FETCH NEXT FROM C INTO @SQL

WHILE @@FETCH_STATUS = 0
BEGIN
    EXEC (@SQL)
    FETCH NEXT FROM C INTO @SQL
END

CLOSE C
DEALLOCATE C
";
            return new SQLMigrationItem(guid, "GetDate() ersetzen mit lokalem Datum", new string[] { script});
        }

        private MigrationItem AddFeedbackIntervalToGBBenutzer(Guid guid)
        {
            // The interpolation hole {30} only inserts the literal 30, so _FeedbackInterval gets
            // DEFAULT(30), while _LastFeedback gets no default.
            string addFeedbackObjects = $@"
					ALTER TABLE GBBenutzer
						ADD
							_FeedbackInterval int Default({30}),
							_LastFeedback Date;
";
            return new SQLMigrationItem(guid, "GBBenutzer: Feedbackintervall hinzugefügt", new string[] { addFeedbackObjects });
        }

        private MigrationItem SetGBLogForNLog(Guid guid)
        {
            // The statements run in sequence: the identity column ID must exist before the
            // nonclustered primary key on it is added. The old default on Datum is dropped before
            // DF_Datum is added, because a column holds only one default constraint. In between,
            // Datum is made nullable and the foreign key on #Benutzer is removed.
            return new SQLMigrationItem(guid, "GBLog: Level und ID werden hinzugefügt", new string[] { @"
					ALTER TABLE GBLog
						ADD [Level] [nvarchar](50) NULL,
						[ID] int IDENTITY",
                Constraint.Drop(Constraint.ConstraintType.FOREIGN_KEY, "GBLog", "#Benutzer"),
                Constraint.Drop(Constraint.ConstraintType.DEFAULT, "GBLog", "Datum"), @"ALTER TABLE GBLog
						ADD CONSTRAINT PK_GBLogId PRIMARY KEY NONCLUSTERED (ID)",
                @"
						ALTER TABLE GBLog
						ALTER COLUMN [Datum] [datetime] NULL;
						",
                @"
						ALTER TABLE GBLog
						ADD CONSTRAINT DF_Datum DEFAULT "+@"CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') for Datum;
						"
            });
        }

        private MigrationItem BenutzerInGBMessageIsNullAllowed(Guid guid)
        {
            return new SQLMigrationItem(guid, "GBMessage: Benutzer muss nicht angegeben werden",
                Table.AlterColumn("GBMessage", "#Benutzer", "int NULL")
            );
        }

        private MigrationItem HostInGBMessageIsNullAllowed(Guid guid)
        {
            return new SQLMigrationItem(guid, "GBMessage: Host muss nicht angegeben werden",
                Table.AlterColumn("GBMessage", "HOST", "VARCHAR(100) NULL")
            );
        }

        private MigrationItem AddSenderToGBMessage(Guid guid)
        {
            // The sender column is a nullable int with a foreign key to GBBenutzer(ID), so
            // existing messages get NULL and any later value must name an existing user.
            return new SQLMigrationItem(guid, "GBMessage: Sender hinzufügen",
                Table.AddColumn("GBMessage", "#Benutzer#Sender", "INT NULL REFERENCES GBBenutzer(ID)")
            );
        }

        private MigrationItem AddTextToGBMessage(Guid guid)
        {
            return new SQLMigrationItem(guid, "GBMessage: Text hinzufügen",
                Table.AddColumn("GBMessage", "Text", "nvarchar(max)")
            );
        }
    }
}

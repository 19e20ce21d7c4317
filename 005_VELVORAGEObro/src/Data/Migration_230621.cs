/*
 * Registers a second batch of SQL Server migrations keyed by GUID strings. It removes duplicate
 * GBTagestamm rows, narrows many datetime columns to date, and widens settings columns. It also
 * moves order-address remarks into a new table with one row per order and address, and converts
 * every ntext column to nvarchar(max). Column changes are built as SQL text by the Table, Index
 * and Constraint helpers and bundled into SQLMigrationItem instances.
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
    internal class Migration_230621 : IMigration
    {
        #region DELETE WHERE GBTagestamm.Datum IS NULL OR GBTagestamm.Datum = '01.01.1900'
        /// <summary>
        /// Looks at each employee/day group that has more than one row and at least one row timed
        /// exactly at midnight (Datum equal to its date part), and deletes that group's rows that
        /// are not at midnight. Example: employee 5 has ID 10 at 00:00 and ID 11 at 08:15 on the
        /// same day, so ID 11 is deleted. Groups without a midnight row are left for the next
        /// statement.
        /// </summary>
        private const string DELETE_Doppelte_GBTagestamm_außer_Zeit_ist_00_00 = @"
DELETE GBTagestamm
FROM GBTagestamm
join(

	select distinct a.#Mitarbeiter,a.Datum
	from GBTagestamm
	left join(
		select #Mitarbeiter, cast(datum as date) Datum,  count(id) as Anzahl
		from gbTagestamm
		group by  #Mitarbeiter, cast(datum as date)
		having count(id)>1
	) a on a.#Mitarbeiter=GBTagestamm.#Mitarbeiter AND a.Datum=cast(GBTagestamm.Datum as date)
	where GBTagestamm.datum=cast(GBTagestamm.Datum as date) and a.#Mitarbeiter is NOT NULL

) b ON b.#Mitarbeiter=GBTagestamm.#Mitarbeiter AND b.Datum=cast(GBTagestamm.Datum as date)
WHERE cast(GBTagestamm.Datum as date) != GBTagestamm.Datum;
";

        /// <summary>
        /// For every employee/day group still holding several rows, keeps only the row with the
        /// highest ID; for example, remaining IDs 10 and 12 leave only 12. Afterwards each employee
        /// has at most one row per calendar day.
        /// </summary>
        private const string DELETE_Doppelte_GBTagestamm_außer_den_zuletzt_Hinzugefügten = @"
DELETE GBTagestamm
from GBTagestamm
join (

	select Max(id) ID, #Mitarbeiter, cast(datum as date) Datum
	from gbTagestamm
	group by  #Mitarbeiter, cast(datum as date)
	having count(id)>1

) a ON a.#Mitarbeiter=GBTagestamm.#Mitarbeiter AND a.Datum=cast(gbtagestamm.datum as date) AND GBTagestamm.ID <> a.ID
";

        /// <summary>
        /// The statements are passed in this order so that midnight rows win first and the
        /// highest-ID rule only breaks the ties that remain.
        /// </summary>
        private MigrationItem KorrigiereDatumTagestamm(Guid guid)
        {
            return new SQLMigrationItem(guid, "Doppelte Tagestämme korrigieren",
                 DELETE_Doppelte_GBTagestamm_außer_Zeit_ist_00_00
                ,DELETE_Doppelte_GBTagestamm_außer_den_zuletzt_Hinzugefügten);
        }
        #endregion

        /// <summary>
        /// Recreates the index on GBTagezeile.Datum after ChangeDateTimeToDate drops it to alter
        /// the column.
        /// </summary>
        public const string CreateIndexTagezeileDatum = "create index TagezeileDatum on gbtagezeile(datum)";

        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            // Duplicate cleanup is registered ahead of ChangeDateTimeToDate, because the unique
            // index uk_GBTagestamm_MitarbeiterDatum built there cannot be created over duplicate
            // employee/date pairs.
            dictionary.Add("7FB4AC1F-436A-4C47-AC58-811E3C0CC350", KorrigiereDatumTagestamm);
            dictionary.Add("28E886BA-DA21-4108-9E6B-360BD8E72518", ChangeDateTimeToDate);
            dictionary.Add("BA4D9375-531D-42B6-ABB4-0BEB1598A047", ResizeSettingsName);
            dictionary.Add("CCEF54E1-734B-4CB5-B037-925A271EAF26", CreateTableAuftragAdressen);
            dictionary.Add("1E997C3F-9175-429E-B8FA-9203B179F4D0", AlterTableNText);
            // The Fachamtskennnummer step is registered only when the BSREISE module is licensed,
            // so other databases never receive that table or the GBDienstreise column.
            if (GEObüroMain.LizenzManager.Module.BSREISE)
            {
                dictionary.Add("D6C849A4-DD38-481B-B739-9AEFBCA92979", AddFachamtskennnummer);
            }
        }

        private MigrationItem AlterTableNText(Guid guid)
        {
            // @SQL starts as a single space rather than NULL, so the SELECT that appends one ALTER
            // statement per ntext column does not yield NULL. With no such column it stays blank
            // and sp_executesql runs nothing. NOT NULL is appended only for columns that were
            // non-nullable, so those keep that rule.
            var sql = @"
DECLARE @SQL NVARCHAR(MAX) = ' ';

SELECT  @SQL = @SQL + ' ALTER TABLE ' + QUOTENAME(OBJECT_SCHEMA_NAME(sys.columns.object_id)) + '.' + 
                        QUOTENAME(OBJECT_NAME(sys.columns.object_id)) + 
                        ' ALTER COLUMN ' + QUOTENAME(sys.columns.Name) + 
                        ' NVARCHAR(MAX) ' + 
                        CASE WHEN is_nullable = 0 THEN 'NOT NULL' ELSE '' END 

FROM    sys.Tables
inner join sys.columns on sys.tables.object_id = sys.columns.object_id
WHERE   sys.columns.system_type_id = 99 ; --NTEXT 

EXECUTE sp_executesql @SQL;
";
            return new SQLMigrationItem(guid, "Ntext auch navarchar(max) ändern", sql);
        }

        private MigrationItem CreateTableAuftragAdressen(Guid guid)
        {
            var create = @"
CREATE TABLE dbo.GBAuftragAdresseInfo(
	ID int not null IDENTITY PRIMARY KEY,
	#Auftrag int NOT NULL,
	#Adresse int NOT NULL,
	Bemerkung nvarchar(max),
	CONSTRAINT [FK_Auftrag] FOREIGN KEY([#Auftrag]) REFERENCES [dbo].[GBAuftrag] ([ID]),
	CONSTRAINT [FK_Adresse] FOREIGN KEY([#Adresse]) REFERENCES [dbo].[GBAdresse] ([ID]),
	CONSTRAINT [Uk_Auftrag_ADresse] UNIQUE (#Auftrag, #Adresse)
);
";
            // This merges all remarks for one order and address into a single row, joined by
            // carriage returns, to satisfy the unique key. Casting to nvarchar(max) keeps
            // characters outside the code page.
            var insert = @"
INSERT INTO GBAuftragAdresseInfo(#Auftrag,#Adresse,Bemerkung)
SELECT #Auftrag, #Adresse, string_Agg(cast(Bemerkung as nvarchar(max)),CHAR(13)) Bemerkung
from GBAuftragAdresse
group by #Auftrag,#Adresse
";
            // Runs after the insert has already copied the merged remarks, so clearing Bemerkung
            // loses nothing while the address rows themselves stay. Running it before the insert
            // would copy only NULLs.
            var update = @"
UPDATE GBAuftragAdresse
SET Bemerkung=NULL;
";
            return new SQLMigrationItem(guid, "Tabelle GBAuftragAdressen erstellen", create, insert, update);
        }

        private MigrationItem ResizeSettingsName(Guid guid)
        {
            // Each ALTER COLUMN repeats NOT NULL, because SQL Server applies the nullability
            // stated in the statement and leaving it out could make the widened columns nullable.
            var update = @"
ALTER TABLE GBBenutzereinstellungen
ALTER COLUMN Name varchar(1000) NOT NULL;";

            var updateDetails = @"
ALTER TABLE GBBenutzereinstellungenDetails
ALTER COLUMN Name varchar(1000) NOT NULL;";

            var updateDetails2 = @"
ALTER TABLE GBBenutzereinstellungenDetails
ALTER COLUMN Control varchar(1000) NOT NULL;";

            var updateDetails3 = @"
ALTER TABLE GBBenutzereinstellungenDetails
ALTER COLUMN DataType varchar(1000) NOT NULL;";
            return new SQLMigrationItem(guid, "Spalten vergrößert in Benutzereinstellungen", update, updateDetails, updateDetails2, updateDetails3);
        }
        private MigrationItem ChangeDateTimeToDate(Guid guid)
        {
            // Columns that take part in an index or unique constraint are released first, altered,
            // and then indexed again, because ALTER COLUMN is rejected while an index depends on
            // the column. GBTagestamm trades its unique constraint on Datum for a unique index
            // over #Mitarbeiter and Datum. Converting datetime to date drops the time part, which
            // would turn same-day rows into duplicates. Firmeneintritt and both Datum columns are
            // set to Date NOT NULL, and the others to plain Date.
            return new SQLMigrationItem(guid, "Typ setzen für Datumsspalten ohne Uhrzeit"
                ///// mitarbeiter
                , AlterColumnForGBMitarbeiterToDate("gesperrt")
                , AlterColumnForGBMitarbeiterToDate("AusgewertetBis")
                , AlterColumnForGBMitarbeiterToDateNotNull("Firmeneintritt")
                , AlterColumnForGBMitarbeiterToDate("Firmenaustritt")
                , AlterColumnForGBMitarbeiterToDate("Geburtsdatum")
                , AlterColumnForGBMitarbeiterToDate("Mutterschutz_von")
                , AlterColumnForGBMitarbeiterToDate("Mutterschutz_bis")
                , AlterColumnForGBMitarbeiterToDate("Elternzeit_von")
                , AlterColumnForGBMitarbeiterToDate("Elternzeit_bis")
                ///// tagestamm
                , Constraint.Drop(Constraint.ConstraintType.UNIQUE, "GBTagestamm", "Datum")
                , Table.AlterColumn("GBTagestamm", "Datum", StringForDateNotNULL)
                , Index.CreateUniqueIndex("GBTagestamm", "#Mitarbeiter ASC, Datum ASC", "uk_GBTagestamm_MitarbeiterDatum")
                //// tagezeile
                , Index.DropIndex("GBTagezeile", "TagezeileDatum")
                , Table.AlterColumn("GBTagezeile", "Datum", StringForDateNotNULL)
                , CreateIndexTagezeileDatum
                //// vorgang
                , Index.DropIndex("GBVorgang", "gbvorgang_Ende_idx")
                , AlterColumnForGBVorgangToDate("Ende")
                , Migration_211011.CreateIndexInGBVorgangForEnde()
                , Index.DropIndex("GBVorgang", "gbvorgang_Frist_idx")
                , AlterColumnForGBVorgangToDate("Frist")
                , Migration_211011.CreateIndexInGBVorgangForFrist()
                , Table.AlterColumn("GBAuftrag", "gesperrt_seit", Date)

, Table.AlterColumn("GBBenutzer", "_Sql2014Warnung", Date)

, Table.AlterColumn("GBAdresse", "SEPASignature", Date)

            );
        }

        private static string AlterColumnForGBVorgangToDate(string spaltenName)
        {
            return Table.AlterColumn("GBVorgang", spaltenName, Date);
        }

        /// <summary>
        /// These helpers only build ALTER COLUMN text for GBMitarbeiter; they differ solely in
        /// passing Date or Date NOT NULL to AlterColumnForGBMitarbeiter.
        /// </summary>
        private string AlterColumnForGBMitarbeiterToDate(string spaltenName)
        {
            return AlterColumnForGBMitarbeiter(spaltenName, Date);
        }

        private string AlterColumnForGBMitarbeiterToDateNotNull(string spaltenName)
        {
            return AlterColumnForGBMitarbeiter(spaltenName, StringForDateNotNULL);
        }

        private const string StringForDateNotNULL = "Date NOT NULL";
        private const string Date = "Date";
        private string AlterColumnForGBMitarbeiter(string spaltenName, string value)
        {
            return Table.AlterColumn("GBMitarbeiter", spaltenName, value);
        }

        private MigrationItem AddFachamtskennnummer(Guid guid)
        {
            var script = @"
CREATE TABLE [dbo].[GBFachamtskennnummer](
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY CLUSTERED,
	[Name] [nvarchar](200) NOT NULL
);";
            // The lookup table is created before the new GBDienstreise column in the same item.
            // The column is a plain int with no foreign key declared here.
            return new SQLMigrationItem(guid, "Fachamtskennnummer hinzufügen", script, Table.AddColumn("GBDienstreise", "#Fachamtskennnummer", "int"));
        }
    }
}

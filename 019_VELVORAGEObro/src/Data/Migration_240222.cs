/*
 * Registers ten schema and data migrations for the SQL Server database. Each migration is keyed by
 * a GUID string and built, when its factory is invoked, as a SQLMigrationItem wrapping one or more
 * T-SQL statements. Most steps alter column types, defaults or contents. Two steps walk catalog
 * views with cursors and execute one generated statement per matching column, and one step
 * installs four table-valued functions. Many table and column names come from domain types via
 * nameof, so renaming those C# members changes the SQL these migrations emit. The factories share
 * only the static MoneyPrecision, which is read when ChangeMoneyTypeForNachkommastellen is
 * invoked.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Events;
using VELVORA.Core.Plugins;
using VELVORA.Core.Service;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data.Queries;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Data.Queries.Maximo;
using VELVORA.GEObüro.Domain;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Interfaces;
using VELVORA.Core.Tools;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using VELVORA.Core.Tools.Extensions;
using VELVORA.Core.Data.Repository;
using VELVORA.Core.Collections.Generic;
using VELVORA.GEObüro.Data.Repositories;
using FT = VELVORA.GEObüro.Data.Queries.FulltextIndex;

namespace VELVORA.GEObüro.Data
{
    class Migration_240222 : IMigration
    {
		/// <summary>
		/// Number of digits after the decimal point for the price columns. It is read when
		/// ChangeMoneyTypeForNachkommastellen runs, so changing it after that migration has been
		/// built has no effect on that item.
		/// </summary>
		public static int MoneyPrecision = 8;
        public Migration_240222() { }

        /// <summary>
        /// Each key is a GUID string paired with the factory that builds its item; the factory
        /// receives a Guid argument and passes it on as the item's identity.
        /// </summary>
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {

			dictionary.Add("DE815883-E2CE-46D4-8767-40DF685002EB", VerlängereKontoNr);
			dictionary.Add("C37CE4E5-C552-40E0-88F6-B93A1BCA8A86", ChangeMoneyTypeForNachkommastellen);
			dictionary.Add("5C91EA36-ACA5-4BD6-8F00-016D86EE4CBC", ChangeXmlNameForBruttoSummen);
			dictionary.Add("2C5B466B-EC46-47D8-B29B-D267613126C5", CompressDocumentsTable);
			dictionary.Add("9D6355DB-5FEA-4555-8FC5-7EA758B15D44", AddDokumenttyp);
			dictionary.Add("0AE7FCFA-329A-45C1-A540-41F8D650E279", CopyDokumenttyp);
			dictionary.Add("49DB14BC-F22E-44DC-88D9-15526D6F9AA1", KorrigiereDefaultValueForDateTime);
			dictionary.Add("321C81E1-F578-47C2-A391-7FFF5B953F8C", EntferneMillisekundenFromDateTime);
			dictionary.Add("A3A7C0C4-22A9-4562-80CB-483B8A74B7B4", MigrateGBÜberweisungToDate);
			dictionary.Add("F81EFCF9-D09A-4F69-8B8C-B4D0024BDF63", CreateMmcFunction);
		}

		/// <summary>
		/// Each function filters orders or employees through a join on the inline row (SELECT 1 ID,
		/// 1 #Firma), which keeps only rows whose #Firma is 1. Number is built as Nummer + ISNULL('
		/// ' + Abschnitt, '') + ISNULL(' ' + Abschnittname, ''), so a NULL part adds nothing.
		/// Example: 'A1' with Abschnitt 2 and no Abschnittname gives 'A1 2'. mmc_Stunden also
		/// appends one zero-amount row with Nummer 'Kein Auftrag vorhanden.' per order type.
		/// mmc_Fehlende_Tagebücher uses a recursive CTE to produce the seven dates from today minus
		/// 6 through today. It pairs each date with every employee who is active and not on
		/// parental leave, setting Wert to 1 only if a GBTagezeile exists that day.
		/// mmc_Adr_untergeordnet pairs each top-level address with itself and every descendant.
		/// Example: root 1, child 5, grandchild 9 yields (1,1), (1,5), (1,9).
		/// </summary>
		private MigrationItem CreateMmcFunction(Guid guid)
		{
			return new SQLMigrationItem(guid, "Erstelle Function fürs MMC.", new string[]
			{
				 @"
CREATE OR ALTER FUNCTION mmc_Nebenkosten()
RETURNS @Nebenkosten TABLE (Nummer nvarchar(max),Auftragsart nvarchar(max),#Auftrag int,Art nvarchar(max),Betrag money)
BEGIN

	insert into @Nebenkosten select firma_gbauftrag.Nummer + ISNULL(' ' + cast(firma_gbauftrag.Abschnitt as varchar(10)),'') + ISNULL(' '  + firma_gbauftrag.Abschnittname,'') Nummer,GBAuftragsart.Name Auftragsart,kosten.*
	from gbauftrag firma_gbauftrag JOIN (SELECT 1 ID,1 #Firma) [firma_gbauftrag_(SELECT 1 ID,1 #Firma)] ON [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].ID=[firma_gbauftrag].[#Firma] AND [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].#Firma=1 
	join gbauftragsart on gbauftragsart.id=firma_gbauftrag.#auftragsart
	join (select #Auftrag, 'Nebenkosten' Art, sum(GBNebenkosten.Betrag) Betrag
		from GBNebenkosten 
		where GBNebenkosten.abgerechnet = 0 
		group by #Auftrag) kosten on kosten.#Auftrag=firma_gbauftrag.ID
	where gesperrt_seit is null;

	RETURN
END;
"
				,
@"
CREATE OR ALTER FUNCTION mmc_Stunden()
RETURNS @Stunden Table(Nummer nvarchar(max),Auftragsart nvarchar(max),#Auftrag int,Art nvarchar(max),Betrag money)
BEGIN

	insert into @Stunden select firma_gbauftrag.Nummer + ISNULL(' ' + cast(firma_gbauftrag.Abschnitt as varchar(10)),'') + ISNULL(' '  + firma_gbauftrag.Abschnittname,'') Nummer,GBAuftragsart.Name Auftragsart,kosten.*
	from gbauftrag firma_gbauftrag JOIN (SELECT 1 ID,1 #Firma) [firma_gbauftrag_(SELECT 1 ID,1 #Firma)] ON [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].ID=[firma_gbauftrag].[#Firma] AND [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].#Firma=1 
	join gbauftragsart on gbauftragsart.id=firma_gbauftrag.#auftragsart
	join (select #Auftrag, 'Stunden' Art, sum(GBTagezeile._Kosten) Betrag
		from GBTagezeile 
		where GBTagezeile.abgerechnet = 0 
		group by #Auftrag) kosten on kosten.#Auftrag=firma_gbauftrag.ID
	where gesperrt_seit is null;

	Insert Into @Stunden 
	
	select zeilencross.Nummer, zeilencross.Name, null, 'Nebenkosten', 0
	from 
		(select * from GBAuftragsart
		cross join 
			(select 'Kein Auftrag vorhanden.' 'Nummer', null 'test1', null 'test2', 'Stunden' 'test3', 0 'test4') zeile
	)zeilencross;

	RETURN
END;
"
				,
@"
CREATE OR ALTER FUNCTION mmc_Fehlende_Tagebücher()
RETURNS @Fehlende_Tagebücher TABLE (Name varchar(8), Psersonalnr int, AName nvarchar(129), Datum Date,Wochentag varchar(20), Wert Bit, heute DateTime)
BEGIN

	WITH CTE_DatesTable
	AS
	(
		SELECT cast(GETDATE() - 6 as DATE)  AS [date]
		UNION ALL
		SELECT DATEADD(dd, 1, [date])
		FROM CTE_DatesTable
		WHERE DATEADD(dd, 1, [date]) <= cast (GETDATE() as DATE)
	)
	INSERT INTO @Fehlende_Tagebücher
	Select 
		GBMitarbeiter.Name,
		GBMitarbeiter.Personalnr, 
		GBAdresse.Vorname + ' ' + GBAdresse.Nachname as AName, 
		mitarbeiter.date as Datum, 
		datename(weekday, mitarbeiter.date) Wochentag,
		CASE WHEN GBTagezeile.Datum IS NULL	
			OR Not Exists (
				Select 'x'
				From GBTagezeile
				where #mitarbeiter=GBMitarbeiter.ID 
					and cast(Datum as date) = mitarbeiter.date 
			) THEN 0
			ELSE 1 
			END Wert,
			getdate() heute
	From 
	(
	SELECT [DATE],firma_GBMitarbeiter.ID 
	FROM CTE_DatesTable,GBMitarbeiter firma_GBMitarbeiter JOIN (SELECT 1 ID,1 #Firma) [firma_GBMitarbeiter_(SELECT 1 ID,1 #Firma)] ON [firma_GBMitarbeiter_(SELECT 1 ID,1 #Firma)].ID=[firma_GBMitarbeiter].[#Firma] AND [firma_GBMitarbeiter_(SELECT 1 ID,1 #Firma)].#Firma=1 
	WHERE (firma_GBMitarbeiter.Firmenaustritt >= date OR firma_GBMitarbeiter.Firmenaustritt IS NULL)
		AND firma_GBMitarbeiter.Firmeneintritt <= date
		AND (firma_GBMitarbeiter.Elternzeit_von IS NULL OR firma_GBMitarbeiter.Elternzeit_von > date OR firma_GBMitarbeiter.Elternzeit_bis IS NULL OR firma_GBMitarbeiter.Elternzeit_bis < date)
		AND firma_GBMitarbeiter.gesperrt IS NULL
	) mitarbeiter
	left JOIN (SELECT DISTINCT #Mitarbeiter, cast(Datum as date) Datum FROM GBTagezeile) GBTagezeile ON Mitarbeiter.ID=GBTagezeile.#Mitarbeiter AND GBTagezeile.Datum=mitarbeiter.date
	join GBMitarbeiter on GBMitarbeiter.ID=mitarbeiter.ID
	join GBAdresse on gbadresse.ID=#Adresse

RETURN
END;
"
				,
@"
CREATE OR ALTER FUNCTION mmc_Adr_untergeordnet()
RETURNS @query TABLE (ID int, #Adresse int)
BEGIN

	with adr_untergeordnet(ID, #adresse) as  (  
	select ID, ID  
	from gbadresse  
	where #adresse#übergeordnet is null  

	UNION all  

	SELECT d.ID, a.ID  
	FROM gbadresse a  
	INNER JOIN 
	adr_untergeordnet d  ON a.#adresse#übergeordnet = d.#adresse  
	)  

	INSERT INTO @query
	select * 
	from adr_untergeordnet;

RETURN
END
"
			});

		}

		/// <summary>
		/// Converting to DATE discards the time of day in the existing values; Fällig is also made
		/// NOT NULL, so this step fails if any row has no Fällig value.
		/// </summary>
		private MigrationItem MigrateGBÜberweisungToDate(Guid guid)
		{
			return new SQLMigrationItem(guid, "Uhrzeit bei Überweisungsfeldern entfernen", new[] {
				Table.AlterColumn(nameof(GBÜberweisung), nameof(GBÜberweisung.SEPASignature), "DATE"),
				Table.AlterColumn(nameof(GBÜberweisung), nameof(GBÜberweisung.AusführungsTermin), "DATE"),
				Table.AlterColumn(nameof(GBÜberweisung), nameof(GBÜberweisung.Fällig), "DATE NOT NULL"),
				Table.AlterColumn(nameof(GBÜberweisung), nameof(GBÜberweisung.Ausgeführt), "DATE"),
			});
		}

		private MigrationItem EntferneMillisekundenFromDateTime(Guid guid)
		{
			// A STATIC cursor snapshots the list of datetime columns in base tables, skipping
			// views and computed columns, so the UPDATEs it runs cannot change the rows being
			// iterated. Each generated UPDATE touches only rows with a nonzero millisecond part.
			// Casting to datetime2(0) rounds to whole seconds, so 10:00:00.600 becomes 10:00:01.
			string sql = @"
DECLARE C CURSOR LOCAL STATIC FOR
		SELECT AlterDefaultSQL = 'UPDATE [' +TABLE_SCHEMA+ '].[' +TABLE_NAME+ '] SET [' + COLUMN_NAME +'] = cast(['+ COLUMN_NAME +'] as datetime2(0)) WHERE DATEPART(MILLISECOND, [' + COLUMN_NAME +']) > 0'
FROM 
    INFORMATION_SCHEMA.COLUMNS
WHERE
	TABLE_NAME NOT IN (
    SELECT TABLE_NAME
    FROM INFORMATION_SCHEMA.VIEWS
	) AND
  DATA_TYPE = 'datetime'
	AND COLUMNPROPERTY(OBJECT_ID(TABLE_SCHEMA + '.' + TABLE_NAME), COLUMN_NAME, 'IsComputed') <> 1

ORDER BY 
    TABLE_SCHEMA, TABLE_NAME;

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

			// The trigger on GBDokumentInfo is switched off around the bulk UPDATEs so that it
			// does not fire for rows changed only by this cleanup.
			return new SQLMigrationItem(guid, "Entferne Millisekunden von DateTime-Spalten", new[] {
				"DISABLE TRIGGER tr_Exist_FsDaten ON dbo.GBDokumentInfo;",
				sql,
				"ENABLE TRIGGER tr_Exist_FsDaten ON dbo.GBDokumentInfo;",
			});
		}

		private MigrationItem KorrigiereDefaultValueForDateTime(Guid guid)
        {
            // The single quotes are doubled because this expression ends up inside a T-SQL string
            // literal that the cursor query builds. Example: 'Central European Standard Time'
            // becomes ''Central European Standard Time''.
            var defaultSql = @"CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')".Replace("'", "''");

            // For every default constraint on a column with system_type_id 61 (datetime), this
            // generates a DROP and then an ADD of a constraint with the same name, separated by
            // CHAR(10). Each new default is the current time converted to that zone as
            // datetime2(0), and each pair runs through EXEC.
            string sql = @"
DECLARE C CURSOR LOCAL STATIC FOR
        SELECT AlterDefaultSQL = 'ALTER TABLE [' +sch.name+ '].[' +st.name+ '] DROP CONSTRAINT [' + si.name + '];'
                               + CHAR(10)
                               + 'ALTER TABLE [' +sch.name+ '].[' +st.name+ '] ADD CONSTRAINT [' + si.name + '] DEFAULT "
							   + defaultSql
							   + @" FOR '+sc.name+';' COLLATE SQL_Latin1_General_CP1_CI_AS
        FROM   sys.tables st
        JOIN   sys.default_constraints si ON si.parent_object_id = st.object_id
        JOIN   sys.columns sc ON sc.default_object_id = si.object_id
        INNER JOIN sys.schemas sch ON sch.schema_id = st.schema_id
				WHERE sc.system_type_id = 61 /* ist Datetime */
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

            return new SQLMigrationItem(guid, "DefaultValue ersetzen mit lokalem Datum", new[] {
                sql,
            });
        }

        /// <summary>
        /// The second column is computed: it mirrors Dokumenttyp but yields NULL whenever
        /// Compressed is 1.
        /// </summary>
        private MigrationItem AddDokumenttyp(Guid guid)
        {

            return new SQLMigrationItem(guid, "Dokumententyp in GBDokumentInfo anlegen", new[] {
                Table.AddColumn(nameof(GBDokumentInfo), nameof(IGBDateiNamenProvider.Dokumenttyp), "varchar(6)"),
                Table.AddColumn(nameof(GBDokumentInfo), nameof(IGBDateiNamenProvider.Dokumenttyp) + "_FI", "AS CASE WHEN Compressed = 1 THEN NULL ELSE Dokumenttyp END")
            });
        }

        /// <summary>
        /// The enable-trigger statement is handed to SQLMigrationItem separately from the three
        /// main statements, after a null argument, instead of being appended to them.
        /// </summary>
        private MigrationItem CopyDokumenttyp(Guid guid)
        {
            return new SQLMigrationItem(guid, "Dokumententyp nach GBDokumentInfo übertragen",
                new string[] { FT.DisableTrigger, FT.ResetDokumenttyp, FT.SetDokumenttypen() },
                null, new string[] { FT.EnableTrigger });
        }



        /// <summary>
        /// Turns on row compression for GBDokumentInfo through the Table helper.
        /// </summary>
        private MigrationItem CompressDocumentsTable(Guid guid)
        {
            return new SQLMigrationItem(guid, "Komprimieren der Dokumententabelle", new[] {
                Table.ActivateRowCompression("GBDokumentInfo"),
            });
        }

        /// <summary>
        /// Tag names come from nameof, so renaming either Artikelstamm property changes the text
        /// searched for and written. XmlDaten is cast to nvarchar(max) so REPLACE can work on it.
        /// Opening and closing tags are replaced separately:
        /// '&lt;SummenBerechnung&gt;x&lt;/SummenBerechnung&gt;' becomes
        /// '&lt;BruttoSummenBerechnung&gt;x&lt;/BruttoSummenBerechnung&gt;'. Only rows linked to
        /// one of the three listed article GUIDs are changed, and LIKE without wildcards acts as an
        /// exact match here.
        /// </summary>
        private MigrationItem ChangeXmlNameForBruttoSummen(Guid guid)
        {
            return new SQLMigrationItem(guid, "Bruttosummen in Xml-Daten umbenennen", new string[] {
                $@"
UPDATE gbrechnungsdatenArtikelstamm
SET XmlDaten = replace(replace(cast(XmlDaten as nvarchar(max)),'<{nameof(Artikelstamm.SummenBerechnung)}>','<{nameof(Artikelstamm.BruttoSummenBerechnung)}>'),'</{nameof(Artikelstamm.SummenBerechnung)}>','</{nameof(Artikelstamm.BruttoSummenBerechnung)}>')
from gbrechnungsdatenArtikelstamm
join gbartikelstamm on gbartikelstamm.ID = gbrechnungsdatenArtikelstamm.#Artikelstamm 
where
	GUID like '4e529120-40d0-4e87-bf6f-d7bbf4f25205' OR
	GUID like '916538db-fe18-49d1-b126-fc44576f4e8b' OR
	GUID like '5bdec04c-b5f2-48ad-9dcb-cdabefd43d30'"
            });
        }


        /// <summary>
        /// 34 characters is the maximum length of an IBAN, so any valid IBAN fits in Kontonr after
        /// this change.
        /// </summary>
        private MigrationItem VerlängereKontoNr(Guid guid)
        {
            return new SQLMigrationItem(guid, $"{nameof(GBAdresse)}: Die maximale IBAN-Länge auf 34 erhöhen", new string[] {
            Table.AlterColumn(nameof(GBAdresse), nameof(GBAdresse.Kontonr), "[varchar](34) NULL"),
            });
        }

        private MigrationItem ChangeMoneyTypeForNachkommastellen(Guid guid)
		{
            // With MoneyPrecision 8, this is decimal(17,8): 17 digits in total, 8 after the point,
            // leaving 9 before it.
            var definition = $"[decimal](17,{MoneyPrecision})";

            // The GBRechnungsdatenArtikelstamm columns are named through GBArtikelstamm
            // properties, so both tables must keep matching column names. Einzelpreis stays NOT
            // NULL only in GBArtikelstamm.
            return new SQLMigrationItem(guid, "Money in decimal ändern", new string[] {
				Table.AlterColumn(nameof(GBArtikelstamm), nameof(GBArtikelstamm.Einzelpreis), $"{definition} NOT NULL"),
				Table.AlterColumn(nameof(GBArtikelstamm), nameof(GBArtikelstamm.Einkaufspreis), $"{definition} NULL"),
				Table.AlterColumn(nameof(GBRechnungsdatenArtikelstamm), nameof(GBArtikelstamm.Einzelpreis), $"{definition} NULL"),
				Table.AlterColumn(nameof(GBRechnungsdatenArtikelstamm), nameof(GBArtikelstamm.Einkaufspreis), $"{definition} NULL"),
			});
		}
	}
}

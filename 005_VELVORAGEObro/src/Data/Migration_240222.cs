/*
 * Registers eleven schema and data migrations under fixed GUID keys. Each is a factory that takes
 * the GUID and returns a SQLMigrationItem holding a description and arrays of T-SQL statements.
 * The statements are inline SQL text or come from builders such as Core.Data.Queries.Table and
 * Queries.FulltextIndex, and none of the methods executes anything itself. Together the items
 * widen and retype columns, trim datetime values and defaults, maintain the document-type columns
 * of GBDokumentInfo around its fulltext index and trigger, and create reporting table functions.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data.OleDb;
using System;

namespace VELVORA.GEObüro.Data
{
  class Migration_240222 : IMigration
  {
    /// <summary>
    /// Scale of the decimal type that replaces money. It is read each time
    /// ChangeMoneyTypeForNachkommastellen builds its SQL, so with 8 the type is [decimal](17,8): 9
    /// digits before the point and 8 after. The field is public and not readonly, so a value
    /// assigned before that method runs changes the generated type.
    /// </summary>
    public static int MoneyPrecision = 8;

    /// <summary>
    /// Adds the migrations in a fixed sequence. They are passed as delegates, so no SQL is built
    /// until a delegate is invoked with its Guid.
    /// </summary>
    public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
    {
      dictionary.Add("DE815883-E2CE-46D4-8767-40DF685002EB", VerlängereKontoNr);
      dictionary.Add("C37CE4E5-C552-40E0-88F6-B93A1BCA8A86", ChangeMoneyTypeForNachkommastellen);
      dictionary.Add("5C91EA36-ACA5-4BD6-8F00-016D86EE4CBC", ChangeXmlNameForBruttoSummen);
      dictionary.Add("2C5B466B-EC46-47D8-B29B-D267613126C5", CompressDocumentsTable);
      dictionary.Add("9D6355DB-5FEA-4555-8FC5-7EA758B15D44", AddDokumenttyp);
      dictionary.Add("0AE7FCFA-329A-45C1-A540-41F8D650E279", CopyDokumenttyp);
      dictionary.Add("7FBFD2DC-A7F4-4235-BC61-39CE6502EC47", AddDokumenttypFI);
      dictionary.Add("49DB14BC-F22E-44DC-88D9-15526D6F9AA1", KorrigiereDefaultValueForDateTime);
      dictionary.Add("321C81E1-F578-47C2-A391-7FFF5B953F8C", EntferneMillisekundenFromDateTime);
      dictionary.Add("A3A7C0C4-22A9-4562-80CB-483B8A74B7B4", MigrateGBÜberweisungToDate);
      dictionary.Add("F81EFCF9-D09A-4F69-8B8C-B4D0024BDF63", CreateMmcFunction);
    }

    private MigrationItem CreateMmcFunction(Guid guid)
    {
      // Sums the unbilled (abgerechnet = 0) GBNebenkosten amounts per order for orders of firm 1
      // that are not blocked. The join on the literal row (SELECT 1 ID,1 #Firma) keeps only orders
      // whose #Firma is 1. ' ' + NULL yields NULL, so ISNULL drops any missing part of Nummer:
      // Nummer 'A12', Abschnitt 3 and a null Abschnittname give 'A12 3'.
      const string functionNebenkosten = @"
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
";

      // Uses the same order filter and Nummer as mmc_Nebenkosten but sums unbilled
      // GBTagezeile._Kosten. The second insert cross joins every GBAuftragsart with one literal
      // row, so each order type also gets a 'Kein Auftrag vorhanden.' row with a null order and an
      // amount of 0. With three order types, this adds three rows.
      const string functionStunden = @"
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
";

      // The recursive CTE starts at today minus 6 and adds one day while the next day is not after
      // today, which yields seven dates. An employee of firm 1 appears for a date when entered on
      // or before it, not yet left and not blocked. The employee must also not be inside a
      // parental-leave span whose start and end are both set. Wert is 1 when a diary line exists
      // for that employee and day, and 0 otherwise.
      const string functionFehlendeTagebücher = @"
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
";

      // The anchor pairs each top-level address with itself. Each recursion step then carries that
      // root ID down to the children of the address found last. With root 5, child 7 and
      // grandchild 9, the result is (5,5), (5,7) and (5,9).
      const string functionAdrUntergeordnet = @"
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
";
      // The four statements do not depend on each other, and CREATE OR ALTER replaces an existing
      // function instead of failing on a repeated run.
      return new SQLMigrationItem(guid, "Erstelle Function fürs MMC.",
        new[]
        {
          functionNebenkosten,
          functionStunden,
          functionFehlendeTagebücher,
          functionAdrUntergeordnet
        }, null, null);
    }

    private MigrationItem MigrateGBÜberweisungToDate(Guid guid)
    {
      const string description = "Uhrzeit bei Überweisungsfeldern entfernen";

      // Altering a column to DATE drops the time of day from the values already stored.
      var alterSEPASignature = Core.Data.Queries.Table.AlterColumn("GBÜberweisung", "SEPASignature", "DATE");
      var alterAusführungsTermin = Core.Data.Queries.Table.AlterColumn("GBÜberweisung", "AusführungsTermin", "DATE");
      // Fällig is the only column redefined as NOT NULL, so a row with a null Fällig makes this
      // statement fail.
      var alterFällig = Core.Data.Queries.Table.AlterColumn("GBÜberweisung", "Fällig", "DATE NOT NULL");
      var alterAusgeführt = Core.Data.Queries.Table.AlterColumn("GBÜberweisung", "Ausgeführt", "DATE");

      return new SQLMigrationItem(guid, description,
        new[]
        {
          alterSEPASignature,
          alterAusführungsTermin,
          alterFällig,
          alterAusgeführt
        }, null, null);
    }

    private MigrationItem EntferneMillisekundenFromDateTime(Guid guid)
    {
      const string description = "Entferne Millisekunden von DateTime-Spalten";

      // Builds one UPDATE per datetime column of the base tables whose names start with GB,
      // leaving out views and computed columns, and EXECs each one. Casting to datetime2(0) keeps
      // whole seconds, so 12:30:15.250 becomes 12:30:15. Rows with zero milliseconds are skipped.
      // The STATIC cursor iterates over a snapshot of the column list taken when it opens.
      var sqlEntferneMS = @"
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
  AND Table_Name like 'GB%'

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


      // The updates run between DisableTrigger and EnableTrigger in the same array.
      return new SQLMigrationItem(guid, description, new[] { Queries.FulltextIndex.DisableTrigger, sqlEntferneMS, Queries.FulltextIndex.EnableTrigger }, null, null);
    }

    private MigrationItem KorrigiereDefaultValueForDateTime(Guid guid)
    {
      const string description = "DefaultValue ersetzen mit lokalem Datum";
      // Single quotes are doubled because the expression is spliced into a string literal inside
      // the cursor's SELECT; an undoubled quote would end that literal early.
      var dtNowWithoutMS = Core.Data.Queries.DbDate.GetDateTime.Replace("'", "''");

      // For each matching default constraint, the cursor builds a DROP CONSTRAINT and then an ADD
      // CONSTRAINT that reuses the constraint name with the new default. The two are joined by
      // CHAR(10) and run in a single EXEC.
      var sqlReplaceDefaultValues = $@"
DECLARE C CURSOR LOCAL STATIC FOR
        SELECT AlterDefaultSQL = 'ALTER TABLE [' +sch.name+ '].[' +st.name+ '] DROP CONSTRAINT [' + si.name + '];'
                               + CHAR(10)
                               + 'ALTER TABLE [' +sch.name+ '].[' +st.name+ '] ADD CONSTRAINT [' + si.name + '] DEFAULT {dtNowWithoutMS} FOR '+sc.name+';' COLLATE SQL_Latin1_General_CP1_CI_AS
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

      return new SQLMigrationItem(guid, description, new[] { sqlReplaceDefaultValues }, null, null);
    }

    private MigrationItem AddDokumenttyp(Guid guid)
    {
      const string description = "Dokumententyp in GBDokumentInfo anlegen";

      // Because the column is dropped if it exists before being added, the item can run again on a
      // database that already has Dokumenttyp.
      var dropDokumenttyTableSql = Core.Data.Queries.Table.DropColumnIfExists("GBDokumentInfo", "Dokumenttyp");
      var dokumenttypTableSql = Core.Data.Queries.Table.AddColumn("GBDokumentInfo", "Dokumenttyp", $"varchar(6)");


      return new SQLMigrationItem(guid, description,
        new[] { dropDokumenttyTableSql, dokumenttypTableSql }, null, null
      );
    }

    private MigrationItem AddDokumenttypFI(Guid guid)
    {
      const string description = "DokumententypFI in GBDokumentInfo anlegen";

      var dropFulltextindex = Queries.FulltextIndex.TryRemoveFromFulltextIndex("GBDokumentInfo", "_FSDaten");
      var dropDokumenttyFITableSql = Core.Data.Queries.Table.DropColumnIfExists("GBDokumentInfo", "Dokumenttyp_FI");
      var dokumenttypFITableSql = Core.Data.Queries.Table.AddColumn("GBDokumentInfo", "Dokumenttyp_FI", $"varchar(6)");

      // The statement for existing rows is placed before CreateTrigger in the list below.
      var triggerSql = Queries.GBDokumentInfo.ExecuteTriggerForAllRows();
      var createTrigger = Queries.GBDokumentInfo.CreateTrigger();

      var createFulltextIndex = Queries.FulltextIndex.TryToAddToFulltextIndex("GBDokumentInfo", "_FSDaten", "Dokumenttyp_FI");


      // The first array is empty and every statement goes into the second. The _FSDaten index
      // entry is removed before the column is recreated and added back only after the column and
      // trigger exist. DisableTrigger and EnableTrigger enclose that work.
      return new SQLMigrationItem(guid, description,
        new string[0],
        new[]
        {
          dropFulltextindex,
          Queries.FulltextIndex.DisableTrigger,
          dropDokumenttyFITableSql,
          dokumenttypFITableSql,
          triggerSql,
          createTrigger,
          createFulltextIndex,
          Queries.FulltextIndex.EnableTrigger
        },
        null);
    }

    private MigrationItem CopyDokumenttyp(Guid guid)
    {
      const string description = "Dokumententyp nach GBDokumentInfo übertragen";

      var sqlSetDokumenttypen = Queries.FulltextIndex.SetDokumenttypen();

      // Unlike EntferneMillisekundenFromDateTime, EnableTrigger is passed in the third array,
      // apart from DisableTrigger and SetDokumenttypen.
      return new SQLMigrationItem(guid, description, new[] { Queries.FulltextIndex.DisableTrigger, sqlSetDokumenttypen }, null, new[] { Queries.FulltextIndex.EnableTrigger });
    }

    private MigrationItem CompressDocumentsTable(Guid guid)
    {
      const string description = "Komprimieren der Dokumententabelle";

      string sql = Core.Data.Queries.Table.ActivateRowCompression("GBDokumentInfo");

      return new SQLMigrationItem(guid, description, new[] { sql }, null, null);
    }

    private MigrationItem ChangeXmlNameForBruttoSummen(Guid guid)
    {
      const string description = "Bruttosummen in Xml-Daten umbenennen";

      // REPLACE works on an nvarchar(max) copy of XmlDaten. The opening and closing tags are both
      // renamed, so every element still closes with its own name. The LIKE patterns contain no
      // wildcards, so they act as equality tests and only rows of the three listed articles
      // change.
      const string sqlForBruttoSummen = @"
UPDATE gbrechnungsdatenArtikelstamm
SET XmlDaten = replace(replace(cast(XmlDaten as nvarchar(max)),'<SummenBerechnung>','<BruttoSummenBerechnung>'),'</SummenBerechnung>','</BruttoSummenBerechnung>')
from gbrechnungsdatenArtikelstamm
join gbartikelstamm on gbartikelstamm.ID = gbrechnungsdatenArtikelstamm.#Artikelstamm 
where
	GUID like '4e529120-40d0-4e87-bf6f-d7bbf4f25205' OR
	GUID like '916538db-fe18-49d1-b126-fc44576f4e8b' OR
	GUID like '5bdec04c-b5f2-48ad-9dcb-cdabefd43d30'";
      return new SQLMigrationItem(guid, description, new[] { sqlForBruttoSummen }, null, null);
    }

    private MigrationItem VerlängereKontoNr(Guid guid)
    {
      const string description = "GBAdresse: Die maximale IBAN-Länge auf 34 erhöhen";

      string sqlAlterKontonr = Core.Data.Queries.Table.AlterColumn("GBAdresse", "Kontonr", "[varchar](34) NULL");
      return new SQLMigrationItem(guid, description, new[] { sqlAlterKontonr }, null, null);
    }

    private MigrationItem ChangeMoneyTypeForNachkommastellen(Guid guid)
    {
      const string description = "Money in decimal ändern";
      // Einzelpreis in GBArtikelstamm is the only one of the four columns declared NOT NULL.
      var money = $"[decimal](17,{MoneyPrecision})";
      var sqlAlterEinzelpreisArtikelstamm = Core.Data.Queries.Table.AlterColumn("GBArtikelstamm", "Einzelpreis", money + " NOT NULL");
      var sqlAlterEinkaufspreisArtikelstamm = Core.Data.Queries.Table.AlterColumn("GBArtikelstamm", "Einkaufspreis", money + " NULL");
      var sqlAlterEinzelpreisRechnungsdaten = Core.Data.Queries.Table.AlterColumn("GBRechnungsdatenArtikelstamm", "Einzelpreis", money + " NULL");
      var sqlAlterEinkaufspreisRechnungsdaten = Core.Data.Queries.Table.AlterColumn("GBRechnungsdatenArtikelstamm", "Einkaufspreis", money + " NULL");

      return new SQLMigrationItem(guid, description,
        new[]
        {
          sqlAlterEinzelpreisArtikelstamm,
          sqlAlterEinkaufspreisArtikelstamm,
          sqlAlterEinzelpreisRechnungsdaten,
          sqlAlterEinkaufspreisRechnungsdaten
        }, null, null);
    }
  }
}

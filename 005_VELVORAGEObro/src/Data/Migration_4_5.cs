/*
 * Registers this step's database changes as SQL migration items in an ordered dictionary, each
 * keyed by a fixed GUID string. FillMigrationDictionary maps each key to a builder, either a
 * method group or a lambda. Each builder takes a Guid and returns a SQLMigrationItem that carries
 * that guid, a German description and one or more SQL scripts. The builders only assemble items
 * and run no SQL themselves. The item that creates a database login is registered only when the
 * importer check reports true.
 */
using System;
using System.Collections.Generic;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_4_5 : IMigration
	{
		#region Methods

		/// <summary>
		/// The ordered dictionary keeps insertion order, so each item's position relative to the
		/// others follows the order of these calls. The conditional login item, when added, comes
		/// last.
		/// </summary>
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("E6089188-A0A5-4869-B049-16F7157070ED", BemerkungFürDienstreisen);
			dictionary.Add("26313E57-0BC9-400F-B20D-B2BBC87FC7B2", MigrateVorgangFromSmalDateTimeToDateTime);
			dictionary.Add("D42ABFCF-7EA6-4A2D-AEA6-B74F2926BE21", TagebuchpflichtFürMitarbeiter);
			dictionary.Add("2A4CB1B0-8AB3-457A-8B4D-3F3EF7C4C1BD", AddCommandTable);
			dictionary.Add("13CFE844-BCA4-449C-97A2-ADEC6C8E2E69", ConvertGbTerminFromSmallDateTimeToDateTime);
			dictionary.Add("FE28BD39-7F3B-4EB0-B263-D05F5F713FC6", DropNotUsedTerminColumns);
			dictionary.Add("A3D13A5B-E8EC-41FC-801A-6C045B92F282", CreateAuftragUserdatenIndex);
			dictionary.Add("4187CCC6-B05F-4309-B0FC-6F7F46386C53", guid => new GeplanteTermineErinnerungMigrationsItem(guid));
			dictionary.Add("D7A300B0-E9E7-46B4-9AA5-7074E6E92AD1", ReconfigureGBRechnungUpdateTrigger);
			dictionary.Add("7859AD65-3A7B-49DD-989C-E298AE748577", AddAppointmentStatusTypeColumnToGBTerminart);
			// When this check returns false, the login key is never added, so that item is absent
			// for this database.
			if (IO.KividNasImporter.Exist())
				dictionary.Add("923182F1-BFE9-4805-B281-EB3A1341C4A3", CreateKividUser);
		}

		/// <summary>
		/// The column is added as nullable with a NULL default, so existing rows and inserts that
		/// omit it hold NULL.
		/// </summary>
		private MigrationItem AddAppointmentStatusTypeColumnToGBTerminart(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Spalte für Terminstatus der Tabelle GBTerminart hinzufügen.",
				@"
ALTER TABLE [GBTerminart]
ADD [#AppointmentStatus#Anzeigen_als] int  
DEFAULT NULL
");
		}

		/// <summary>
		/// Two scripts come from the User helpers. The first creates the login, and the second adds
		/// it to db_owner, so the second depends on the first having succeeded.
		/// </summary>
		private MigrationItem CreateKividUser(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Erzeuge KIVID_2GEObüro DB-Login",
				/* language=sql */
				User.Create("KIVID_2GEObüro", "<password>"),
				User.AddToRoleMember("KIVID_2GEObüro", "db_owner")
			);
		}

		/// <summary>
		/// The IF NOT EXISTS probe looks for any unique, non-primary-key index on
		/// GBAuftragUserdaten that includes _#Auftrag, which makes a rerun a no-op. With
		/// IGNORE_DUP_KEY OFF, index creation fails if duplicate _#Auftrag values already exist.
		/// </summary>
		private MigrationItem CreateAuftragUserdatenIndex(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Erzeuge GBAuftragUserdaten UQ Constraint (wenn fehlt)",
				@"
IF NOT EXISTS (
	SELECT i.Name 'Index Name',OBJECT_NAME(i.object_ID) 'Table Name',c.Name 'Column Name', i.is_unique
	FROM sys.indexes i 
	JOIN sys.index_columns ic ON i.index_id = ic.index_id AND i.object_id = ic.object_id
	JOIN sys.columns c ON ic.column_id = c.column_id AND ic.object_id = c.object_id
	where i.object_id = OBJECT_ID(N'[dbo].[GBAuftragUserdaten]') AND c.Name='_#Auftrag' AND is_unique=1 AND is_primary_key = 0 
)
CREATE UNIQUE NONCLUSTERED INDEX GBAuftragUserdaten_Auftrag_Index ON [dbo].[GBAuftragUserdaten] 
(
	[_#Auftrag] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]

");
		}

		/// <summary>
		/// Alarm is dropped only if sys.columns lists it. _Meldung_an is dropped with no check, so
		/// that column must exist when this script runs.
		/// </summary>
		private MigrationItem DropNotUsedTerminColumns(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
                "Tabelle GBTermin nicht mehr verwendete Spalten löschen.",
				@"
IF EXISTS(SELECT * FROM sys.columns 
        WHERE [name] = N'Alarm' AND [object_id] = OBJECT_ID(N'GBTermin'))
BEGIN
	alter table GBTermin drop column Alarm;
END

alter table GBTermin drop column _Meldung_an;
				");
		}

		/// <summary>
		/// SQL Server will not alter a column that a default constraint is bound to. The script
		/// therefore looks up the system-named default on erzeugt, drops it, widens the column and
		/// re-adds the default under the fixed name DF_Termin_erzeugt. The default converts the
		/// current time to Central European local time before storing it. Widening from
		/// smalldatetime to datetime keeps every existing value.
		/// </summary>
		private MigrationItem ConvertGbTerminFromSmallDateTimeToDateTime(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Tabelle GBTermin nach DateTime konvertieren.",
				@"
declare @default varchar(256)
select @default = name from sys.default_constraints 
where parent_object_id = object_id('GBTermin') 
and col_name(parent_object_id, parent_column_id) = 'erzeugt';
exec('ALTER TABLE GBTermin DROP CONSTRAINT '+@default);

alter table GBTermin alter column erzeugt datetime not null;
ALTER TABLE GBTermin ADD CONSTRAINT DF_Termin_erzeugt DEFAULT CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') FOR erzeugt;

alter table GBTermin alter column datum_von datetime not null;
alter table GBTermin alter column datum_bis datetime not null;
				");
		}

		/// <summary>
		/// Datum defaults to Central European local time. The foreign key on #Benutzer means every
		/// GBMessage row must reference an existing GBBenutzer ID.
		/// </summary>
		private MigrationItem AddCommandTable(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Tabelle GBMessage für Kommandos anlegen.",
				@"
CREATE TABLE dbo.GBMessage(
	ID int not null IDENTITY PRIMARY KEY,
	Datum DATETIME NOT NULL DEFAULT CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),
	Command int NOT NULL,
	Sender varchar(100) NOT NULL,
	Tabelle varchar(100) NOT NULL,
	TabelleId int NOT NULL,
	#Benutzer int NOT NULL,
	Host varchar(100) NOT NULL,
	CONSTRAINT [FK_Benutzer] FOREIGN KEY([#Benutzer]) REFERENCES [dbo].[GBBenutzer] ([ID])
);
				");
		}

		/// <summary>
		/// The new column is nullable with no default, so existing rows get NULL.
		/// </summary>
		private MigrationItem BemerkungFürDienstreisen(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Bemerkungsspalte für Mitarbeiter-Dienstreisen hinzufügen.",
				@"
ALTER TABLE GBDienstreiseMitarbeiter
ADD Bemerkung nvarchar(1024);
				");
		}

		/// <summary>
		/// Every smalldatetime value fits in datetime, which spans 1753–9999 instead of 1900–2079,
		/// so the conversion loses no data.
		/// </summary>
		private MigrationItem MigrateVorgangFromSmalDateTimeToDateTime(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Datumswerte in Vorgängen sind nun unbegrenzt.",
				@"
alter table gbvorgang alter column Datum datetime;
alter table gbvorgang alter column Frist datetime;
alter table gbvorgang alter column Ende datetime;
alter table gbvorgang alter column _erzeugt datetime;
alter table gbvorgang alter column geplant datetime;
				");
		}

		/// <summary>
		/// Because the column is NOT NULL with DEFAULT 1, SQL Server fills every existing row with
		/// 1 when adding it.
		/// </summary>
		private MigrationItem TagebuchpflichtFürMitarbeiter(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Fügt das Feld \"Tagebuchpflicht\" zur Tabelle GBMitarbeiter hinzu.",
				@"
ALTER TABLE [GBMitarbeiter]
ADD [Tagebuchpflicht] bit NOT NULL 
DEFAULT 1
				");
		}

		/// <summary>
		/// ALTER TRIGGER needs InsteadOfUpdateGBRechnung to exist already. Because it is INSTEAD
		/// OF, the caller's UPDATE is replaced by the trigger's own UPDATE. Any column missing from
		/// its SET list, #Firma included, therefore stays unchanged. Example: Nummer changing from
		/// 1001 to 1002 sets _Nummer to '1002'.
		/// </summary>
		private MigrationItem ReconfigureGBRechnungUpdateTrigger(Guid guid)
		{
			// The three-way comparison covers null on either side, because != alone yields unknown
			// when one value is null. RAISERROR with severity 15 does not stop the batch, so a
			// RETURN follows it. _Nummer is kept when Nummer is unchanged and otherwise
			// rebuilt as a text copy of the new Nummer.
			return new SQLMigrationItem(
				guid,
				"Den Update-Trigger für GBRechnung überarbeitet.",
				@"
			ALTER TRIGGER [InsteadOfUpdateGBRechnung]
					ON  [GBRechnung]
					INSTEAD OF UPDATE
			AS 
			BEGIN
				SET NOCOUNT ON;

				declare @firma int
				declare @formerFirma int
				declare @id int
				select @firma = inserted.#Firma, @id = inserted.ID from inserted
				
				set @formerFirma = (select #Firma from GBRechnung where GBRechnung.ID = @id)				

				/* Das Update muss zum einen gewährleisten, dass ein Update auf das Feld ""Firma"" fehl schlägt
				und zum anderen, dass die _Nummer eine Kopie von Nummer bleibt    */

				IF (@firma != @formerFirma) OR (@firma is null AND @formerFirma is not null) OR (@firma is not null AND @formerFirma is null)
				BEGIN					
					RAISERROR (N'GBRechnung: Es wird versucht die Firmen-Zuordnung einer bestehenden Rechnung zu ändern. Vorgang abgebrochen.',15,1)
					RETURN
				END
	
				UPDATE GBRechnung
				set 
					Nummer = inserted.Nummer
					,#Auftrag = inserted.#Auftrag
					,#Vorgang = inserted.#Vorgang
					,Datum = inserted.Datum
					,öffentlich_rechtlich = inserted.öffentlich_rechtlich
					,#Rechnung#angerechnet_in = inserted.#Rechnung#angerechnet_in
					,koDatum = inserted.koDatum
					,koLand = inserted.koLand
					,Buchungszeichen = inserted.Buchungszeichen
					,Rechnungsansatz = inserted.Rechnungsansatz
					,UstAlt = inserted.UstAlt
					,#Rechnungsdaten = inserted.#Rechnungsdaten
					,#Kostenstelle = inserted.#Kostenstelle
					,#Rechnung#storniert = inserted.#Rechnung#storniert
					, _Nummer = CASE WHEN (inserted.Nummer = GBRechnung.Nummer) 
									THEN inserted._Nummer 
									ELSE cast(inserted.Nummer as nvarchar) END
				from inserted	
				where GBRechnung.ID = inserted.ID
			END
			;");
		}
		#endregion
	}
}

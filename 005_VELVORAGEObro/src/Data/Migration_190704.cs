/*
 * Registers four changes: marking one article as subject to turnover tax, widening a user-settings
 * column, a SuchObjekteAnpassenMigrationItem, and a table that records, per GBDokumentInfo row,
 * user, computer, file path and a locked flag.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migrationsskripte.
	/// </summary>
	internal class Migration_190704 : IMigration
	{
		#region Implementation of IMigration
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("187C59BC-2FF8-4CD8-9694-1940EC6FB719", ChangeNS19Tst10Ust);
			dictionary.Add("A279FA7B-89A9-4FA0-96AC-114AC1E64A58", ChangeBenutzerEinstellungenDetailsType);
			dictionary.Add("0CDB1A06-8E7F-4B1C-B7B9-E0C5FD96893D", (guid) => 
				new SuchObjekteAnpassenMigrationItem(guid)
			);
			dictionary.Add("BC464089-4455-43A2-9344-41763FD73CBC", CreateTableDokumentMonitor);
		}
		#endregion Implementation of IMigration
		#region Private Methods
		private MigrationItem ChangeNS19Tst10Ust(Guid guid)
		{
			// The article is picked by its fixed GUID column value; if no such article exists the
			// update changes nothing.
			var sqls = new[]
			{
				@"
update GBArtikelstamm
set Umsatzsteuer = 1
where GUID = '947874D1-724F-4DE7-8EE6-F60674334BEF';
"
			};

			return new SQLMigrationItem(guid, "NS19: Tst. 10 soll Ust-pflichtig sein", sqls);
		}

		private MigrationItem ChangeBenutzerEinstellungenDetailsType(Guid guid)
		{
			// NOT NULL is restated because ALTER COLUMN replaces the whole definition.
			var sqls = new[]
			{
				$@"
ALTER TABLE [GBBenutzereinstellungenDetails]
ALTER COLUMN [DataType] [nvarchar](500) NOT NULL;
"
			};

			return new SQLMigrationItem(guid, "Typ für Benutzereinstellungen vergrößern", sqls);
		}

		private MigrationItem CreateTableDokumentMonitor(Guid guid)
		{
			// The foreign key needs GBDokumentInfo from Migration_180514_GoBD to exist already.
			// Datum defaults to Central European local time in whole seconds, like
			// GBDokumentInfo.Datum.
			var sqls = new[]
			{
				@"
CREATE TABLE [dbo].[GBDokumentMonitor]
(
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY CLUSTERED,
	[#DokumentInfo] INT NOT NULL REFERENCES GBDokumentInfo(ID),
	[#Benutzer#Bearbeiter] INT NOT NULL REFERENCES GBBenutzer(ID),
	[Computer] [NVARCHAR](20) NOT NULL,
	[Datum] DateTime NOT NULL Default(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')),
	[Dateipfad] [NVARCHAR](500) not null,
	[Datei_gesperrt] BIT NOT NULL Default(0)
);
"
			};

			return new SQLMigrationItem(guid, "Erstelle Tablle zum Überwachen der Dokumente.", sqls);
		}
		#endregion Private Methods
	}
}

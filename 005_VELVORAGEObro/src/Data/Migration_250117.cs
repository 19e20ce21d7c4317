/*
 * Registers four schema migrations, each under a fixed GUID string key, with a factory that takes
 * a Guid and wraps one or more SQL statements in an SQLMigrationItem. Two items change business
 * tables directly: one adds a column to GBVorgangsart and one corrects booking document numbers.
 * The other two drop four mmc_ functions and create four views whose names match them with a view_
 * prefix. The drop entry is added before the view entry.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data.Queries;

namespace VELVORA.GEObüro.Data
{
	class Migration_250117 : IMigration
	{
		/// <summary>
		/// Keys are added in the listed order. Each value is a method group, so no SQL is built
		/// until a factory is invoked with its Guid.
		/// </summary>
		public void FillMigrationDictionary(OrderedDictionary<string, System.Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("68C00FC7-6102-44C8-B83C-3F588D5E2306", AddProgrammpfadToVorgangsart);
			dictionary.Add("C6CEF0CF-9186-40C3-BFD6-9D341361B04D", KorrigiereBelegnr);
			dictionary.Add("CE533CF5-CB0F-4B32-8117-164586C15C6A", DropMmcFunctions);
			dictionary.Add("D8306477-DE51-43C6-8C99-DE584661E72E", CreateMmcViews);
		}

		private MigrationItem AddProgrammpfadToVorgangsart(Guid guid)
		{
			// The new NVARCHAR(256) column is nullable, so existing GBVorgangsart rows get NULL.
			return new SQLMigrationItem(guid, "GBVorgangsart: Programmpfad hinzufügen", [
				Table.AddColumn("GBVorgangsart", "Programmpfad", "NVARCHAR(256) NULL")
			]);
		}

		private MigrationItem KorrigiereBelegnr(Guid guid)
		{
			// Only bookings that still carry Belegnr '0' and link by #Eingangsrechnung to an
			// invoice with a different number are updated. For example, a booking with '0' whose
			// invoice holds 'R-17' becomes 'R-17'. Bookings without an invoice drop out of the
			// inner join. An invoice Belegnr of NULL makes the <> test unknown, so that booking
			// keeps '0'. A second run changes nothing, because corrected rows no longer hold '0'.
			return new SQLMigrationItem(guid, "Eingangsrechnung: Die Belegnr der Buchungen korrigieren", [@"
UPDATE GBBuchung
SET Belegnr=GBEingangsrechnung.Belegnr
FROM GBBuchung
join GBEingangsrechnung on GBBuchung.#Eingangsrechnung=GBEingangsrechnung.ID
where GBBuchung.Belegnr <> GBEingangsrechnung.Belegnr AND gbbuchung.Belegnr='0'
"
			]);
		}

		private MigrationItem DropMmcFunctions(Guid guid)
		{
			// IF EXISTS keeps each DROP from failing when the function is already absent.
			return new SQLMigrationItem(guid, "MMC: Functionen löschen", [
				"DROP FUNCTION IF EXISTS mmc_Adr_untergeordnet;",
				"DROP FUNCTION IF EXISTS mmc_Nebenkosten;",
				"DROP FUNCTION IF EXISTS mmc_Stunden;",
				"DROP FUNCTION IF EXISTS mmc_Fehlende_Tagebücher;"
			]);
		}

		private MigrationItem CreateMmcViews(Guid guid)
		{
			// SQL Server requires CREATE VIEW to open its own batch, so each view is a separate
			// string. view_mmc_Adr_untergeordnet pairs every top-level address with itself and all
			// its descendants: root 1 with child 5 and grandchild 9 gives (1,1), (1,5), (1,9). The
			// cost views join only orders of #Firma 1 that have unbilled amounts. view_mmc_Stunden
			// also adds one zero-amount row per GBAuftragsart. view_mmc_Fehlende_Tagebücher covers
			// today and the six days before it, seven dates in all. It sets Wert to 1 only where
			// an active employee has a GBTagezeile row on that date.
			return new SQLMigrationItem(guid, "MMC: Views erstellen", [@"
CREATE OR ALTER VIEW [dbo].[view_mmc_Adr_untergeordnet]
AS
WITH adr_untergeordnet(ID, #adresse) AS (
	SELECT ID, ID AS Expr1
	FROM dbo.GBAdresse
	WHERE ([#Adresse#übergeordnet] IS NULL)
	UNION ALL
	SELECT d.ID, a.ID AS Expr1
  FROM dbo.GBAdresse AS a INNER JOIN
  adr_untergeordnet AS d ON a.[#Adresse#übergeordnet] = d.[#adresse]
)
SELECT ID, #adresse
FROM adr_untergeordnet AS adr_untergeordnet_1
",
@"
CREATE OR ALTER  VIEW [dbo].[view_mmc_Nebenkosten]
AS
	select firma_gbauftrag.Nummer + ISNULL(' ' + cast(firma_gbauftrag.Abschnitt as varchar(10)),'') + ISNULL(' '  + firma_gbauftrag.Abschnittname,'') Nummer,GBAuftragsart.Name Auftragsart,kosten.*
	from gbauftrag firma_gbauftrag JOIN (SELECT 1 ID,1 #Firma) [firma_gbauftrag_(SELECT 1 ID,1 #Firma)] ON [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].ID=[firma_gbauftrag].[#Firma] AND [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].#Firma=1 
	join gbauftragsart on gbauftragsart.id=firma_gbauftrag.#auftragsart
	join (select #Auftrag, 'Nebenkosten' Art, sum(GBNebenkosten.Betrag) Betrag
		from GBNebenkosten 
		where GBNebenkosten.abgerechnet = 0 
		group by #Auftrag) kosten on kosten.#Auftrag=firma_gbauftrag.ID
	where gesperrt_seit is null;
",
@"
CREATE OR ALTER VIEW [dbo].[view_mmc_Stunden]
AS
select firma_gbauftrag.Nummer + ISNULL(' ' + cast(firma_gbauftrag.Abschnitt as varchar(10)),'') + ISNULL(' '  + firma_gbauftrag.Abschnittname,'') Nummer,GBAuftragsart.Name Auftragsart,kosten.*
	from gbauftrag firma_gbauftrag JOIN (SELECT 1 ID,1 #Firma) [firma_gbauftrag_(SELECT 1 ID,1 #Firma)] ON [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].ID=[firma_gbauftrag].[#Firma] AND [firma_gbauftrag_(SELECT 1 ID,1 #Firma)].#Firma=1 
	join gbauftragsart on gbauftragsart.id=firma_gbauftrag.#auftragsart
	join (select #Auftrag, 'Stunden' Art, sum(GBTagezeile._Kosten) Betrag
		from GBTagezeile 
		where GBTagezeile.abgerechnet = 0 
		group by #Auftrag) kosten on kosten.#Auftrag=firma_gbauftrag.ID
	where gesperrt_seit is null

union ALL

	select zeilencross.Nummer, zeilencross.Name, null, 'Nebenkosten', 0
	from 
		(select * from GBAuftragsart
		cross join 
			(select 'Kein Auftrag vorhanden.' 'Nummer', null 'test1', null 'test2', 'Stunden' 'test3', 0 'test4') zeile
	)zeilencross;
",
@"
CREATE OR ALTER VIEW [dbo].[view_mmc_Fehlende_Tagebücher]
AS
	WITH CTE_DatesTable
	AS
	(
		SELECT cast(GETDATE() - 6 as DATE)  AS [date]
		UNION ALL
		SELECT DATEADD(dd, 1, [date])
		FROM CTE_DatesTable
		WHERE DATEADD(dd, 1, [date]) <= cast (GETDATE() as DATE)
	)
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
"
			]);
		}
	}
}

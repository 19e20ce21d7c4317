/*
 * Registers four steps: a new GBTagezeile column, rewriting certain rate XML, deleting all data of
 * the BW1008 billing module, and a new Artikelstamm flag. Each description goes through
 * ML.ml.ml_string along with a numeric key.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using ML = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Data;

/// <summary>
/// Migration file for GEObüro version 3.9.1
/// </summary>
public class Migration_3_9_1 : IMigration
{
	public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
	{
		dictionary.Add("26CE2D8B-DDBC-404e-AB2B-139BEDAF0C21", AddColumnToTagezeile);
		dictionary.Add("0B2AE3FC-A09B-4190-804D-D0F38C6BB81E", ConvertAnsätzeMitFreieTexten);
		dictionary.Add("ED16A414-5F2D-4dd3-B0D1-E14C24AEF49B", RemoveBW1008);
		dictionary.Add("2A27F2CC-0E5B-4b2a-A771-6B3AE7DBF4CC", AddAktualisierenToArtikelstamm);
	}

	private MigrationItem AddColumnToTagezeile(Guid guid)
	{
		// Adds a nullable uniqueidentifier column with default null, so existing rows stay null.
		string[] version = new string[] { "ALTER TABLE GBTagezeile ADD _AbrechnungsartGUID uniqueidentifier default null;" };
		
		return new SQLMigrationItem(guid, ML.ml.ml_string(5044, "Verknüpfungsmöglichkeit der Stunden mit Unterabrechnungsarten anlegen."), version);
	}

	private MigrationItem ConvertAnsätzeMitFreieTexten(Guid guid)
	{
		// Renames EinzelPositionsBerechnung to FreierText in XMLDaten. It touches only rows whose
		// XML starts with that element and contains one of the three listed GUIDs. REPLACE changes
		// every occurrence, so closing tags are renamed as well.
		string[] version = new string[] 
		{ 
@"
update gbrechnungsdatenartikelstamm 
SET XMLDaten = replace(cast(XMLDaten as varchar(max)),'EinzelPositionsBerechnung','FreierText') 
from gbrechnungsdatenartikelstamm 
where cast(XMLDaten as varchar(max)) like '<EinzelPositionsBerechnung%'
and (cast(XMLDaten as varchar(max)) like '%2488f152-913d-4229-904a-9b26acba5849%'
OR cast(XMLDaten as varchar(max)) like '%62244b7b-6d8b-4355-baf5-26874e587982%'
OR cast(XMLDaten as varchar(max)) like '%0c5e2467-574d-4588-b03c-b6c75b7abd6f%'); 
"
		};

		return new SQLMigrationItem(guid, ML.ml.ml_string(5045, @"Korrigiere Ansätze mit Freien Texten."), version);
	}

	private MigrationItem RemoveBW1008(Guid guid)
	{
		// Collects the GBRechnungsdaten IDs linked to BW1008 articles into #DatenIDs first,
		// because the rows used to find them are deleted later. References from GBNebenkosten,
		// GBTagezeile and GBRechnung are cleared before the deletes. Rows are then deleted from
		// child to parent, from GBRechnungsdatenArtikelstamm up to GBRechnungsmodul, so no deleted
		// row is still referenced. The temporary table is dropped at the end.
		string[] version = new string[]
		{
			@"
SELECT #Rechnungsdaten 
INTO #DatenIDs
FROM GBRechnungsdatenArtikelstamm
where #Artikelstamm in (
Select ID from GBArtikelstamm where #rechnungsmodul in (
select ID from gbrechnungsmodul
where Kurzname='BW1008'));

UPDATE GBNebenkosten
SET _RechnungsdatenArtikelstamm = NULL
WHERE _RechnungsdatenArtikelstamm IN (
SELECT ID FROM GBRechnungsdatenArtikelstamm
WHERE #Rechnungsdaten IN (SELECT #Rechnungsdaten FROM #DatenIds));

UPDATE GBTagezeile
SET _RechnungsdatenArtikelstamm = NULL
,_AbrechnungsartGUID = NULL
WHERE _RechnungsdatenArtikelstamm IN (
SELECT ID FROM GBRechnungsdatenArtikelstamm
WHERE #Rechnungsdaten IN (SELECT #Rechnungsdaten FROM #DatenIds));

update GBRechnung
set #Rechnungsdaten = null
WHERE #Rechnungsdaten IN (SELECT #Rechnungsdaten FROM #DatenIds);

DELETE GBRechnungsdatenArtikelstamm
WHERE #Rechnungsdaten IN (SELECT #Rechnungsdaten FROM #DatenIds);

DELETE GBRechnungsdaten
where ID in (
SELECT #Rechnungsdaten FROM #DatenIds);

DELETE GBArtikelstamm
WHERE ID IN (
Select ID from GBArtikelstamm where #rechnungsmodul in (
select ID from gbrechnungsmodul
where Kurzname='BW1008'));

DELETE GBRechnungsmodul
where ID in (
select ID from gbrechnungsmodul where Kurzname='BW1008');

DROP TABLE #DatenIds;
"
		};

		return new SQLMigrationItem(guid, ML.ml.ml_string(5046, "Löschen aller BW1008 Daten."), version);
	}

	private MigrationItem AddAktualisierenToArtikelstamm(Guid guid)
	{
		// Adding the column as NOT NULL with default 1 fills existing rows with 1, and the UPDATE
		// then sets every row to 1 again.
		string[] version = new string[]
		{
			"ALTER TABLE GBArtikelstamm ADD aktualisieren bit default 1 not null",
			"UPDATE GBArtikelstamm set aktualisieren = 1",
		};

		return new SQLMigrationItem(guid, ML.ml.ml_string(5047, "Spalte 'Aktualisieren' für Artikelstamm bereitstellen"), version);
	}
}

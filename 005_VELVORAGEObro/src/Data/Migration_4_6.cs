/*
 * Registers this step's SQL migration items under fixed GUID strings in an ordered dictionary. The
 * items widen columns, add a template flag, set empty article-master strings to NULL, and rename
 * or regroup specific GBArtikelstamm rows by GUID. Two of those rows are the same articles that
 * later get the new "Archiv" account.
 */
using System;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_4_6 : IMigration
	{
		#region Methods

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("87584991-B8A7-4006-8316-539D40CF18BA", TitelKommandoFeldlängeErweitern);
			dictionary.Add("2F1D6A2F-E4E0-44ed-8BD2-0056DEB17EF8", AddIsVorlageColumnToGBRechnungsdaten);
			dictionary.Add("D3FBD547-E7FE-4C17-B45D-4F96DB8CBA15", NullEmptyStringsInArtikelstamm);
			dictionary.Add("83C161AD-72F4-45F3-9656-E7137A762B93", AuftragDatenpfadFeldlängeErweitern);
			dictionary.Add("E1A8FDD6-B5CD-41A6-BBC3-14A62F1C4065", KOSachsenTst_12Überschrift);
			dictionary.Add("503CAA4D-D23D-46E5-9F18-2A0DCFD9C029", KOSachsenTst_2KurznameUmbenennen);
			dictionary.Add("DF0F240D-A0E7-4C69-B8FD-A1C85C97B9ED", ArtikelgruppeObsoletHinzufügen);
		}

		/// <summary>
		/// The first script inserts an account row with a fixed GUID. The second points two
		/// articles at that same GUID literal, so the insert must come first. These two article
		/// GUIDs are also renamed to 'ALT_2' and 'ALT_2 b)E' by KOSachsenTst_2KurznameUmbenennen.
		/// </summary>
		private MigrationItem ArtikelgruppeObsoletHinzufügen(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Artikelgruppe \"Archiv\" hinzufügen.",
				@"
INSERT INTO GBErlöskonto (GUID, Name, Buchungsart, Ausblenden)
Values ('8582553B-0C20-48CB-BC51-A3E30D61B560', 'Archiv', 1, 1)
",
@"
  UPDATE GBArtikelstamm SET #Erlöskonto = '8582553B-0C20-48CB-BC51-A3E30D61B560'
  where GUID = 'fcaecd80-d6e1-4050-a6db-c940df8308a7' or GUID = 'a26540a5-0fe2-49cd-b1e1-4450ba67dcac'
");
		}

		/// <summary>
		/// Each rename runs as its own script and targets exactly one article by GUID. A GUID with
		/// no matching row updates nothing.
		/// </summary>
		private MigrationItem KOSachsenTst_2KurznameUmbenennen(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Position 2 Kurzname umbenennen.",				
@"
UPDATE GBArtikelstamm
SET Kurzname = 'ALT_2 a)'
where GUID = '6674209f-5fd8-487a-99b7-78fe87764d6e';
				",
@"
UPDATE GBArtikelstamm
SET Kurzname = 'ALT_2'
where GUID = 'fcaecd80-d6e1-4050-a6db-c940df8308a7';
",
@"
UPDATE GBArtikelstamm
SET Kurzname = 'ALT_2 b)'
where GUID = '9b623d67-b554-4628-92d4-971edcdefe56';
",
@"
UPDATE GBArtikelstamm
SET Kurzname = 'ALT_2 b)E'
where GUID = 'a26540a5-0fe2-49cd-b1e1-4450ba67dcac';
");
		}

		/// <summary>
		/// The replace is plain text over the whole XMLDaten converted to nvarchar(max). In each
		/// row containing either GUID element, every 'TextPosition' occurrence is replaced, not
		/// only the one in that element.
		/// </summary>
		private MigrationItem KOSachsenTst_12Überschrift(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Position 12 Überschrift zu Unterlagenberechnung machen.",
				@"
update gbrechnungsdatenartikelstamm 
SET XMLDaten = replace(convert(nvarchar(max), XMLDaten),'TextPosition','Position_12Überschrift') 
from gbrechnungsdatenartikelstamm 
where (convert(nvarchar(max), XMLDaten) like '%<GUID>a65d4865-5aad-4dd6-82c8-ebb30a23751e</GUID>%')
	OR (convert(nvarchar(max), XMLDaten) like '%<GUID>24798ca5-2d5a-4a76-aaaa-00d22c93086e</GUID>%'); 
				");
		}

		/// <summary>
		/// Widening to VARCHAR(255) keeps existing values and leaves the column nullable.
		/// </summary>
		private MigrationItem AuftragDatenpfadFeldlängeErweitern(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Vergrößern des Datenpfadfeldes im Auftrag.",
				@"
ALTER TABLE GBAuftrag ALTER COLUMN TechnikPfad VARCHAR(255) NULL;
				");
		}

		private MigrationItem TitelKommandoFeldlängeErweitern(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Max. Länge des Schriftverkehrskommandos \"\\Titel\" vergrößern.",
				@"
ALTER TABLE GBDokument ALTER COLUMN Name VARCHAR(255) NULL;
				");
		}

		/// <summary>
		/// Because the column is NOT NULL with DEFAULT 0, every existing row gets 0.
		/// </summary>
		private MigrationItem AddIsVorlageColumnToGBRechnungsdaten(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Spalte für Vorlagenspeicherung der Tabelle GBRechnungsdaten hinzufügen.",
				@"
ALTER TABLE [GBRechnungsdaten]
ADD [IsVorlage] bit NOT NULL DEFAULT 0
"
				);
		}

		/// <summary>
		/// There is no WHERE clause, so every row is rewritten, and non-empty values are written
		/// back unchanged. The = '' test ignores trailing spaces, so a value of '  ' also becomes
		/// NULL. The script references TextVorlagen, which Migration_4_7 drops, so it must run
		/// while that column exists.
		/// </summary>
		private MigrationItem NullEmptyStringsInArtikelstamm(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Leere Strings im Artikelstamm werden genullt.",
				@"
    UPDATE [GBArtikelstamm]
    set Format = case when cast(Format as varchar) = '' THEN null else Format end,
	Einheit = case when Einheit = '' THEN null else Einheit end,
	Konfig = case when cast(Konfig as varchar)= '' THEN null else Konfig end,
	Paragraph = case when Paragraph = '' THEN null else Paragraph end,
	TextVorlagen = case when cast(TextVorlagen as varchar)= '' THEN null else TextVorlagen end 
"
				);
		}

		#endregion
	}
}

/*
 * Registers four steps: hiding articles that have neither icon nor colour, renaming the
 * KoStatMitarbeitergruppen setting to its Außen form, copying that Außen group into a new Innen
 * element, and switching Innen flags from true to false in billing article XML. The rename must
 * come before the copy, which looks for the KoStatMitarbeitergruppenAußen element.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	public class Migration_4_1_4 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
            dictionary.Add("DEBA2671-1A3A-455A-ADC7-0F920A955CFA", SetAusblendenArtikelstamm);
			dictionary.Add("67F6FEF6-6642-4713-9149-D9AD5BAF7D81", ReplaceKoStatMitarbeiterGruppenInEinstellungen);
			dictionary.Add("253FD9EA-FF5F-4CC1-9336-7F429EB22EE2", CopyKoStatMitarbeiterGruppenAußenToInnen);
			dictionary.Add("32B678CC-347F-4C17-9655-6C7E192802B8", ReplaceInnenValueFromMitarbeitergruppeAussen);
		}

	    private MigrationItem SetAusblendenArtikelstamm(Guid guid)
	    {
	        // Relies on the ausblenden column added in Migration_4_1_3. Only rows lacking both
	        // Icon and Farbe are set to 1; the rest keep 0.
	        string sql = @"
UPDATE GBArtikelstamm 
SET ausblenden = 1
WHERE ICON IS NULL AND Farbe IS NULL;";

            return new SQLMigrationItem(guid, "Spalte 'ausblenden' für Artikelstamm setzen.", new[] { sql }, null, null);
        }

        /// <summary>
        /// KoStatMitarbeitergruppen soll nun KoStatMitarbeitergruppenAußen heißen
        /// </summary>
		private MigrationItem ReplaceKoStatMitarbeiterGruppenInEinstellungen(Guid guid)
		{
			// REPLACE changes every occurrence of the substring in the settings text, opening and
			// closing tags alike.
			string sql = @"
UPDATE GBParameter 
SET Wert = replace(cast(Wert as nvarchar(max)),'KoStatMitarbeitergruppen','KoStatMitarbeitergruppenAußen')
WHERE Name='GBEinstellungen';";
			return new SQLMigrationItem(guid, "KoStatMitarbeitergruppen umbenennen.", new[] { sql }, null, null);
		}

		private MigrationItem CopyKoStatMitarbeiterGruppenAußenToInnen(Guid guid)
		{
			return new KoStatMitarbeiterGruppenMigrationsItem(guid);
		}

		private MigrationItem ReplaceInnenValueFromMitarbeitergruppeAussen(Guid guid)
		{
			// The cursor visits each row that has at least one matching Innen value of 'true'.
			// 'replace value of' targets a single node, so the inner loop replaces one node per
			// pass and repeats until none is left. For example, three such positions take three
			// passes before the row is written back.
			string sql = @"-- Set search/replace vars
declare @id int;
declare @oldval nvarchar(max)
declare @newval nvarchar(max)
declare @oldcol xml
declare @newcol xml
SET @oldval = 'true'
SET @newval = 'false'

DECLARE xml_cursor CURSOR
FOR select ID,XmlDaten
from GBRechnungsdatenArtikelstamm
where XmlDaten.exist('//KoStatZeitabrechnungAussen/ZeitabrechnungsPosition/Innen[(text()[1]) eq sql:variable(""@oldval"")]')=1

OPEN xml_cursor;

FETCH NEXT FROM xml_cursor 
INTO @id, @oldcol;

WHILE @@FETCH_STATUS = 0
BEGIN
		set @newcol = @oldcol

		-- Modify xml data
		while @newcol.exist('//KoStatZeitabrechnungAussen/ZeitabrechnungsPosition/Innen[(text()[1]) eq sql:variable(""@oldval"")]') = 1 begin
				set @newcol.modify('
						replace value of (//KoStatZeitabrechnungAussen/ZeitabrechnungsPosition[Innen=sql:variable(""@oldval"")]/Innen/text())[1] with sql:variable(""@newval"")
				')
		end

		update GBRechnungsdatenArtikelstamm
		set XmlDaten = @newcol
		where ID=@id;
		
		FETCH NEXT FROM xml_cursor 
		INTO @id, @oldcol;
end

CLOSE xml_cursor;
DEALLOCATE xml_cursor;
";
			return new SQLMigrationItem(guid, "Innenwert der Außen-Mitarbeitergruppen aller Leistungen ändern.", new[] { sql }, null, null);
		}
		#endregion
		
		public class KoStatMitarbeiterGruppenMigrationsItem : GEObüroEinstellungenMigrationsItem
		{
			#region Constructors

			public KoStatMitarbeiterGruppenMigrationsItem(Guid guid)
				: base(guid, "Kopieren der KoStat-Mitarbeitergruppen-Außen nach Innen.")
			{
			}
			#endregion

			/// <summary>
			/// Builds KoStatMitarbeitergruppenInnen from the child elements of every
			/// KoStatMitarbeitergruppenAußen element under the root and appends it to the root.
			/// Because those children already have a parent, LINQ to XML adds copies, so the Außen
			/// element stays intact. With no Außen element, an empty Innen element is added.
			/// </summary>
			private void AddKostatMitarbeitergruppeInnen(XDocument doc)
			{
				var items = from item in
						 		doc.Elements(konfigurationRootElementName).Elements("KoStatMitarbeitergruppenAußen")
							select item;
				var innenElement = new XElement("KoStatMitarbeitergruppenInnen", items.Elements());
				doc.Element(konfigurationRootElementName).Add(innenElement);
			}

			protected override void ProcessKonfiguration(XDocument doc)
			{
				base.ProcessKonfiguration(doc);

				AddKostatMitarbeitergruppeInnen(doc);
			} 
		}
	}
}
